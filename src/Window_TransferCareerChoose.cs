/*
 * Shows the careers available for a transfer, lets the player pick one, and reports through a
 * callback how the window closed. OpenWindow builds the view once, opens the window and calls
 * Init. Init wires the close button, sizes the pooled entries to the career list and binds each
 * entry's choose button to that career's Idx. Choosing sends a request to the server, and the
 * window closes only when the CareerTransferFinish reply arrives. The callback gets true when the
 * window was closed with the close button and false after a confirmed choice.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Window_TransferCareerChoose : WindowBase
{
    /// <summary>
    /// One pooled list entry showing a career's icon and name with its choose button.
    /// </summary>
    public class CareerObj : SmallViewObj
    {
        public Image IconCareer;

        public Text TextName;

        public TextButton TBtnChoose;

        public override void Init(UIViewBase view)
        {
            // Reused pooled entries keep their first lookups.
            if (this.View != null)
            {
                return;
            }
            base.Init(view);
            this.IconCareer = view.GetCommon<Image>("IconCareer");
            this.TextName = view.GetCommon<Text>("TextName");
            this.TBtnChoose = view.GetCommon<TextButton>("TBtnChoose");
        }

        public void InitItem(CCareer career)
        {
            this.IconCareer.overrideSprite = UIRootMgr.Instance.CareerAtlas.GetSprite(career.Icon);
            this.TextName.text = career.Name;
        }
    }

    public class ViewObj
    {
        public Button BtnMask;

        public Text TextTitle;

        public Button BtnClose;

        public ScrollRect ScrollView;

        public GameObject Part_ItemCareerChoose;

        public Text TextTips;

        public MGridLayoutGroup Content;

        public ViewObj(UIViewBase view)
        {
            if (this.BtnMask != null)
            {
                return;
            }
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.TextTitle = view.GetCommon<Text>("TextTitle");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
            this.ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            this.Part_ItemCareerChoose = view.GetCommon<GameObject>("Part_ItemCareerChoose");
            this.TextTips = view.GetCommon<Text>("TextTips");
            this.Content = view.GetCommon<MGridLayoutGroup>("Content");
        }
    }

    private Window_TransferCareerChoose.ViewObj mViewObj;

    /// <summary>
    /// Receives true when dismissed through the close button, false after the server confirmed the
    /// choice.
    /// </summary>
    private Action<bool> mCloseDel;

    private List<Window_TransferCareerChoose.CareerObj> mCareerObjs = new List<Window_TransferCareerChoose.CareerObj>();

    public void OpenWindow(List<CCareer> careers, Action<bool> closeDel)
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new Window_TransferCareerChoose.ViewObj(base.mViewBase);
        }
        OpenWin();
        Init(careers, closeDel);
    }

    public override void FreshConstText()
    {
        this.mViewObj.TextTitle.text = LangMgr.GetText("职业列表");
        this.mViewObj.TextTips.text = LangMgr.GetText("请选择一个职业");
        base.FreshConstText();
    }

    private void Init(List<CCareer> careers, Action<bool> closeWindowDel)
    {
        // The handler reads mCloseDel only when clicked, so it sees the callback assigned on the
        // next line.
        this.mViewObj.BtnClose.SetOnAduioClick(delegate
        {
            base.CloseWindow(CloseActionType.None);
            if (this.mCloseDel != null)
            {
                this.mCloseDel(true);
            }
        });
        this.mCloseDel = closeWindowDel;
        if (this.mCareerObjs == null)
        {
            this.mCareerObjs = new List<Window_TransferCareerChoose.CareerObj>();
        }
        // The loop below indexes mCareerObjs up to careers.Count - 1, so the pool must come back
        // with at least that many entries.
        this.mCareerObjs = TAppUtility.Instance.AddViewInstantiate<Window_TransferCareerChoose.CareerObj>(this.mCareerObjs, this.mViewObj.Part_ItemCareerChoose, this.mViewObj.Content, careers.Count, true);
        for (int i = 0; i < careers.Count; i++)
        {
            this.mCareerObjs[i].InitItem(careers[i]);
            // Copied into a per-iteration local so each button's closure keeps its own career's
            // Idx instead of sharing the loop variable.
            int tempIdx = careers[i].Idx;
            this.mCareerObjs[i].TBtnChoose.SetOnAduioClick(delegate
            {
                BtnEvt_ChooseCareer(tempIdx);
            });
        }
    }

    private void BtnEvt_ChooseCareer(int idx)
    {
        // Handler is registered before the request is sent so the reply is caught. It clears the
        // loading flag, closes the window and reports false.
        RegisterNetCodeHandlerSym(SymmetricEnum.CareerTransferFinish, delegate (System.IO.BinaryReader ios)
        {
            UIRootMgr.Instance.IsLoading = false;
            base.CloseWindow(CloseActionType.None);
            if (this.mCloseDel != null)
            {
                this.mCloseDel(false);
            }
        });
        // Sends the chosen career's Idx, not its position in the list.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CareerTransferFinish(idx));
    }
}
