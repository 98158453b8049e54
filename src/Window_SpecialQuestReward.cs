/*
 * Shows the result of a special event choice: the event name, the success or failure description,
 * the dropped goods and, on failure, a line describing the penalty. OpenWindow resolves the view
 * once and Init fills it. The background height depends on the outcome. Failure penalties that
 * affect health or progress ask an open travel map window to refresh its hero health display.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_SpecialQuestReward : WindowBase
{
    private ViewObj mViewObj;
    private List<Part_ItemGoodsDrop> mItemObjList = new List<Part_ItemGoodsDrop>();

    public void OpenWindow(CTravelSpecEvent sEvent, List<GoodsDrop> drops, float travelProgress,
        bool isSuccess)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(sEvent, drops, travelProgress, isSuccess);
    }

    /// <summary>
    /// Sets the OK button label from a localisation key before the base refresh runs.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }

    /// <summary>
    /// Drops are instantiated whatever the outcome. The description is prefixed with full-width
    /// spaces as a first-line indent.
    /// </summary>
    private void Init(CTravelSpecEvent sEvent, List<GoodsDrop> drops, float travelProgress, bool isSuccess)
    {
        mViewObj.BtnOk.SetOnAduioClick(CloseWin);
        mViewObj.TextName.text = sEvent.Name;
        mViewObj.TextDesc.text =
            LangMgr.GetTextFormat("　　{0}", isSuccess ? sEvent.SuccessDesc : sEvent.FailDesc);
        if (mItemObjList == null)
        {
            mItemObjList = new List<Part_ItemGoodsDrop>();
        }

        mItemObjList = TAppUtility.Instance.AddDropInstantiate(mItemObjList, mViewObj.Part_ItemGoodsDrop,
            mViewObj.RootItem.transform, drops, true);
        // A failure uses a fixed background size and picks the result line from FailEnum. A fail
        // type not listed here leaves TextEventResult unchanged.
        if (!isSuccess)
        {
            mViewObj.Bg.sizeDelta = new Vector2(879, 609);
            mViewObj.TextRewardTitle.text = string.Empty;
            mViewObj.TextRewardTitle.text = LangMgr.GetText("未获得奖励");
            switch (sEvent.FailEnum)
            {
                case CTravelSpecEvent.FailType.ChangeHp:
                    // The first fail parameter is shown as an absolute value through ToFloat_100,
                    // so the penalty is displayed without its sign.
                    mViewObj.TextEventResult.text =
                        LangMgr.GetTextFormat("全体成员降低{0}%生命", (Mathf.Abs(sEvent.FailPrarm[0]).ToFloat_100()));
                    var travelMap = UIRootMgr.Instance.GetOpenWindow<Window_TravelMap>(WinName.Window_TravelMap);
                    if (travelMap != null)
                    {
                        travelMap.UpdateHeroHp();
                    }

                    break;
                case CTravelSpecEvent.FailType.ChangProgress:
                    mViewObj.TextEventResult.text =
                        LangMgr.GetTextFormat("探索进度降低至{0}%", (travelProgress));
                    var travelMap1 = UIRootMgr.Instance.GetOpenWindow<Window_TravelMap>(WinName.Window_TravelMap);
                    if (travelMap1 != null)
                    {
                        travelMap1.UpdateHeroHp();
                    }

                    break;
                case CTravelSpecEvent.FailType.ConsumeWealth:
                    // The first fail parameter is cast to the wealth type and the second is the
                    // amount, shown as an absolute value.
                    mViewObj.TextEventResult.text = LangMgr.GetTextFormat("扣除{0}{1}", Mathf.Abs(sEvent.FailPrarm[1]),
                        ((GamePlayer.WealthType)sEvent.FailPrarm[0]).GetDesc());
                    break;
            }
        }
        else
        {
            mViewObj.TextEventResult.text = string.Empty;
            mViewObj.TextRewardTitle.text = LangMgr.GetText("获得奖励");
            SetWindowSize();
        }
    }

    /// <summary>
    /// Height grows with the item container's preferred size. For example, a container with a
    /// preferred height of 200 gives 879 by 816.
    /// </summary>
    private void SetWindowSize()
    {
        var rt = mViewObj.RootItem.GetPreferredSize();
        mViewObj.Bg.sizeDelta = new Vector2(879, 616 + rt.y);
    }

    /// <summary>
    /// Wraps base.CloseWindow as a method group that can be passed to SetOnAduioClick.
    /// </summary>
    private void CloseWin() { base.CloseWindow(); }

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemGoodsDrop;
        public ContentImmediate RootItem;
        public Text TextName;
        public Text TextDesc;
        public Text TextRewardTitle;
        public TextButton BtnOk;
        public RectTransform Bg;
        public Text TextEventResult;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }

            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            RootItem = view.GetCommon<ContentImmediate>("RootItem");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            Bg = view.GetCommon<RectTransform>("Bg");
            TextEventResult = view.GetCommon<Text>("TextEventResult");
        }
    }
}
