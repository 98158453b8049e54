/*
 * Lists every achievement reward tier with its unlock state. OpenWindow builds the controls once,
 * wires both the close button and the mask to close the window, then calls Init. Init sizes the
 * item list to the tier count and fills each item from the player's achievement points. The
 * newRewardId passed in by the achievement window picks which tier shows its new marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成就奖励表
/// </summary>
public class Window_AchieveReward : WindowBase
{
    #region 界面对象
    private ViewObj mViewObj;

    #endregion

    #region 其他变量
    private List<RewardObj> mRewardObjList = new List<RewardObj>();
    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextTitle.text = LangMgr.GetText("成就奖励");
    }
    #endregion
    public void OpenWindow(int newRewardId)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () =>
        {
            CloseWindow();
        });

        UIExtend.SetOnClick(mViewObj.BtnMask, () =>
        {
            CloseWindow();
        });

        Init(newRewardId);
    }

    private void Init(int newRewardId)
    {
        var point = PlayerPrefsBridge.Instance.AchieveAccessor.Point;
        var rewardLst = CAchieveReward.Fetcher.GetAchieveRewardAllNoCopy();
        // Unlocked tiers get the first color and locked tiers the second.
        Color stateGot = new Color(0f,0.5215687f,0.07450981f);
        Color stateNotGot = new Color(0.3215686f, 0.1725490f, 0f);
        if (mRewardObjList==null)
        {
            mRewardObjList = new List<RewardObj>();
        }
        // The returned list is indexed by tier in the loop below, so it must hold at least
        // rewardLst.Count items built from the Part_ItemAchieveReward template under Content.
        mRewardObjList = TAppUtility.Instance.AddViewInstantiate(mRewardObjList, mViewObj.Part_ItemAchieveReward, mViewObj.Content, rewardLst.Count);
        for (var i = 0; i < rewardLst.Count; i++)
        {
            // A tier unlocks when its point threshold is at most the player's points: with 120
            // points, a 100-point tier is unlocked and a 150-point tier is not.
            bool inPoint = rewardLst[i].Point <= point;
            mRewardObjList[i].InitItem(rewardLst[i], inPoint, inPoint ? stateGot : stateNotGot);
            // Only the tier whose Idx equals newRewardId shows TextNew; every other tier hides it,
            // which clears any marker left from an earlier open.
            mRewardObjList[i].TextNew.gameObject.SetActive(newRewardId == rewardLst[i].Idx);
        }

    }

    /// <summary>
    /// 界面控件对象
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public GameObject Part_ItemAchieveReward;
        public Text TextTitle;
        public ScrollRect ScrollView;
        public Transform Content;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemAchieveReward = view.GetCommon<GameObject>("Part_ItemAchieveReward");
            TextTitle = view.GetCommon<Text>("TextTitle");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Content = view.GetCommon<Transform>("Content");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    public class RewardObj : SmallViewObj
    {
        public Text TextPoint;
        public Text TextDesc;
        public Text TextIsGot;
        public Text TextNew;

        public override void Init(UIViewBase view)
        {
            // Returns early on reused instances, so the controls are looked up only once.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextPoint = view.GetCommon<Text>("TextPoint");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextIsGot = view.GetCommon<Text>("TextIsGot");
            TextNew = view.GetCommon<Text>("TextNew");
        }

        public void InitItem(CAchieveReward achlv,bool isUnLock, Color stateColor)
        {
            TextPoint.text = achlv.Point.ToString();
            TextDesc.text = achlv.Desc;
            TextIsGot.text = isUnLock ? LangMgr.GetText("已解锁") : LangMgr.GetText("未解锁");
            TextIsGot.color = stateColor;
        }
    }
}
