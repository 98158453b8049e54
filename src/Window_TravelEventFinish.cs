/*
 * Shows the outcome of a small travel event: the map name, the event description, and either the
 * item drops as reward icons or a line describing the event's effect. OpenWindow stores the close
 * callback, opens the window and fills it. The close and OK buttons both run CloseWin, which
 * closes the window and then calls that callback. With drops, the background height grows with the
 * item grid's preferred height; without drops, it is fixed.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_TravelEventFinish : WindowBase
{
    ViewObj mViewObj;

    public class ViewObj
    {
        public UnityEngine.UI.Button BtnMask;
        public GameObject Part_ItemGoodsDrop;
        public ContentImmediate RootItem;
        public Text TextName;
        public Text TextDesc;
        public Text TextRewardTitle;
        public TextButton BtnOk;
        public RectTransform Bg;
        public Text TextEventResult;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
                return;

            BtnMask = view.GetCommon<UnityEngine.UI.Button>("BtnMask");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            RootItem = view.GetCommon<ContentImmediate>("RootItem");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            Bg = view.GetCommon<RectTransform>("Bg");
            TextEventResult = view.GetCommon<Text>("TextEventResult");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    Action mCloseWindowDel;

    /// <summary>
    /// Drop item instances. The list returned by AddDropInstantiate replaces this field, so each
    /// opening passes the previous list back in.
    /// </summary>
    List<Part_ItemGoodsDrop> mItemObjList = new List<Part_ItemGoodsDrop>();
    public void OpenWindow(CTravelSmallEvent sEvent, List<GoodsDrop> drops, float travelProgress,string mapName, Action closeWinDel)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        mCloseWindowDel = closeWinDel;
        OpenWin();
        Init(sEvent, drops, travelProgress, mapName);
    }

    public override void FreshConstText()
    {
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }

    void Init(CTravelSmallEvent sEvent, List<GoodsDrop> drops, float travelProgress, string mapName)
    {
        mViewObj.BtnClose.SetOnAduioClick(CloseWin);
        mViewObj.BtnOk.SetOnAduioClick(CloseWin);
        mViewObj.TextName.text = mapName;
        // The description is prefixed with two full-width spaces, which indents its first line.
        mViewObj.TextDesc.text = LangMgr.GetTextFormat("　　{0}", sEvent.Desc); 

        if (mItemObjList == null)
            mItemObjList = new List<Part_ItemGoodsDrop>();

        mItemObjList = TAppUtility.Instance.AddDropInstantiate(mItemObjList, mViewObj.Part_ItemGoodsDrop,
            mViewObj.RootItem.transform, drops);

        // With drops, the result line is cleared and the reward title is shown. Without drops, the
        // title is cleared and the result line describes the effect.
        if (drops.Count > 0)
        {
            mViewObj.TextEventResult.text = string.Empty;
            mViewObj.TextRewardTitle.text = LangMgr.GetText("获得奖励");
            SetWindowSize();
        }
        else
        {
            // Fixed height for the text-only layout; compare 585 plus the grid height in
            // SetWindowSize.
            mViewObj.Bg.sizeDelta = new Vector2(879, 609);
            mViewObj.TextRewardTitle.text = string.Empty;
            switch (sEvent.Type)
            {
                case CTravelSmallEvent.TravelEffectEnum.ChangeProgress:
                    // The sign of Param picks the verb. The figure shown is travelProgress, the
                    // value passed in, not Param.
                    mViewObj.TextEventResult.text = LangMgr.GetTextFormat("探索进度{0}至{1}%", sEvent.Param > 0 ? "提升" : "降低",travelProgress);
                    break;
                case CTravelSmallEvent.TravelEffectEnum.ChangeHp:
                    // Abs is taken so a negative Param shows as a positive amount next to the
                    // lowering verb.
                    mViewObj.TextEventResult.text = LangMgr.GetTextFormat("全体成员{0}{1}%生命", sEvent.Param > 0 ? "恢复" : "降低", Mathf.Abs(sEvent.Param).ToFloat_100());
                    break;
                case CTravelSmallEvent.TravelEffectEnum.RebirthHp:
                    mViewObj.TextEventResult.text = LangMgr.GetTextFormat("救醒昏迷的成员，全体成员恢复{0}%生命", sEvent.Param.ToFloat_100());
                    break;
                default:
                    break;
            }
        }
    }

    void SetWindowSize()
    {
        // Example: a grid preferred height of 200 gives a background of 879 by 785.
        var size = mViewObj.RootItem.GetPreferredSize();
        mViewObj.Bg.sizeDelta = new Vector2(879, 585 + size.y);
    }

    void CloseWin()
    {
        CloseWindow();

        if (mCloseWindowDel != null)
            mCloseWindowDel();
    }
}
