/*
 * Drives the lobby's activity windows end to end through GameHarness. Each test logs in to the
 * lobby, acts on objects by hierarchy path (click, drag, or a direct onClick.Invoke), pumps frames
 * with StepUntil until a window opens or player data changes, then asserts on Text contents and on
 * the PlayerPrefsBridge accessors. When a test needs different server data it overrides one
 * message's reply with Server.SetReply and passes null once the reply has been consumed, so the
 * override does not reach later steps or tests. Panels that no window opens are loaded from the
 * window bundle, placed under the honor window and driven with OpenPanel and ClosePanel. The
 * "Game" collection keeps these tests from running in parallel with the other tests that share the
 * harness.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J27 work, J28 expedition, J29 prestige, J30 honor, J34 mail: opened from the lobby, answered by the server stand-in.
[Collection("Game")]
public class ActivityTests
{
    /// <summary>
    /// GameHarness.Find returns null for a missing path, and GetComponent returns null when there
    /// is no Text. Either case ends in a NullReferenceException, so a wrong path fails the test
    /// with that exception instead of a readable assert message.
    /// </summary>
    static string TextOf(string path)
    {
        return GameHarness.Find(path).GetComponent<Text>().text;
    }

    // 按名字取直接子物体（路径用 / 分隔）
    static Transform Child(Transform t, string path)
    {
        // Each segment is matched against direct children only, and the first child with exactly
        // that name wins. If a middle segment matches nothing, t becomes null and the next
        // segment's t.childCount throws. A miss on the last segment returns null instead.
        foreach (string name in path.Split('/'))
        {
            Transform found = null;
            // The found == null condition stops the scan at the first match, so a later sibling
            // with the same name is never chosen.
            for (int i = 0; i < t.childCount && found == null; i++)
            {
                if (t.GetChild(i).name == name)
                    found = t.GetChild(i);
            }
            t = found;
        }
        return t;
    }

    // J34: the lobby pulls the mail list (SnapshotMail before the PullInfo reply), the window lists it,
    // receiving a mail shows the server's goods and removes the mail.
    [Fact]
    public void MailListsReadsAndReceives()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click Panel_LobbyUI/BtnMail");
        // StepUntil advances frames until the predicate holds. The harness screen dump is the
        // failure message, so a window that never opens shows what was on screen.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Mail>(WinName.Window_Mail) != null), GameHarness.Screen());
        // The mail list is pulled during login, so both mails are already there when the window
        // opens.
        Assert.Equal(2, PlayerPrefsBridge.Instance.MailData.MailList.Count);
        // 新邮件在前，选中第一封
        Assert.Equal("每日补给", TextOf("Window_Mail/Panel_Content/TextMailName"));
        Assert.Equal("后勤官", TextOf("Window_Mail/Panel_Content/TextSender"));
        // Count is 2 yet the lookup uses 2, so entries are fetched by key rather than by position.
        // The selected newest mail is expected to be flagged opened just by being shown.
        Assert.True(PlayerPrefsBridge.Instance.MailData.MailList[2].IsOpened);

        GameHarness.Do("click Window_Mail/Panel_Content/TBtnReceive");
        // Receiving is confirmed by the server. The count drops from 2 to 1 only after the reply
        // is handled, which is why this waits rather than asserting at once.
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.MailData.MailList.Count == 1), GameHarness.Screen());
        // Once the received mail is removed, the selection moves to the remaining older mail.
        Assert.Equal("欢迎来到王国", TextOf("Window_Mail/Panel_Content/TextMailName"));
        // The goods from the server's reply appear in the DropTips popup.
        Assert.True(GameHarness.Find("DropTips").activeInHierarchy);

        GameHarness.Do("click Window_Mail/BtnClose");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Mail>(WinName.Window_Mail) == null));
    }

    // J27: the airship lists work; a finished work (from the login snapshot) is ended, the server's
    // reply brings the gold and a newly unlocked group, which the group tab then shows.
    [Fact]
    public void WorkFinishesAndUnlocksAGroup()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click Panel_MainDownBtn/BtnActivity");
        // The activity window opens from the bottom bar of the main lobby.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity) != null), GameHarness.Screen());
        // 第二项是巡演（克隆的条目同名，按顺序取）
        GameHarness.Find("Window_DailyActivity/Content").transform.GetChild(1).GetComponentInChildren<Button>().onClick.Invoke();
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Work>(WinName.Window_Work) != null), GameHarness.Screen());
        Assert.Equal("酒馆帮工", TextOf("Window_Work/PanelWork/Content/Part_WorkItem(Clone)/TextName"));
        // The work from the login snapshot is already done, so its button offers finishing instead
        // of starting.
        Assert.Equal("完成", TextOf("Window_Work/PanelWork/Content/Part_WorkItem(Clone)/TBtnWorkFinish/TextBtn"));

        GameHarness.Do("click Window_Work/PanelWork/Content/Part_WorkItem(Clone)/TBtnWorkFinish");
        // The finish reply carries a newly unlocked work group, which opens the unlock popup. That
        // popup's appearance is the signal that the reply was applied.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_UnlcokWorkGroup>(WinName.Window_UnlcokWorkGroup) != null), GameHarness.Screen());
        // Ending the only running work leaves the work map empty.
        Assert.Empty(PlayerPrefsBridge.Instance.TrainAccessor.WorkMap);
        Assert.Contains("×2", TextOf("Window_UnlcokWorkGroup/TextGroup"));
        // The same slot is free again, so its button goes back to choosing trainees.
        Assert.Equal("选择学员", TextOf("Window_Work/PanelWork/Content/Part_WorkItem(Clone)/TBtnWorkFinish/TextBtn"));
        // the finish brings the total work time to 2 h, which unlocks 城门守卫: it can be started at once
        Assert.Equal("选择学员", TextOf("Window_Work/PanelWork/Content/Part_WorkItem(Clone)#2/TBtnWorkFinish/TextBtn"));
        // Dismisses the unlock popup so that the following clicks reach the work window.
        GameHarness.Do("click Window_UnlcokWorkGroup/BtnOk");

        // 选择学员：需求 2 人，一人未选时不能开始
        GameHarness.Do("click Window_Work/PanelWork/Content/Part_WorkItem(Clone)/TBtnWorkFinish");
        // With no trainee chosen, the counter starts at 0 of the 2 the work requires.
        Assert.Equal("已选学员:0/2", TextOf("Window_WorkSelectHero/TextNum"));
        GameHarness.Do("click Window_WorkSelectHero/TBtnStartWork");
        Assert.NotNull(GameHarness.Find("Window_MessageBox"));
        // The refusal is a message box that has to be closed before the selection window can be
        // closed.
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        GameHarness.Do("click Window_WorkSelectHero/BtnClose");

        // three knights (pushed with the heartbeat's answer) start 城门守卫; the server's reply has its group
        // 铁壁防线 (BinaryFlag 1 of Sort 2) unlocked besides 双剑合璧, so the group bonus shows
        GameHarness.Server.SetReply((short)SymmetricEnum.Ping, "#frame 1 11\n@ u8:Count\n3\n@ i32:Pos\ti32:HeroIdx\tu8:CurLevel\tu8:TrainNum\ti16:CurExp\tbutf:Name\ti16[]:Nature\ti32[]:CareerList\ti32[]:AtkSpellList\ti32[]:SpellBooks\ti32[]:TalentBooks\tu8:PromFakeMap\tu8:TalentMap\n"
            + "10\t1201000001\t6\t0\t0\t甲\t1\t1301000001\t\t\t\t0\t0\n11\t1201000001\t6\t0\t0\t乙\t1\t1301000001\t\t\t\t0\t0\n12\t1201000001\t6\t0\t0\t丙\t1\t1301000001\t\t\t\t0\t0\n#frame 0 0\n");
        // Position 12 is the last of the three pushed rows, so the whole push has been applied
        // once it is in the inventory.
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetHeroByPosInInventory(12) != null), GameHarness.Screen());
        // Clears the Ping override so that later heartbeats do not push the same heroes again.
        GameHarness.Server.SetReply((short)SymmetricEnum.Ping, null);
        // The WorkStart reply sets TotalWorkTime to 7200000 ms (2 h) and unlocks two entries, Sort
        // 1 and Sort 2, each with value 2, which is 1 << 1, i.e. BinaryFlag 1. WorkMap gets one
        // entry for work 1208000002 staffed by the heroes at positions 10, 11 and 12.
        GameHarness.Server.SetReply((short)SymmetricEnum.WorkStart, "#frame 1 47\n@ i64:TotalWorkTime\tu8:WorkUnlock\tu8:Sort\ti64:Unlock\tu8:Sort\ti64:Unlock\tu8:WorkMap\ti32:WorkIdx\ti64:StartTime\ti32[]:HeroList\n7200000\t2\t1\t2\t2\t2\t1\t1208000002\t{Now}\t10,11,12\n#frame 0 64\n");
        // The "#2" suffix picks the second cloned item of the same name, which is the newly
        // unlocked work.
        GameHarness.Do("click Window_Work/PanelWork/Content/Part_WorkItem(Clone)#2/TBtnWorkFinish");
        // Cloned selection items are addressed "#1" to "#3". Clicking each frame selects one of
        // the three pushed heroes, meeting the requirement.
        for (int i = 1; i <= 3; i++) GameHarness.Do("click Window_WorkSelectHero/RootItem/Part_WorkSelectHeroItem(Clone)#" + i + "/BtnFrame");
        GameHarness.Do("click Window_WorkSelectHero/TBtnStartWork");
        // The group addition text exists only once the started work has a group bonus, so its
        // appearance shows that the WorkStart reply was handled.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Work/PanelWork/Content/Part_WorkItem(Clone)#2/TextGroupAddition") != null), GameHarness.Screen());
        // The displayed bonus is 2 gold per minute.
        Assert.Equal("组合加成：2金币/分钟", TextOf("Window_Work/PanelWork/Content/Part_WorkItem(Clone)#2/TextGroupAddition"));
        // Clears the WorkStart override once it has been consumed.
        GameHarness.Server.SetReply((short)SymmetricEnum.WorkStart, null);

        GameHarness.Do("click Window_Work/TBtnWorkGroup");
        // The group tab lists the unlocked group as the first entry, numbered NO.1.
        Assert.Equal("NO.1 双剑合璧", TextOf("Window_Work/PanelWorkGroup/ScrollView/Content/Part_WorkGroupItem(Clone)/TextSort"));
        GameHarness.Do("click Window_Work/BtnClose");
        // Closing is processed over frames, so the test waits for the window to leave the open
        // set.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Work>(WinName.Window_Work) == null));
    }

    // J30: the honor room pulls the prestige data, lists the achievements; a reachable one is
    // rewarded by the server (points, drops, the step recorded); the event book, and the career book with a
    // career's info (J13).
    [Fact]
    public void HonorAchievementIsRewarded()
    {
        GameHarness.LoginToLobby();
        // This lobby button opens the honor room, and opening it pulls the prestige data before
        // the achievement window shows.
        GameHarness.Do("click LobbyScrollView/Content/BtnBookHero");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Achieve>(WinName.Window_Achieve) != null), GameHarness.Screen());
        // IsInit confirms that the server's prestige data arrived during the pull.
        Assert.True(PlayerPrefsBridge.Instance.PrestigeAccessor.IsInit);
        Assert.Equal("初级农夫", TextOf("Window_Achieve/Scroller/Content/Part_ItemAchieve(Clone)/TextName"));
        // The first achievement is reachable, so its button offers to claim it.
        Assert.Equal("领取", TextOf("Window_Achieve/Scroller/Content/Part_ItemAchieve(Clone)/BtnReward/TextBtn"));

        GameHarness.Do("click Window_Achieve/Scroller/Content/Part_ItemAchieve(Clone)/BtnReward");
        // The points text changes only after the server's reward reply, which shows 10 points.
        Assert.True(GameHarness.StepUntil(() => TextOf("Window_Achieve/TextPoint") == "10"), GameHarness.Screen());
        // The achievement's recorded step is read back from AchieveMap by its id. It is expected
        // to be 0 after the reward.
        Assert.Equal(0, PlayerPrefsBridge.Instance.AchieveAccessor.AchieveMap[2003000001].Step);
        // The reward's drops are shown in the DropTips popup.
        Assert.True(GameHarness.Find("DropTips").activeInHierarchy);

        GameHarness.Do("click Window_Achieve/BtnReward");
        // No StepUntil is used here, because the reward window opens within the click itself.
        Assert.NotNull(UIRootMgr.Instance.GetOpenWindow<Window_AchieveReward>(WinName.Window_AchieveReward));
        GameHarness.Do("click Window_AchieveReward/BtnClose");

        // 事件图鉴：服务器推来解锁的事件
        GameHarness.Do("click WindowBig_Honor/BtnEventBook");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_EventBook>(WinName.Window_EventBook) != null), GameHarness.Screen());
        // The server pushes the unlocked events. One of the three events is unlocked.
        Assert.Equal("解锁进度：1/3", TextOf("Window_EventBook/TextUnlockNum"));

        // 职业图鉴：五个种族的卡片，第一个种族的职业列表(服务器替身的 sym_7 解锁了人类骑士)，点开它的详情
        GameHarness.Do("click WindowBig_Honor/BtnCareerBook");
        // The career list fills only after the career book has loaded. FrameLoop.LastException is
        // added to the failure message so that an exception thrown during a frame is visible.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_CareerBook/Scroller/Content/Part_ItemCareer(Clone)/BtnFrame") != null), GameHarness.Screen() + FrameLoop.LastException);
        Assert.Equal("龙人", TextOf("Window_CareerBook/EnhanceScrollView/Card4/TextSpecies"));
        // The first species shown has one of its four careers unlocked.
        Assert.Equal("1/4", TextOf("Window_CareerBook/TextUnlockNum"));
        GameHarness.Do("click Window_CareerBook/Scroller/Content/Part_ItemCareer(Clone)/BtnFrame");
        Assert.Equal("职业：骑士", TextOf("Window_CareerInfo/Bg/TextCareerName"));
        // Clicking the mask closes the career info popup.
        GameHarness.Do("click Window_CareerInfo/BtnMask");
        // a click on 龙人's card lists its careers, none unlocked
        GameHarness.Do("click Window_CareerBook/EnhanceScrollView/Card4");
        Assert.Equal("龙人族解锁率", TextOf("Window_CareerBook/TextUnlockTitle"));
        // After the card click, the title and the count switch to that species, which has none of
        // its three careers unlocked.
        Assert.Equal("0/3", TextOf("Window_CareerBook/TextUnlockNum"));
        GameHarness.Do("click WindowBig_Honor/BtnBack");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<WindowBig_Honor>(WinName.WindowBig_Honor) == null));
    }

    // J28: the airship pulls the expedition (SnapshotExpedition); with no saved lineup the format
    // window shows the server's bonus careers; starting with nobody seated is refused.
    [Fact]
    public void ExpeditionFormatShowsTheServersConditions()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click Panel_MainDownBtn/BtnActivity");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity) != null), GameHarness.Screen());
        // The first entry of the activity list is the expedition. Cloned entries share one name,
        // so the entry is taken by position.
        GameHarness.Find("Window_DailyActivity/Content").transform.GetChild(0).GetComponentInChildren<Button>().onClick.Invoke();
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_ExpeditionFormat>(WinName.Window_ExpeditionFormat) != null), GameHarness.Screen());
        // Opening the entry pulls the expedition before the format window shows, so the accessor
        // is already initialised here.
        Assert.True(PlayerPrefsBridge.Instance.ExpeditionAccessor.IsInit);
        Assert.Contains("上阵 骑士×3", TextOf("Window_ExpeditionFormat/TextCondition"));
        // With no saved lineup, the reward multiplier shows 100%.
        Assert.Equal("奖励倍率：100%", TextOf("Window_ExpeditionFormat/TextAddition"));

        GameHarness.Do("click Window_ExpeditionFormat/BtnStartExpedition");
        // Starting with nobody seated brings up the refusal message box.
        Assert.NotNull(GameHarness.Find("Window_MessageBox"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        // a hero (pushed with the heartbeat's answer) seated and unloaded again leaves nobody seated: still refused
        GameHarness.Server.SetReply((short)SymmetricEnum.Ping, "#frame 1 11\n@ u8:Count\n1\n@ i32:Pos\ti32:HeroIdx\tu8:CurLevel\tu8:TrainNum\ti16:CurExp\tbutf:Name\ti16[]:Nature\ti32[]:CareerList\ti32[]:AtkSpellList\ti32[]:SpellBooks\ti32[]:TalentBooks\tu8:PromFakeMap\tu8:TalentMap\n"
            + "20\t1201000001\t6\t0\t0\t丁\t1\t1301000001\t\t\t\t0\t0\n#frame 0 0\n");
        // Waits until the pushed hero at position 20 is in the inventory.
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetHeroByPosInInventory(20) != null), GameHarness.Screen());
        // Clears the Ping override so that later heartbeats do not push the hero again.
        GameHarness.Server.SetReply((short)SymmetricEnum.Ping, null);
        GameHarness.Do("click Window_ExpeditionFormat/BtnBack");
        // Leaving and reopening the format window makes its inventory include the hero that was
        // just pushed.
        GameHarness.Find("Window_DailyActivity/Content").transform.GetChild(0).GetComponentInChildren<Button>().onClick.Invoke();
        // The inventory panel is built after the window opens, so the test waits for the hero's
        // item to appear.
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_ExpeditionFormat/PanelInventory/Panel_HeroInventory(Clone)/RootItem/Part_HeroInvenItem(Clone)/BtnFrame") != null), GameHarness.Screen());
        // Slot is the first seat of the lineup. A seated hero shows up as a Frame child under it.
        const string Slot = "Window_ExpeditionFormat/RootItem/Part_HeroGroupItem(Clone)/BtnFrame";
        // Dragging the hero's inventory frame onto the slot seats the hero.
        GameHarness.Do("drag Window_ExpeditionFormat/PanelInventory/Panel_HeroInventory(Clone)/RootItem/Part_HeroInvenItem(Clone)/BtnFrame " + Slot);
        Assert.NotNull(GameHarness.Find(Slot + "/Frame"));
        GameHarness.Do("click " + Slot);
        // Clicking a seated slot unloads its hero, so the Frame child is gone and the lineup is
        // empty again.
        Assert.Null(GameHarness.Find(Slot + "/Frame"));
        GameHarness.Do("click Window_ExpeditionFormat/BtnStartExpedition");
        Assert.NotNull(GameHarness.Find("Window_MessageBox"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        GameHarness.Do("click Window_ExpeditionFormat/BtnBack");
        // Going back returns to the activity window, whose reopening is processed over frames.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity) != null));
        GameHarness.Do("click Window_DailyActivity/BtnBack");
        // Closing the activity window takes effect within the click, so no wait is needed.
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity));
    }

    // J30 (medals): only unlocked medals can be worn; the server's answer changes the worn medal.
    [Fact]
    public void MedalIsChanged()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click Panel_LobbyUI/BtnChangeMedal");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_ChangeMedal>(WinName.Window_ChangeMedal) != null), GameHarness.Screen());
        Assert.Equal("每位团长都有的勋章", TextOf("Window_ChangeMedal/TextDesc"));
        // The medal shown is not worn yet, so the change button is enabled.
        Assert.True(GameHarness.Find("Window_ChangeMedal/BtnChange").GetComponent<TextButton>().Enabled);

        GameHarness.Do("click Window_ChangeMedal/BtnChange");
        // The worn medal changes only when the server's answer is applied to
        // PlayerData.CurMedalIdx.
        Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx == 2001000001), GameHarness.Screen());
        // Once the shown medal is the worn one, the change button is disabled.
        Assert.True(GameHarness.StepUntil(() => !GameHarness.Find("Window_ChangeMedal/BtnChange").GetComponent<TextButton>().Enabled));
        GameHarness.Do("click Window_ChangeMedal/BtnClose");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_ChangeMedal>(WinName.Window_ChangeMedal));
        // Puts the lobby back on its main view after the window closes.
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
    }

    // J30 (season pass): no lobby button and no packet reaches it (its only opener is Window_SeasonLevelRank,
    // which nothing opens), so it is opened through UIRootMgr as the rank window does, over the player's data.
    [Fact]
    public void SeasonPassShowsLevelsAndRewards()
    {
        GameHarness.LoginToLobby();
        // Sets the season pass fields directly on the accessor, because no packet fills them in
        // this test.
        SeasonPassAccessor accessor = PlayerPrefsBridge.Instance.SeasonPassAccessor;
        accessor.SeasonPassId = 2006000001;
        // 150 points puts the player at level 2, as the level text below shows.
        accessor.SeasonPassPoint = 150;
        // A NormalRewardIndex of 1 marks the level 1 normal reward as claimed. Level 2 is reached
        // but not claimed, and level 3 lies above the player's level.
        accessor.NormalRewardIndex = 1;
        accessor.VIPRewardIndex = 0;
        accessor.SeasonSession = 1;
        // A VIPSession of 0 means the premium pass is not open, so every premium reward shows as
        // not reached.
        accessor.VIPSession = 0;
        // The season ends one day (86400000 ms) after the current server time, so the pass is
        // still running.
        accessor.SeasonPassEndTime = AppTimer.CurTimeStampMsSecond + 86400000L;
        // The window is opened the same way the rank window would open it, with CloseAll passed as
        // the close rule.
        UIRootMgr.Instance.OpenWindow<Window_SeasonPass>(WinName.Window_SeasonPass, CloseUIEvent.CloseAll).OpenWindow();
        Assert.Equal("等级：2", TextOf("Window_SeasonPass/TextLevel"));
        Assert.Equal("积分：150", TextOf("Window_SeasonPass/TextPoint"));
        Assert.Equal("至尊通行证未开通", TextOf("Window_SeasonPass/TextVIP"));
        Transform root = GameHarness.Find("Window_SeasonPass/ScrollView/RootItem").transform;
        // The scroll view holds one row per season pass level, 3 rows in all.
        Assert.Equal(3, root.childCount);
        // 第 1 级普通奖励已领取，第 2 级可领取，第 3 级未达成；未开通至尊时至尊奖励未达成
        string[] normal = { "已领取", "可领取", "未达成" };
        for (int i = 0; i < 3; i++)
        {
            Transform row = root.GetChild(i);
            // Rows are read by position and checked with Child, because each row holds children
            // named TextLevel, TextNormalState and so on.
            Assert.Equal((i + 1) + "级", Child(row, "TextLevel").GetComponent<Text>().text);
            Assert.Equal(normal[i], Child(row, "TextNormalState").GetComponent<Text>().text);
            Assert.Equal("未达成", Child(row, "TextVIPState").GetComponent<Text>().text);
            // Each row must have at least one normal reward item built under RootNormal.
            Assert.True(Child(row, "RootNormal").childCount > 0);
        }
        GameHarness.Do("click Window_SeasonPass/BtnClose");
        Assert.Null(UIRootMgr.Instance.GetOpenWindow<Window_SeasonPass>(WinName.Window_SeasonPass));
        LobbySceneMainUIMgr.Instance.TurnToMainLobby();
    }

    // J29: no window of this fragment hosts Panel_Prestige, so the test hosts it as a window would
    // (its view from the window bundle, the component added, OpenPanel) after the honor room pulled
    // the server's prestige data.
    [Fact]
    public void PrestigePanelShowsTheServersPrestige()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click LobbyScrollView/Content/BtnBookHero");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Achieve>(WinName.Window_Achieve) != null), GameHarness.Screen());
        // Opening the honor room is what pulls the prestige data the panel reads.
        Assert.True(PlayerPrefsBridge.Instance.PrestigeAccessor.IsInit);

        // Loads the panel prefab synchronously from the window bundle, so it is available in the
        // same frame.
        TLoader loader = AssetsLoader.Instance.LoadAssetSync(AssetsLoader.GetBundleName(BundleType.WindowBundle), "Panel_Prestige", typeof(GameObject));
        // The panel is parented under the honor window, so its paths resolve below
        // WindowBig_Honor/.
        GameObject obj = Object.Instantiate(loader.ResultObjTo<GameObject>(), GameHarness.Find("WindowBig_Honor").transform);
        // Instantiate appends "(Clone)" to the name. Renaming the object makes the path
        // WindowBig_Honor/Panel_Prestige match.
        obj.name = "Panel_Prestige";
        Panel_Prestige panel = UIExtend.CheckAddComponent<Panel_Prestige>(obj);
        // OpenPanel builds one content entry for each prestige kind in the pulled data.
        panel.OpenPanel();
        Transform content = GameHarness.Find("WindowBig_Honor/Panel_Prestige/ScrollView/Content").transform;
        // Two kinds are listed, the kingdom first and the guild second.
        Assert.Equal(2, content.childCount);
        // 王国 2 级 120 经验（升级需 300-100），商会 1 级 30 经验
        Transform kingdom = content.GetChild(0);
        Assert.Equal("王国", Child(kingdom, "TextName").GetComponent<Text>().text);
        Transform item = Child(kingdom, "ItemRoot").GetChild(0);
        Assert.Equal("小有名气", Child(item, "TextLevel").GetComponent<Text>().text);
        // The value shows experience against the span of the current level. For the kingdom that
        // is 120 of 300 − 100 = 200.
        Assert.Equal("120/200", Child(item, "KitchenExpScroll/TextValue").GetComponent<Text>().text);
        Transform guild = Child(content.GetChild(1), "ItemRoot").GetChild(0);
        Assert.Equal("陌生人", Child(guild, "TextLevel").GetComponent<Text>().text);
        Assert.Equal("30/100", Child(guild, "KitchenExpScroll/TextValue").GetComponent<Text>().text);
        panel.ClosePanel();
        // The panel is closed and its object destroyed, so the honor window is left as the window
        // built it.
        Object.Destroy(obj);

        GameHarness.Do("click WindowBig_Honor/BtnBack");
        // Going back closes the honor room, which the test waits for over frames.
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<WindowBig_Honor>(WinName.WindowBig_Honor) == null));
    }

    /// <summary>
    /// Hosts the prestige quest panel the same way as the prestige panel, after the honor room
    /// pulls the server's quest data. It checks the list order and the finish counter, then accepts
    /// the first quest and expects the server's answer to make it the current quest.
    /// </summary>
    [Fact]
    public void PrestigeQuestPanelShowsTheServersQuestsAndAccepts()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click LobbyScrollView/Content/BtnBookHero");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<Window_Achieve>(WinName.Window_Achieve) != null), GameHarness.Screen());
        // The quest data is pulled together with the honor room, and this flag confirms that it
        // arrived.
        Assert.True(PlayerPrefsBridge.Instance.DevelopAccessor.IsPrestigeQuestInit);

        TLoader loader = AssetsLoader.Instance.LoadAssetSync(AssetsLoader.GetBundleName(BundleType.WindowBundle), "Panel_PrestigeQuest", typeof(GameObject));
        GameObject obj = Object.Instantiate(loader.ResultObjTo<GameObject>(), GameHarness.Find("WindowBig_Honor").transform);
        // Renamed so that the path under WindowBig_Honor has no "(Clone)" suffix.
        obj.name = "Panel_PrestigeQuest";
        Panel_PrestigeQuest panel = UIExtend.CheckAddComponent<Panel_PrestigeQuest>(obj);
        panel.OpenPanel();
        // 未接的 1807000001、1807000003 在前，已完成的 1807000002 在后
        string content = "WindowBig_Honor/Panel_PrestigeQuest/ScrollView/Content/";
        // One of three quest completions has been used.
        Assert.Equal("任务完成次数:1/3", TextOf("WindowBig_Honor/Panel_PrestigeQuest/TextFinish"));
        Assert.Equal("清剿山贼", TextOf(content + "Part_PrestigeQuestItem(Clone)/TextName"));
        Assert.Equal("任务地点：王都近郊", TextOf(content + "Part_PrestigeQuestItem(Clone)/TextTaskMap"));
        // The first listed quest has not been taken, so its button offers to accept it.
        Assert.Equal("接取", TextOf(content + "Part_PrestigeQuestItem(Clone)/TBtnWorkFinish/TextBtn"));
        Assert.Equal("森林巡逻", TextOf(content + "Part_PrestigeQuestItem(Clone)#2/TextName"));
        // The completed quest comes third, after the two quests not yet taken.
        Assert.Equal("已完成", TextOf(content + "Part_PrestigeQuestItem(Clone)#3/TextStatus"));

        GameHarness.Do("click " + content + "Part_PrestigeQuestItem(Clone)/TBtnWorkFinish");
        // Accepting is confirmed by the server. The button turns into the abandon action only once
        // the reply is handled.
        Assert.True(GameHarness.StepUntil(() => TextOf(content + "Part_PrestigeQuestItem(Clone)/TBtnWorkFinish/TextBtn") == "放弃"), GameHarness.Screen());
        // The accepted quest's id becomes the current quest in DevelopAccessor.
        Assert.Equal(1807000001, PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.CurQuest);
        panel.ClosePanel();
        // The panel is closed and destroyed before leaving, so the honor window closes cleanly.
        Object.Destroy(obj);

        GameHarness.Do("click WindowBig_Honor/BtnBack");
        Assert.True(GameHarness.StepUntil(() => UIRootMgr.Instance.GetOpenWindow<WindowBig_Honor>(WinName.WindowBig_Honor) == null));
    }
}
