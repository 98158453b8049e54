/*
 * Shows the final of the race chosen by raceSort: a title with the session number, the two
 * finalists, the champion's hero lineup and a countdown or status line. OpenWindow binds the
 * widgets once, and Init then reads the race item from the accessor and fills every part. The
 * final round index is the last index of the configured knockout battle time array. Update calls
 * FreshTime every 30 frames to refresh the countdown. Once the final is more than 30 s overdue,
 * FreshTime requests the knockout round from the server once and re-runs Init on the reply.
 * Lineups of other players are fetched on demand and cached in mRacePlayerDic until the window
 * closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

public class Window_DoubleFinalRace : WindowBase
{
    public class HeroItemObj : SmallViewObj
    {
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public GameObject Empty;

        public override void Init(UIViewBase view)
        {
            // View is set by base.Init, so a reused item skips the widget lookups.
            if (View != null)
            {
                return;
            }

            base.Init(view);

            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            Empty = view.GetCommon<GameObject>("Empty");
        }

        public void InitItem(int bookCareerIdx)
        {
            Frame.gameObject.SetActive(true);
            Empty.SetActive(false);

            // An index of zero or below still shows the frame but keeps whatever sprites and
            // colour the slot had before.
            if (bookCareerIdx > 0)
            {
                CBookCareer cbookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(bookCareerIdx);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(cbookCareer.Head);
                BgHead.color = TUtility.Switch16ToColor(cbookCareer.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(cbookCareer.HeadFrame);
            } 
        }

        /// <summary>
        /// Marks a slot with no hero by hiding the frame and showing the empty placeholder.
        /// </summary>
        public void InitNull()
        {
            Frame.gameObject.SetActive(false);
            Empty.SetActive(true);
        }     
    }

    public class ViewObj
    {
        public Text TextTitleStartTime;
        public Text TextStartTime;
        public Transform RootItem;
        public GameObject Part_HeroItem;
        public TextButton BtnBattleReport;
        public Text TextNameL;
        public Text TextNameR;
        public TextButton BtnChangeGroup;
        public Text TextTitle;
        public Text TextChampionName;
        public Button BtnPlayerL;
        public Button BtnPlayerR;
        public Text TextTitleChampion;
        public Text TextTitle_ZhenRong;
        public Button BtnQA;

        public ViewObj(UIViewBase view)
        {

            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitleStartTime = view.GetCommon<Text>("TextTitleStartTime");
            TextStartTime = view.GetCommon<Text>("TextStartTime");
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_HeroItem = view.GetCommon<GameObject>("Part_HeroItem");
            BtnBattleReport = view.GetCommon<TextButton>("BtnBattleReport");
            TextNameL = view.GetCommon<Text>("TextNameL");
            TextNameR = view.GetCommon<Text>("TextNameR");
            BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");
            TextChampionName = view.GetCommon<Text>("TextChampionName");
            BtnPlayerL = view.GetCommon<Button>("BtnPlayerL");
            BtnPlayerR = view.GetCommon<Button>("BtnPlayerR");
            TextTitleChampion = view.GetCommon<Text>("TextTitleChampion");
            TextTitle_ZhenRong = view.GetCommon<Text>("TextTitle_ZhenRong");
            BtnQA = view.GetCommon<Button>("BtnQA");
        }
    }

    public Window_DoubleFinalRace()
    {

    }

    public void OpenWindow(int raceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);            
        }
        OpenWin();
        Init(raceSort);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitleChampion.text = LangMgr.GetText("总冠军");
        mViewObj.TextTitle_ZhenRong.text = LangMgr.GetText("冠军阵容");
        mViewObj.BtnChangeGroup.TextBtn.text = LangMgr.GetText("调整阵容");
        mViewObj.BtnBattleReport.TextBtn.text = LangMgr.GetText("查看战报");
        mViewObj.TextTitleStartTime.text = LangMgr.GetText("距离比赛开始时间：");

        base.FreshConstText();
    }

    private void Init(int raceSort)
    {
        mCurRaceSort = raceSort;

        // The race item is read again on every Init, so a re-run after a server reply uses
        // whatever the accessor now holds.
        DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);

        // Session is zero-based; session 0 is titled as the first.
        mViewObj.TextTitle.text = LangMgr.GetTextFormat("第{0}届冠军赛总决赛", TUtility.GetRankNumStrLower(raceItem.Session + 1));

        UIExtend.SetOnAduioClick(mViewObj.BtnQA, delegate
        {
            UIRootMgr.Instance.Introduce.ShowIntroduce("desc_champion_race");
        });

        // The final is the last knockout round; with four configured battle times, raceRound is 3.
        int raceRound = GameConstUtils.time_double_race_knockout_battle.Length - 1;
        mCurRound = raceRound;

        // raceSort and raceRound are captured here, so the report button uses the values from this
        // Init.
        UIExtend.SetOnAduioClick(mViewObj.BtnBattleReport, delegate { BtnEvt_OpenBattleReport(raceSort, raceRound); });

        // Only a player who joined the race can change the lineup; otherwise the button is
        // disabled and greyed, and no handler is set.
        if(raceItem.IsJoinRace() == false)
        {
            mViewObj.BtnChangeGroup.Enabled = false;
            mViewObj.BtnChangeGroup.TextBtn.color = TUtility.Color_Text_Disable;
        }
        else
        {
            mViewObj.BtnChangeGroup.Enabled = true;
            mViewObj.BtnChangeGroup.TextBtn.color = TUtility.Color_Btn_Enable;
            UIExtend.SetOnAduioClick(mViewObj.BtnChangeGroup, BtnEvt_ChangeGroup);
        }

        // Rebuilt on every Init with up to two finalists, left first, and passed to the battle
        // report window. If the left finalist is missing, the right one becomes entry 0.
        mPlayerList = new List<PlayerItem>();

        List<PlayerItem> winerPlayerList = raceItem.GetKnockoutPlayer(raceRound, true);
        if (winerPlayerList.Count > 0)
        {
            mViewObj.TextNameL.text = winerPlayerList[0].Name;
            mPlayerList.Add(winerPlayerList[0]);

            // The index is copied into a local, so the click opens this finalist's info.
            int playerIdx = winerPlayerList[0].Idx;
            mViewObj.BtnPlayerL.enabled = true;
            UIExtend.SetOnClick(mViewObj.BtnPlayerL, delegate { BtnEvt_OpenPlayerInfo(playerIdx); });
        }
        else
        {
            mViewObj.TextNameL.text = LangMgr.GetText("胜者组冠军");
            // With no finalist yet, a placeholder name is shown and the button component is turned
            // off, so a handler left from an earlier Init cannot fire.
            mViewObj.BtnPlayerL.enabled = false;
        }

        List<PlayerItem> laserPlayerList = raceItem.GetKnockoutPlayer(raceRound, false);
        if (laserPlayerList.Count > 0)
        {
            mViewObj.TextNameR.text = laserPlayerList[0].Name;
            mPlayerList.Add(laserPlayerList[0]);

            int playerIdx = laserPlayerList[0].Idx;
            mViewObj.BtnPlayerR.enabled = true;
            UIExtend.SetOnClick(mViewObj.BtnPlayerR, delegate { BtnEvt_OpenPlayerInfo(playerIdx); });
        }
        else
        {
            mViewObj.TextNameR.text = LangMgr.GetText("败者组冠军");
            mViewObj.BtnPlayerR.enabled = false;
        }

        List<int> bookCareerList = raceItem.DoubleChampionItem.HeroIdxs;
        InitHeroGroup(bookCareerList);

        InitBattleTime();
    }


    private void InitHeroGroup(List<int> bookCareerList)
    {
        if (mHeroItemObjList == null)
        {
            mHeroItemObjList = new List<HeroItemObj>();
        }
        // Always four hero slots; with a three-hero lineup, the fourth slot shows the empty
        // placeholder.
        mHeroItemObjList = TAppUtility.Instance.AddViewInstantiate<HeroItemObj>(mHeroItemObjList, mViewObj.Part_HeroItem, mViewObj.RootItem, 4, true);

        for (int i = 0; i < mHeroItemObjList.Count; i++)
        {
            if (i < bookCareerList.Count)
            {
                mHeroItemObjList[i].InitItem(bookCareerList[i]);
            }
            else
            {
                mHeroItemObjList[i].InitNull();
            }
        }
    }

    private void BtnEvt_OpenBattleReport(int raceSort,int round)
    {
        DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(raceSort);
        int[] battleTime = GameConstUtils.time_double_race_knockout_battle;
        // A KnockoutRound below the array length means the final has not been played, so there is
        // no report. For example, with length 4 and KnockoutRound 3 the message is shown.
        if (raceItem.KnockoutRound < battleTime.Length)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("暂无战报");
            return;
        }

        Dictionary<int,Dictionary<int,DoubleRaceResultInfo>> resultDic = raceItem.KnockoutBattleDic;
        
        // A round missing from the cache is requested from the server. The reply handler indexes
        // resultDic[round] directly, so it depends on that entry being present in this same
        // dictionary when the reply arrives.
        if (resultDic.ContainsKey(round) == false)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutBattle, delegate (BinaryReader ios)
            {             
                UIRootMgr.Instance.IsLoading = false;

                UIRootMgr.Instance.OpenWindow<Window_DoubleKnockoutBattlePlay>(WinName.Window_DoubleKnockoutBattlePlay,CloseUIEvent.None).OpenWindow(resultDic[round],mPlayerList,round, true);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceKnockoutBattle(raceSort, round), true);
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_DoubleKnockoutBattlePlay>(WinName.Window_DoubleKnockoutBattlePlay, CloseUIEvent.None).OpenWindow(resultDic[round], mPlayerList, round, true);
        }
    }

    private void BtnEvt_OpenPlayerInfo(int playerIdx)
    {
        // Only non-negative indices are player entries whose lineup can be fetched.
        if (playerIdx < 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("只能查看玩家阵容");
            return;
        }

        // Packs player and race into one key; player 12 in race sort 3 gives 12000000003. The long
        // cast keeps the multiply from overflowing int, and keys stay distinct while the race sort
        // is below 1000000000.
        long mapKey = (long)playerIdx * 1000000000 + mCurRaceSort;
        CDoubleRace cdoubleRace = CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(mCurRaceSort);

        // Fetches again when there is no cached lineup or its NextPullTime has passed; otherwise
        // the cached copy opens at once.
        if (mRacePlayerDic.ContainsKey(mapKey) == false || mRacePlayerDic[mapKey].NextPullTime < AppTimer.CurTimeStampMsSecond)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceOtherPlayer, delegate (BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                SymmetricPacket.S2C_PullDoubleRaceOtherPlayer msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_PullDoubleRaceOtherPlayer>(SymmetricEnum.PullDoubleRaceOtherPlayer, ios);

                // The window is given the lineup and a slot count equal to MaxBattleMember plus
                // MaxBackup.
                UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer,CloseUIEvent.None).OpenWindow(msg.RaceOtherPlayer,cdoubleRace.MaxBattleMember + cdoubleRace.MaxBackup);

                // Stores the lineup after the window opens, so later clicks on the same player use
                // the cache until NextPullTime expires.
                mRacePlayerDic[mapKey] = msg.RaceOtherPlayer;
            });

            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceOtherPlayer(mCurRaceSort,playerIdx), true);
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_RaceOtherPlayer>(WinName.Window_RaceOtherPlayer, CloseUIEvent.None).OpenWindow(mRacePlayerDic[mapKey], cdoubleRace.MaxBattleMember + cdoubleRace.MaxBackup);
        }
    }

    private void BtnEvt_ChangeGroup()
    {
        UIRootMgr.Instance.OpenWindow<Window_DoubleRaceChangeFormat>(WinName.Window_DoubleRaceChangeFormat,CloseUIEvent.None).OpenWindow(mCurRaceSort);
    }

    private void InitBattleTime()
    {
        DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        int[] battleTime = GameConstUtils.time_double_race_knockout_battle;
        // A KnockoutRound at or past the array length means every round has been played, so the
        // champion's name is shown.
        if (raceItem.KnockoutRound >= battleTime.Length)
        {
            mIsBattleOver = true;
            mViewObj.TextStartTime.text = LangMgr.GetText("已结束");
            mViewObj.TextChampionName.text = raceItem.DoubleChampionItem.Name;
        }
        else
        {
            mViewObj.TextChampionName.text = LangMgr.GetText("待定");

            // Before the final round, the status is "not started" and mIsBattleOver also stops
            // FreshTime. With four battle times, rounds 0 to 2 land here and round 3 shows the
            // countdown.
            if (raceItem.KnockoutRound < battleTime.Length - 1)
            {
                mIsBattleOver = true;
                mViewObj.TextStartTime.text = LangMgr.GetText("未开始");
                return;
            }
            mIsBattleOver = false;

            mNextRoundTime = raceItem.KnockoutNextBattleTime;
            // A pull is allowed only if the next round was still in the future when Init ran, so
            // an Init re-run after the deadline does not request again.
            mCanPullBattleInfo = mNextRoundTime > AppTimer.CurTimeStampMsSecond;
            FreshTime();
        }
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        // Emptying the cache makes the next open fetch lineups fresh.
        mRacePlayerDic.Clear();
        base.CloseWindow(actionType);
    }

    void Update()
    {
        // Refreshes about twice a second at 60 frames per second instead of every frame.
        if(Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    private void FreshTime()
    {
        if (mIsBattleOver)
        {
            return;
        }

        // Milliseconds until the final starts; negative once it has begun.
        long timeSpan = mNextRoundTime - AppTimer.CurTimeStampMsSecond;
        //延时30秒再拉取时间
        if (timeSpan < -30000 && mCanPullBattleInfo)
        {
            // The flag is cleared before sending, so later ticks do not resend; the reply re-runs
            // Init, which recomputes it.
            mCanPullBattleInfo = false;
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutRound, delegate (BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;

                Init(mCurRaceSort);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleKnockoutRound(mCurRaceSort,mCurRound), true);
        }

        if (timeSpan > 0)
        {
            // Converts milliseconds to whole seconds; 90500 ms shows as 90 s.
            mViewObj.TextStartTime.text = TUtility.TimeSecondsToDayStr_LCD((int)timeSpan / 1000);
        }
        else
        {
            // At or past the start time, the in-progress text replaces the countdown.
            mViewObj.TextStartTime.text = "比斗中";
        }
    }

    private ViewObj mViewObj;

    /// <summary>
    /// Hero slot views reused across Init calls.
    /// </summary>
    private List<HeroItemObj> mHeroItemObjList = new List<HeroItemObj>();
    private int mCurRaceSort;
    private bool mIsBattleOver;
    private long mNextRoundTime;
    private List<PlayerItem> mPlayerList = new List<PlayerItem>();
    /// <summary>
    /// Lineups of other players keyed by the packed player and race value built in
    /// BtnEvt_OpenPlayerInfo.
    /// </summary>
    private Dictionary<long, RaceOtherPlayer> mRacePlayerDic = new Dictionary<long, RaceOtherPlayer>();
    /// <summary>
    /// Allows at most one knockout round pull per Init.
    /// </summary>
    private bool mCanPullBattleInfo;
    /// <summary>
    /// The final round index, sent with the knockout round pull.
    /// </summary>
    private int mCurRound;


}
