/*
 * Offers up to three blessings in fixed slots and reports the player's choice through a callback.
 * The slot views Item0, Item1 and Item2 are wrapped once on the first opening. Init fills the
 * slots from blessIds, hides unused ones and binds their buttons. Choosing reports the slot
 * position and leaves the window open; the close button closes it and reports -1. While guide step
 * 51 is pending, the close button is disabled so a blessing has to be chosen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Window_TransferPromChoose : WindowBase
{
    public class PromObj
    {
        public Button BtnItem;

        public Text TextName;

        public Text TextProm;

        public GameObject GameObject;

        public PromObj(UIViewBase view)
        {
            this.BtnItem = view.GetCommon<Button>("BtnItem");
            this.TextName = view.GetCommon<Text>("TextName");
            this.TextProm = view.GetCommon<Text>("TextProm");
            this.GameObject = view.gameObject;
        }

        /// <summary>
        /// A null blessing hides the slot. Otherwise each attribute adds one line "name+value";
        /// PromValue is read at the same index as PromType, so it must be at least as long. Two
        /// attributes give two lines.
        /// </summary>
        public void InitItem(CCareerBless careerBless)
        {
            if (careerBless == null)
            {
                this.GameObject.SetActive(false);
                return;
            }
            this.GameObject.SetActive(true);
            this.TextName.text = careerBless.Name;
            StringBuilder stringBuilder = new StringBuilder();
            int i = 0;
            int num = careerBless.PromType.Length;
            while (i < num)
            {
                stringBuilder.AppendFormat("{0}+{1}\r\n", TUtility.TryGetAttrTypeStr(careerBless.PromType[i]), TUtility.TryGetValOfAttr(careerBless.PromType[i], careerBless.PromValue[i]));
                i++;
            }
            this.TextProm.text = stringBuilder.ToString();
        }
    }

    public class ViewObj
    {
        public Button BtnMask;

        public Transform Root;

        public Text TextTitle;

        public Button BtnClose;

        public UIViewBase Item0;

        public UIViewBase Item1;

        public UIViewBase Item2;

        public Text TextTips;

        public ViewObj(UIViewBase view)
        {
            if (this.BtnMask != null)
            {
                return;
            }
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.TextTitle = view.GetCommon<Text>("TextTitle");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
            this.Item0 = view.GetCommon<UIViewBase>("Item0");
            this.Item1 = view.GetCommon<UIViewBase>("Item1");
            this.Item2 = view.GetCommon<UIViewBase>("Item2");
            this.TextTips = view.GetCommon<Text>("TextTips");
            this.Root = view.GetCommon<Transform>("Root");
        }
    }

    private Window_TransferPromChoose.ViewObj mViewObj;

    /// <summary>
    /// Receives the chosen slot index 0 to 2, or -1 when the window is closed.
    /// </summary>
    private Action<int> mOnSelect;

    private List<Window_TransferPromChoose.PromObj> mPromObjs = new List<Window_TransferPromChoose.PromObj>();

    public void OpenWindow(List<int> blessIds, Action<int> onSelect)
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new Window_TransferPromChoose.ViewObj(base.mViewBase);
            // Exactly three slots exist, so Init ignores any blessIds beyond the third.
            this.mPromObjs = new List<Window_TransferPromChoose.PromObj>
        {
            new Window_TransferPromChoose.PromObj(this.mViewObj.Item0),
            new Window_TransferPromChoose.PromObj(this.mViewObj.Item1),
            new Window_TransferPromChoose.PromObj(this.mViewObj.Item2)
        };
        }
        OpenWin();
        this.mOnSelect = onSelect;
        Init(blessIds);
    }

    public override void FreshConstText()
    {
        this.mViewObj.TextTips.text = LangMgr.GetText("请选择一个祝福");
        this.mViewObj.TextTitle.text = LangMgr.GetText("祝福");
        base.FreshConstText();
    }

    private void FreshGuide()
    {
        // Points the guide at Root and disables the close button so the player has to pick a
        // blessing.
        if (Window_Guide.IsNeedGuide(GuideStepNum._51))
        {
            Window_Guide.CheckGuide(GuideStepNum._51, mViewObj.Root);
            this.mViewObj.BtnClose.enabled = false;
        }
    }

    private void Init(List<int> blessIds)
    {
        // Re-enabled on every opening because a guided opening may have disabled it.
        this.mViewObj.BtnClose.enabled = true;
        this.mViewObj.BtnClose.SetOnAduioClick(delegate
        {
            base.CloseWindow(CloseActionType.None);
            if (this.mOnSelect != null)
            {
                this.mOnSelect(-1);
            }
        });
        for (int i = 0; i < mPromObjs.Count; i++)
        {
            if (i < blessIds.Count)
            {
                // If the lookup yields null, InitItem hides the slot, though its button is still
                // bound.
                var careerBless = CCareerBless.Fetcher.GetCCareerBlessNoCopy(blessIds[i]);
                this.mPromObjs[i].InitItem(careerBless);
                // Per-iteration copy so each closure reports its own slot.
                int pos = i;
                mPromObjs[i].BtnItem.SetOnAduioClick(delegate { BtnEvt_SelectBless(pos); });
            }
            else
            {
                this.mPromObjs[i].InitItem(null);
            }
        }
        FreshGuide();
    }

    /// <summary>
    /// Reports the slot position rather than the blessing id, and does not close the window itself.
    /// </summary>
    private void BtnEvt_SelectBless(int pos)
    {
        if (this.mOnSelect != null)
        {
            this.mOnSelect(pos);
        }
    }
}
