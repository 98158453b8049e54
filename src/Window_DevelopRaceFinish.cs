/*
 * Shows the result panel after a develop race: the rank, the points, a success or failure title
 * and description and, on success only, a reward list built from the drops. OpenWindow binds the
 * view widgets on first use, opens the window and then calls Init to fill it. The close button,
 * mask and OK button all share one callback. That callback reopens the hero develop window with
 * every other window closed. After a success it also consumes the team level-up flag held in
 * TempStorage, shows a tip and plays a sound.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class Window_DevelopRaceFinish : WindowBase
{
    private ViewObj mViewObj;

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_ItemGoodsDrop;
        public Transform RootItem;
        public Text TextTitle;
        public Text TextDesc;
        public Text TextRewardTitle;
        public TextButton BtnOk;
        public ScrollRect ScrollView;
        public RectTransform Bg;
        public GameObject PanelSuccess;
        public Text TextRank;
        public Text TextPoint;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            RootItem = view.GetCommon<Transform>("RootItem");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Bg = view.GetCommon<RectTransform>("Bg");
            TextRank = view.GetCommon<Text>("TextRank");
            TextPoint = view.GetCommon<Text>("TextPoint");
            PanelSuccess = view.GetCommon<GameObject>("PanelSuccess");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    public Window_DevelopRaceFinish()
    {

    }

    public void OpenWindow(int pointRank, int point, bool isSuccess, List<GoodsDrop> drops)
    {
        if(mViewObj == null)
        {
            // The widget bindings are created only on the first open; later opens reuse the same
            // ViewObj.
            mViewObj = new ViewObj(mViewBase);            
        }
        OpenWin();
        // Init runs after OpenWin, so each open refills texts and handlers for the new result.
        Init(pointRank, point, isSuccess, drops);
    }

    public override void FreshConstText()
    {
        mViewObj.TextRewardTitle.text = LangMgr.GetText("获得奖励");
        base.FreshConstText();
    }

    private void Init(int pointRank, int point, bool isSuccess, List<GoodsDrop> drops)
    { 
        // The closure captures this call's isSuccess, and all three handlers are reassigned on
        // every Init, so a click always acts on the latest result.
        UnityAction onClose = delegate
        {
            UIRootMgr.Instance.OpenWindow<Window_HeroDevelop>(WinName.Window_HeroDevelop, CloseUIEvent.CloseAll).OpenWindow();

            if (isSuccess && TempStorage.Instance.IsTeamLevelUp)
            {
                // The flag is cleared before the tip is shown, so the level-up message appears at
                // most once per level-up.
                TempStorage.Instance.IsTeamLevelUp = false;
                UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(CLobbyDialogue.GetDescStr("desc_team_level_tips"));
                AudioMgr.Instance.PlayeAudio(AudioName.Audio_LevelUp);
            } 
        };

        UIExtend.SetOnAduioClick(mViewObj.BtnClose, onClose);
        UIExtend.SetOnClick(mViewObj.BtnMask, onClose);
        UIExtend.SetOnAduioClick(mViewObj.BtnOk, onClose);

        // pointRank is zero-based; a rank of 0 is displayed as 1.
        mViewObj.TextRank.text = LangMgr.GetTextFormat("积分排行：{0}", pointRank + 1);
        mViewObj.TextPoint.text = LangMgr.GetTextFormat("比赛积分：{0}",point);

        if (!isSuccess)
        {
            mViewObj.PanelSuccess.SetActive(false);

            mViewObj.TextTitle.text = LangMgr.GetText("挑战失败");
            // A failed run has no reward panel, so the background is set to the shorter fixed size;
            // the success branch uses 926 instead.
            mViewObj.Bg.sizeDelta = new Vector2(879,566);               
            mViewObj.TextDesc.text = CLobbyDialogue.GetDescStr("desc_developrace_fail");
          
        }
        else
        {
            mViewObj.PanelSuccess.SetActive(true);
            mViewObj.Bg.sizeDelta = new Vector2(879, 926);

            mViewObj.TextTitle.text = LangMgr.GetText("挑战成功");
            mViewObj.TextDesc.text = CLobbyDialogue.GetDescStr("desc_developrace_success");
           
            // Vector2.one scrolls a reused list back to its top-left start.
            mViewObj.ScrollView.normalizedPosition = Vector2.one;            

            if (mItemObjList == null)
            {
                mItemObjList = new List<Part_ItemGoodsDrop>();
            }
            // The returned list replaces mItemObjList, so the items made on an earlier open are
            // passed back in on the next success.
            mItemObjList = TAppUtility.Instance.AddDropInstantiate(mItemObjList,mViewObj.Part_ItemGoodsDrop,mViewObj.RootItem,drops, true);
        }
    }

    /// <summary>
    /// Holds the drop item views across opens of this window.
    /// </summary>
    private List<Part_ItemGoodsDrop> mItemObjList = new List<Part_ItemGoodsDrop>();
}
