/*
 * Shows the result of a travel: OpenWindow builds the view once, opens the window, then fills in
 * the title, the travel name, an optional quest line and the list of drops. Both BtnOk and the
 * full-screen mask call BtnEvt_Ok, so tapping outside the panel also confirms. The drop items are
 * pooled in mItemObjList. Each open passes that list to AddDropInstantiate and keeps the list it
 * returns. Confirming closes this window and then the travel map, if the map is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游历结算：成功时列出本次游历的全部掉落（完成了声望任务时显示任务名），失败时没有奖励；确定后游历地图一并关闭
/// </summary>
public class Window_TravelFinish : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;
        public Text TextName;
        public Text TextQuest;
        public Text TextRewardTitle;
        public Transform RootItem;
        public GameObject Part_ItemGoodsDrop;
        public TextButton BtnOk;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextName = view.GetCommon<Text>("TextName");
            TextQuest = view.GetCommon<Text>("TextQuest");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Pool of drop item views, reused across opens; it is replaced by the list that
    /// AddDropInstantiate returns.
    /// </summary>
    private List<Part_ItemGoodsDrop> mItemObjList = new List<Part_ItemGoodsDrop>();

    /// <summary>
    /// A questId of 0 or below clears the quest line. A null drops list counts as empty, so the
    /// reward title switches to the no-reward text.
    /// </summary>
    public void OpenWindow(bool isSuccess, int travelIdx, int questId, List<GoodsDrop> drops = null)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        UIExtend.SetOnAduioClick(mViewObj.BtnOk, BtnEvt_Ok);
        UIExtend.SetOnClick(mViewObj.BtnMask, BtnEvt_Ok);

        // If no CTravel is found for travelIdx, the name text is cleared rather than failing.
        CTravel cTravel = CTravel.Fetcher.GetCTravelNoCopy(travelIdx);
        mViewObj.TextName.text = cTravel != null ? LangMgr.GetText(cTravel.Name) : string.Empty;
        mViewObj.TextTitle.text = LangMgr.GetText(isSuccess ? "游历完成" : "游历失败");
        mViewObj.TextQuest.text = questId > 0 ? LangMgr.GetTextFormat("完成声望任务：{0}", CPrestigeQuest.GetName(questId)) : string.Empty;

        if (drops == null)
        {
            drops = new List<GoodsDrop>();
        }
        mViewObj.TextRewardTitle.text = LangMgr.GetText(drops.Count > 0 ? "获得奖励" : "未获得奖励");
        mItemObjList = TAppUtility.Instance.AddDropInstantiate(mItemObjList, mViewObj.Part_ItemGoodsDrop, mViewObj.RootItem, drops, true);
    }

    public override void FreshConstText()
    {
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }

    private void BtnEvt_Ok()
    {
        // This window closes first; the travel map is looked up only among open windows, so a
        // missing map is skipped.
        CloseWindow();
        Window_TravelMap travelMap = UIRootMgr.Instance.GetOpenWindow<Window_TravelMap>(WinName.Window_TravelMap);
        if (travelMap != null)
        {
            travelMap.CloseWindow();
        }
    }
}
