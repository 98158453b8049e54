/*
 * Shows the result of a dungeon map event: its name and description, the dropped goods laid out
 * from a template, and either a reward heading or a no-reward line depending on whether anything
 * dropped. The mask, OK and close buttons share one handler. That handler runs the optional
 * callback set through SetCloseDel, asks an open dungeon map window to refresh its guide, then
 * closes. SetWindowSize runs last, so the backgrounds are sized from the text and item grid after
 * both are filled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class Window_DungeonEnd : WindowBase
{
    private ViewObj mViewObj;
    /// <summary>
    /// Set through SetCloseDel; the close handler calls it and then clears it.
    /// </summary>
    private Action mCloseDel;

    public Window_DungeonEnd()
    {
    }

    /// <summary>
    /// Item views kept across openings and handed back to AddDropInstantiate for reuse.
    /// </summary>
    private List<Part_ItemGoodsDrop> mItemObjList = new List<Part_ItemGoodsDrop>();

    public void OpenWindow(CMapEvent mapEvent,List<GoodsDrop> drops)
    {
        if (mViewObj == null) {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(mapEvent,drops);
    }

    private void Init(CMapEvent mapEvent,List<GoodsDrop> drops)
    {
        mViewObj.TextName.text = mapEvent.Name;
        UnityEngine.Events.UnityAction actionCloseWindow = new UnityEngine.Events.UnityAction(() => {
            // Cleared after use so another button press in the same opening does not run it again.
            if (mCloseDel != null) {
                mCloseDel();
                mCloseDel = null;
            }
            Window_DungeonMap window = UIRootMgr.Instance.GetOpenWindow<Window_DungeonMap>(WinName.Window_DungeonMap);
            if (window != null)
            {
                // Lets the map window move on to its next tutorial step once this result is
                // dismissed.
                window.FreshGuide();
            }
            CloseWindow();
        });
        UIExtend.SetOnClick(mViewObj.BtnMask, actionCloseWindow);
        UIExtend.SetOnAduioClick(mViewObj.BtnOk,actionCloseWindow);
        UIExtend.SetOnAduioClick(mViewObj.BtnClose,actionCloseWindow);
        mViewObj.TextDesc.text = LangMgr.GetTextFormat("　　{0}", mapEvent.Desc);


        if (mItemObjList == null) {
            mItemObjList = new List<Part_ItemGoodsDrop>();
        }
        // The returned list replaces the field so later openings reuse the same instances.
        mItemObjList = TAppUtility.Instance.AddDropInstantiate(mItemObjList,mViewObj.Part_ItemGoodsDrop,mViewObj.RootItem,drops);
        if (drops.Count > 0 ) {
            mViewObj.TextEventResult.text = string.Empty;
            mViewObj.TextRewardTitle.text = LangMgr.GetText("获得奖励");
        } else {
            mViewObj.TextEventResult.text = "未获得奖励";
        }

        SetWindowSize();
    }

    private void SetWindowSize()
    {
        // Heights grow with content: a text height of 100 gives a description block of 155, and
        // with a 120-high item grid the reward block is max(77, 176) = 176 and the outer
        // background 433 + 120 + 155 = 708 at a fixed width of 879.
        float descHeight = mViewObj.TextDesc.preferredHeight + 55;
        mViewObj.Desc.sizeDelta = new Vector2(mViewObj.Desc.sizeDelta.x,descHeight);
        Vector2 vec2 = mViewObj.RootItem.GetComponent<RectTransform>().sizeDelta;
        mViewObj.BgReward.sizeDelta = new Vector2(mViewObj.BgReward.sizeDelta.x,Mathf.Max(77,vec2.y + 56));
        mViewObj.Bg.sizeDelta = new Vector2(879,433 + vec2.y + descHeight);
    }

    /// <summary>
    /// Init does not reset this callback, so it can be set before or after OpenWindow.
    /// </summary>
    public void SetCloseDel(Action closeDel)
    {
        mCloseDel = closeDel;
    }

    /// <summary>
    /// Labels the OK button whenever constant texts are refreshed.
    /// </summary>
    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
    }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemGoodsDrop;
        public MGridLayoutGroup RootItem;
        public Text TextName;
        public Text TextDesc;
        public Text TextRewardTitle;
        public TextButton BtnOk;
        public RectTransform Bg;
        public Text TextEventResult;
        public Button BtnClose;
        public RectTransform Desc;
        public RectTransform BgReward;
       
        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null) {
                return;
            }

            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            Bg = view.GetCommon<RectTransform>("Bg");
            TextEventResult = view.GetCommon<Text>("TextEventResult");
            BtnClose = view.GetCommon<Button>("BtnClose");
            Desc = view.GetCommon<RectTransform>("Desc");
            BgReward = view.GetCommon<RectTransform>("BgReward");
        }
    }
}
