/*
 * Shows a tower screen that switches between the local player's own tower and another player's
 * tower found by search, both drawn into one shared set of widgets held by ViewObj.
 * InitMyTowerInfo and InitOtherTowerInfo each overwrite the same texts, sprites and button
 * handlers, so switching modes is a full redraw. Every server request first registers a handler
 * for its SymmetricEnum and then sends the message. Each handler clears IsLoading, stores the
 * reply in the tower accessor and redraws the view. mFreshTime is shared by both modes and drives
 * the reward countdown that Update refreshes; OpenPanel must run first so that mViewObj exists.
 */
using System.IO;
using System.Collections.Generic;
using static SymmetricPacket;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Panel_TowerInfo : SubPanel
{
    /// <summary>
    /// Created once in OpenPanel and reused on every later open; every other method reads it
    /// without a null check.
    /// </summary>
    private ViewObj mViewObj;
    /// <summary>
    /// Milliseconds left until mFreshTime, recomputed on each FreshTime call.
    /// </summary>
    private long mOffsetTime;

    /// <summary>
    /// Looks up each widget by its child name on the panel's UIViewBase, so these names must match
    /// the names in the prefab.
    /// </summary>
    public class ViewObj
    {
        public TextButton BtnDevelopTower;
        public Text TextNum;
        public Text TextTitle_XinXi;
        public Text TextTowerIndex;
        public Text TextProgress;
        public Text TextIncome;
        public Text TextLoseGold;
        public Text TextDefendNum;
        public Button BtnBattleReport;
        public TextButton BtnSearch0;
        public TextButton BtnSearch1;
        public TextButton BtnGetReward;
        public Text TextRemainTime;
        public Text TextGoldNum;

        public RawImage Tower_Bg;
        public Image Tower_a;
        public Image Tower_b;
        public Image Tower_c;
        public Image Tower_d;
        public Image BgInfo0;
        public Image BgInfo1;
        public ViewObj(UIViewBase view)
        {
            if (BtnDevelopTower != null)
            {
                return;
            }
            BtnDevelopTower = view.GetCommon<TextButton>("BtnDevelopTower");
            TextNum = view.GetCommon<Text>("TextNum");
            TextTitle_XinXi = view.GetCommon<Text>("TextTitle_XinXi");
            TextTowerIndex = view.GetCommon<Text>("TextTowerIndex");
            TextProgress = view.GetCommon<Text>("TextProgress");
            TextIncome = view.GetCommon<Text>("TextIncome");
            TextLoseGold = view.GetCommon<Text>("TextLoseGold");
            TextDefendNum = view.GetCommon<Text>("TextDefendNum");
            BtnBattleReport = view.GetCommon<Button>("BtnBattleReport");
            BtnSearch0 = view.GetCommon<TextButton>("BtnSearch0");
            BtnSearch1 = view.GetCommon<TextButton>("BtnSearch1");
            BtnGetReward = view.GetCommon<TextButton>("BtnGetReward");
            TextRemainTime = view.GetCommon<Text>("TextRemainTime");
            TextGoldNum = view.GetCommon<Text>("TextGoldNum");
            Tower_Bg = view.GetCommon<RawImage>("Tower_Bg");
            Tower_a = view.GetCommon<Image>("Tower_a");
            Tower_b = view.GetCommon<Image>("Tower_b");
            Tower_c = view.GetCommon<Image>("Tower_c");
            Tower_d = view.GetCommon<Image>("Tower_d");
            BgInfo0 = view.GetCommon<Image>("BgInfo0");
            BgInfo1 = view.GetCommon<Image>("BgInfo1");
        }
    }

    public Panel_TowerInfo()
    {
    }

    /// <summary>
    /// The view is built before Open, and Init runs after it on every open. Because Init rebinds
    /// the handlers and redraws the own-tower data, reopening always returns to the own-tower view,
    /// even if another tower was shown when the panel closed.
    /// </summary>
    public void OpenPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }
        Open();

        Init();
    }

    #region ui
    /// <summary>
    /// Uses mViewObj, so it needs OpenPanel to have built the view first.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.BtnSearch0.TextBtn.text = LangMgr.GetText("精确查找");
        mViewObj.BtnSearch1.TextBtn.text = LangMgr.GetText("随机查找");

        base.FreshConstText();
    }

    private void Init()
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnSearch0, BtnEvt_SearchExactly);
        UIExtend.SetOnAduioClick(mViewObj.BtnSearch1, BtnEvt_SearchRandom);

        // The per-search gold cost comes from a game constant, not from tower data.
        mViewObj.TextGoldNum.text = LangMgr.GetTextFormat("单次寻找消耗：{0}金币", GameConstUtils.num_tower_find_player_consume_gold);

        InitMyTowerInfo();
    }

    /// <summary>
    /// Target timestamp in milliseconds for the reward countdown. Zero means no countdown is
    /// running, and FreshTime does nothing while it is zero.
    /// </summary>
    private long mFreshTime;
    /// <summary>
    /// Also serves as the back button's handler in other-tower mode and runs after a reward is
    /// collected. It therefore resets every widget and handler that InitOtherTowerInfo changes:
    /// backgrounds, title, both buttons' labels, sprites and click handlers.
    /// </summary>
    private void InitMyTowerInfo()
    {
        mViewObj.BgInfo0.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_kuang_27");
        mViewObj.BgInfo1.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_kuang_27");

        TowerAccessor accessor = PlayerPrefsBridge.Instance.TowerAccessor;
        TowerInfo myTowerInfo = accessor.MyTowerInfo;
        // The config row for the tower's current level supplies the experience target, the base
        // gold and the background picture.
        CTower cTower = CTower.Fetcher.GetCTowerNoCopy(myTowerInfo.TowerLevel);
        InitTowerImg(cTower, true);

        mViewObj.Tower_Bg.texture = GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(cTower.Pic));
        mViewObj.TextTitle_XinXi.text = LangMgr.GetText("我的信息");
        mViewObj.TextProgress.text = LangMgr.GetTextFormat("建设进度：{0}/{1}", myTowerInfo.TowerExp, cTower.Exp);

        // Base gold cTower.Gold adjusted by owned decorations of the TowerRewardGoldAddRatio kind;
        // only the own tower gets this adjustment. Expected income is this value minus robbed
        // gold, so an adjusted 1200 with 300 robbed displays 900.
        int decorateGold = CDecorate.GetDecorateEffect(PlayerPrefsBridge.Instance.PlayerData.DecorateBinary, PlayerPrefsBridge.Instance.PlayerData.DecorateOwnTimeDic, CDecorate.DecorateEnum.TowerRewardGoldAddRatio, cTower.Gold);

        mViewObj.TextIncome.text = LangMgr.GetTextFormat("预计收益：{0}", TUtility.GetLargerNumStr(decorateGold - myTowerInfo.RobbedGold));
        mViewObj.TextLoseGold.text = LangMgr.GetTextFormat("被抢金币：{0}", TUtility.GetLargerNumStr(myTowerInfo.RobbedGold));
        mViewObj.TextDefendNum.text = LangMgr.GetTextFormat("被抢次数：{0}/{1}", myTowerInfo.RobbedNum, GameConstUtils.num_tower_robbed);

        mViewObj.TextTowerIndex.text = LangMgr.GetTextFormat("楼层高度：{0}", myTowerInfo.TowerLevel);
        // Rank is stored zero-based, so 0 displays as 1; the other tower's rank is shown with the
        // same offset.
        mViewObj.TextNum.text = LangMgr.GetTextFormat("楼层排名：{0}", myTowerInfo.Rank + 1);

        // Today's build limit; the build button shows it as BuildNum/limit, and OpenTowerGame
        // enforces it.
        int todayGameCount = accessor.GetTodayGameCount();
        mViewObj.BtnGetReward.TextBtn.text = LangMgr.GetText("结算收益");
        UIExtend.SetOnAduioClick(mViewObj.BtnGetReward, BtnEvt_GetReward);

        mViewObj.BtnDevelopTower.TextBtn.text = LangMgr.GetTextFormat("开始建造({0}/{1})", accessor.BuildNum, todayGameCount);

        UIExtend.SetOnAduioClick(mViewObj.BtnDevelopTower, BtnEvt_BuildTower);
        mViewObj.BtnDevelopTower.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("btn_anniu_6");

        // Copied into a local so the report button always requests the local player's reports, as
        // opposed to the other-tower binding in InitOtherTowerInfo.
        int myPlayerIdx = (int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx;
        UIExtend.SetOnAduioClick(mViewObj.BtnBattleReport, () => { BtnEvt_BattleReport(myPlayerIdx, true); });

        // While Session has not passed RewardSession, the reward button is hidden and a countdown
        // to NextFreshTime runs; FreshTime shows the button again once that time passes. Otherwise
        // the button is shown at once and the countdown text is cleared.
        if (accessor.Session <= accessor.RewardSession)
        {
            mFreshTime = accessor.NextFreshTime;
            mViewObj.BtnGetReward.gameObject.SetActive(false);
            FreshTime();
        }
        else
        {
            mFreshTime = 0;
            mViewObj.TextRemainTime.text = string.Empty;
            mViewObj.BtnGetReward.gameObject.SetActive(true);
        }
    }
    
    /// <summary>
    /// Builds the tower from four stacked images. When FloorNum[0] is 1, piece a is shown at y
    /// -280.3; otherwise it is hidden and moved to -360. Piece b's height is 32 per floor in
    /// FloorNum[1], so 5 floors give 160. FloorNum needs at least two entries.
    /// </summary>
    private void InitTowerImg(CTower tower, bool isSelfTower)
    {
        if (tower.FloorNum[0] == 1)
        {
            mViewObj.Tower_a.enabled = true;
            mViewObj.Tower_a.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -280.3f);
        }
        else
        {
            mViewObj.Tower_a.enabled = false;
            mViewObj.Tower_a.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -360f);
        }
        mViewObj.Tower_b.GetComponent<RectTransform>().sizeDelta = new Vector2(158, 32 * tower.FloorNum[1]);

        // The skin uses the equipped decoration set, while the income in InitMyTowerInfo uses
        // DecorateBinary.
        TBigInteger binary = PlayerPrefsBridge.Instance.PlayerData.EquipedDecorateBinary;
        Dictionary<int, long> dic = PlayerPrefsBridge.Instance.PlayerData.DecorateOwnTimeDic;

        List<CDecorate> curSkillList = CDecorate.GetOwnDecorateByType(binary, dic, CDecorate.DecorateEnum.TowerRewardGoldAddRatio);
        // Other players' towers always get the default build01 body, because the decoration data
        // here belongs to the local player. Otherwise the first matching decoration's Pic with the
        // suffix _a, _b or _c names each piece.
        if (curSkillList.Count == 0 || !isSelfTower)
        {
            mViewObj.Tower_a.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite("tower_build01_a");
            mViewObj.Tower_b.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite("tower_build01_b");
            mViewObj.Tower_c.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite("tower_build01_c");
        }
        else
        {
            mViewObj.Tower_a.overrideSprite = mViewObj.Tower_a.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite(string.Format("{0}_a", curSkillList[0].Pic));
            mViewObj.Tower_b.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite(string.Format("{0}_b", curSkillList[0].Pic));
            mViewObj.Tower_c.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite(string.Format("{0}_c", curSkillList[0].Pic));
        }

        // The top piece uses the first owned decoration of the TowerEventPropAdd kind, or
        // tower_top01 when there is none.
        List<CDecorate> topList = CDecorate.GetOwnDecorateByType(binary, dic, CDecorate.DecorateEnum.TowerEventPropAdd);
        if (topList.Count == 0)
        {
            mViewObj.Tower_d.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite("tower_top01");
        }
        else
        {
            mViewObj.Tower_d.overrideSprite = UIRootMgr.Instance.TowerAtlas.GetSprite(topList[0].Pic);
        }
    }

    /// <summary>
    /// Once the current time has passed NextFreshTime, the cached tower state is treated as stale.
    /// Fresh tower info is pulled first, and the game to open is taken from the updated GameEunm;
    /// otherwise the cached GameEunm is used directly.
    /// </summary>
    private void BtnEvt_BuildTower()
    {
        TowerAccessor accessor = PlayerPrefsBridge.Instance.TowerAccessor;
        if (AppTimer.CurTimeStampMsSecond > accessor.NextFreshTime)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerInfo, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                PlayerPrefsBridge.Instance.TowerAccessor.ReadFrom(ios);
                OpenTowerGame(PlayerPrefsBridge.Instance.TowerAccessor.GameEunm);
                // Registering null removes this one-shot handler, so a later PullTowerInfo reply
                // will not reopen a game.
                RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerInfo, null);
            });

            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerInfo(), true);

            return;
        }

        OpenTowerGame(accessor.GameEunm);
    }

    /// <summary>
    /// The daily limit is checked before anything else; with BuildNum 3 and a limit of 3, only the
    /// message box appears. For each game type, state that is not yet initialised is pulled from
    /// the server and the window opens in the reply handler; initialised state opens the window
    /// directly. Game windows open with CloseAll, and unknown types do nothing.
    /// </summary>
    private void OpenTowerGame(TowerGameEnum type)
    {
        TowerAccessor accessor = PlayerPrefsBridge.Instance.TowerAccessor;
        if (accessor.BuildNum >= accessor.GetTodayGameCount())
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("今日建造次数已用完");
            return;
        }

        switch (type)
        {
            case TowerGameEnum.FaMu:
                {
                    TowerFaMu data = PlayerPrefsBridge.Instance.TowerAccessor.FaMu;
                    if (!data.IsInit)
                    {
                        // The closure holds the same data object the accessor owns, so reading
                        // into it updates the accessor's state before the window opens.
                        RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerGame, (BinaryReader ios) =>
                        {
                            UIRootMgr.Instance.IsLoading = false;
                            data.ReadFrom(ios, true);

                            UIRootMgr.Instance.OpenWindow<Window_TowerFaMu>(WinName.Window_TowerFaMu, CloseUIEvent.CloseAll).OpenWindow();
                        });
                        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerGame(TowerGameEnum.FaMu), true);
                    }
                    else
                    {
                        UIRootMgr.Instance.OpenWindow<Window_TowerFaMu>(WinName.Window_TowerFaMu, CloseUIEvent.CloseAll).OpenWindow();
                    }
                }
                break;
            case TowerGameEnum.DaDiShu:
                {
                    TowerDaDiShu data = PlayerPrefsBridge.Instance.TowerAccessor.DaDiShu;
                    if (!data.IsInit)
                    {
                        RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerGame, (BinaryReader ios) =>
                        {
                            UIRootMgr.Instance.IsLoading = false;
                            data.ReadFrom(ios);

                            UIRootMgr.Instance.OpenWindow<Window_TowerDaDiShu>(WinName.Window_TowerDaDiShu, CloseUIEvent.CloseAll).OpenWindow();
                        });
                        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerGame(TowerGameEnum.DaDiShu), true);
                    }
                    else
                    {
                        UIRootMgr.Instance.OpenWindow<Window_TowerDaDiShu>(WinName.Window_TowerDaDiShu, CloseUIEvent.CloseAll).OpenWindow();
                    }
                }
                break;
            case TowerGameEnum.ZhaoGong:
                {
                    TowerZhaoGong data = PlayerPrefsBridge.Instance.TowerAccessor.ZhaoGong;
                    if (!data.IsInit)
                    {
                        RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerGame, (BinaryReader ios) =>
                        {
                            UIRootMgr.Instance.IsLoading = false;
                            data.ReadFrom(ios, true);

                            UIRootMgr.Instance.OpenWindow<Window_TowerZhaoGong>(WinName.Window_TowerZhaoGong, CloseUIEvent.CloseAll).OpenWindow();
                        });
                        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerGame(TowerGameEnum.ZhaoGong), true);
                    }
                    else
                    {
                        UIRootMgr.Instance.OpenWindow<Window_TowerZhaoGong>(WinName.Window_TowerZhaoGong, CloseUIEvent.CloseAll).OpenWindow();
                    }
                }
                break;
            default:
                break; 
        }
    }

    /// <summary>
    /// The reply is a count byte followed by that many reports, so a list holds at most 255. isSelf
    /// chooses which accessor list is replaced and is passed to the window so it shows the matching
    /// list. The window opens with CloseUIEvent.None, keeping this panel underneath.
    /// </summary>
    private void BtnEvt_BattleReport(int playerIdx, bool isSelf)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerBattleReport, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            List<TowerBattleReport> reports = new List<TowerBattleReport>();
            // The count is read once in the loop initializer, so each pass then reads exactly one
            // report.
            for (int i = 0, count = ios.ReadByte(); i < count; i++)
            {
                reports.Add(new TowerBattleReport());
                reports[i].ReadFrom(ios);
            }
            if (isSelf) PlayerPrefsBridge.Instance.TowerAccessor.MyTowerBattleReports = reports;
            else PlayerPrefsBridge.Instance.TowerAccessor.OtherTowerBattleReports = reports;

            UIRootMgr.Instance.OpenWindow<Window_TowerBattleReport>(WinName.Window_TowerBattleReport, CloseUIEvent.None).OpenWindow(isSelf);
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerBattleReport(playerIdx), true);
    }

    #endregion ui

    #region search

    private void BtnEvt_SearchRandom()
    {
        // An empty name is sent for a random search; SearchTower sends it through unchanged.
        SearchTower(string.Empty);
    }

    /// <summary>
    /// The reply is read into the accessor's single OtherTowerInfo object, and the panel switches
    /// to other-tower mode. If the search window is open, as it is on the exact-search path, it is
    /// closed.
    /// </summary>
    private void SearchTower(string playerName)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.TowerFindPlayer, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            TowerAccessor accessor = PlayerPrefsBridge.Instance.TowerAccessor;
            accessor.OtherTowerInfo.ReadFrom(ios, true);
            InitOtherTowerInfo(accessor.OtherTowerInfo);

            Window_TowerSearch window = UIRootMgr.Instance.GetOpenWindow<Window_TowerSearch>(WinName.Window_TowerSearch);
            if (window != null)
            {
                window.CloseWindow(CloseActionType.None);
            }
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TowerFindPlayer(playerName), true);
    }

    /// <summary>
    /// The callback only starts the search; the window stays open until the TowerFindPlayer reply
    /// closes it in SearchTower.
    /// </summary>
    private void BtnEvt_SearchExactly()
    {
        UIRootMgr.Instance.OpenWindow<Window_TowerSearch>(WinName.Window_TowerSearch, CloseUIEvent.None).OpenWindow(playerName =>
        {
            SearchTower(playerName);
        }); ;
    }

    #endregion search

    #region reward

    /// <summary>
    /// Shows the returned gold as a drop, then redraws the own tower. The redraw re-checks Session
    /// against RewardSession, which decides whether the button hides again and a countdown starts.
    /// </summary>
    private void BtnEvt_GetReward()
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.TowerTodayReward, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;

            S2C_TowerTodayReward msg = MessageBridge.Instance.GetPacket_S2C<S2C_TowerTodayReward>(SymmetricEnum.TowerTodayReward, ios);
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(GoodsDrop.CreateWealth(GamePlayer.WealthType.Gold, msg.Gold));
            InitMyTowerInfo();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TowerTodayReward(), true);
    }

    #endregion reward

    /// <summary>
    /// Reuses the own-tower widgets with different backgrounds. Income here is the raw cTower.Gold
    /// minus robbed gold, with no decoration bonus. The reward button becomes a back button bound
    /// to InitMyTowerInfo.
    /// </summary>
    private void InitOtherTowerInfo(TowerInfo otherTowerInfo)
    {
        mViewObj.BgInfo0.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_ditu_18");
        mViewObj.BgInfo1.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_ditu_18");

        TowerAccessor accessor = PlayerPrefsBridge.Instance.TowerAccessor;
        CTower cTower = CTower.Fetcher.GetCTowerNoCopy(otherTowerInfo.TowerLevel);
        InitTowerImg(cTower, false);

        mViewObj.Tower_Bg.texture = GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(cTower.Pic));

        mViewObj.TextTitle_XinXi.text = LangMgr.GetTextFormat("{0}的通天塔", otherTowerInfo.Name);
        mViewObj.TextProgress.text = LangMgr.GetTextFormat("建设进度：{0}/{1}", otherTowerInfo.TowerExp, cTower.Exp);
        mViewObj.TextIncome.text = LangMgr.GetTextFormat("预计收益：{0}", TUtility.GetLargerNumStr(cTower.Gold - otherTowerInfo.RobbedGold));
        mViewObj.TextLoseGold.text = LangMgr.GetTextFormat("被抢金币：{0}", TUtility.GetLargerNumStr(otherTowerInfo.RobbedGold));
        mViewObj.TextDefendNum.text = LangMgr.GetTextFormat("被抢次数：{0}/{1}", otherTowerInfo.RobbedNum, GameConstUtils.num_tower_robbed);

        mViewObj.TextTowerIndex.text = LangMgr.GetTextFormat("楼层高度：{0}", otherTowerInfo.TowerLevel);
        mViewObj.TextNum.text = LangMgr.GetTextFormat("楼层排名：{0}", otherTowerInfo.Rank + 1);

        mViewObj.BtnGetReward.TextBtn.text = LangMgr.GetText("返回");
        mViewObj.BtnGetReward.gameObject.SetActive(true);
        // Zeroing the countdown stops FreshTime from bringing the reward button back and rewriting
        // its text while this view is shown.
        mFreshTime = 0;
        mViewObj.TextRemainTime.text = string.Empty;

        int robMax = GameConstUtils.num_tower_rob;
        // Robbing needs the target under its robbed cap and the local player under the rob cap.
        // For example, if RobbedNum equals num_tower_robbed, the button shows the alternate label,
        // yet its click still goes to BtnEvt_EnterPvP. Mathf.Min keeps the shown count from
        // exceeding robMax.
        bool canRob = otherTowerInfo.RobbedNum < GameConstUtils.num_tower_robbed && accessor.RobNum < robMax;
        mViewObj.BtnDevelopTower.TextBtn.text = canRob ? LangMgr.GetTextFormat("掠夺({0}/{1})", Mathf.Min(accessor.RobNum, robMax), robMax) : LangMgr.GetText("切磋");
        // The closure keeps the passed TowerInfo object and reads PlayerIdx when clicked, not when
        // bound.
        UIExtend.SetOnAduioClick(mViewObj.BtnDevelopTower, () => { BtnEvt_EnterPvP(otherTowerInfo.PlayerIdx); });
        mViewObj.BtnDevelopTower.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("btn_anniu_7");

        UIExtend.SetOnAduioClick(mViewObj.BtnBattleReport, () => { BtnEvt_BattleReport(otherTowerInfo.PlayerIdx, false); });

        UIExtend.SetOnAduioClick(mViewObj.BtnGetReward, InitMyTowerInfo);
    }

    /// <summary>
    /// A season-point drop is shown only when the reply carries more than zero. The other tower is
    /// then redrawn from the accessor, and the rob achievement is checked, with a callback that
    /// stores the server's AchieveRobNum.
    /// </summary>
    private void BtnEvt_EnterPvP(int playerIdx)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.TowerRobPVP, (BinaryReader ios) =>
        {
            S2C_TowerRobPVP msg = MessageBridge.Instance.GetPacket_S2C<S2C_TowerRobPVP>(SymmetricEnum.TowerRobPVP, ios);
            if (msg.SeasonPoint > 0)
            {
                LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(GoodsDrop.CreateWealth(GamePlayer.WealthType.SeasonPoint, msg.SeasonPoint));
            }
            UIRootMgr.Instance.IsLoading = false;
            InitOtherTowerInfo(PlayerPrefsBridge.Instance.TowerAccessor.OtherTowerInfo);
            AchieveAccessor achieveAccessor = PlayerPrefsBridge.Instance.AchieveAccessor;
            achieveAccessor.CheckAchieveFinish(CAchievement.ConEnum.TowerRob, 0, () =>
            {
                achieveAccessor.TowerRobNum = msg.AchieveRobNum;
            });
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TowerRobPVP(playerIdx), true);
    }

    /// <summary>
    /// Refreshes the countdown on every 30th frame, about twice a second at 60 fps, rather than
    /// each frame.
    /// </summary>
    private void Update()
    {
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    /// <summary>
    /// Remaining milliseconds are converted with ToInt_1000 before formatting. When the target
    /// passes, mFreshTime becomes 0 so later calls stop, the text is cleared and the reward button
    /// reappears; for example, a target 10000 ms ahead counts down and then reveals the button.
    /// </summary>
    private void FreshTime()
    {
        if (mFreshTime > 0)
        {
            mOffsetTime = mFreshTime - AppTimer.CurTimeStampMsSecond;
            if (mOffsetTime > 0)
            {
                mViewObj.TextRemainTime.text = TUtility.TimeSecondsToDayStr_LCD(mOffsetTime.ToInt_1000());
            }
            else
            {
                mFreshTime = 0;
                mViewObj.TextRemainTime.text = string.Empty;
                mViewObj.BtnGetReward.gameObject.SetActive(true);
            }
        }
    }
}
