/*
 * Plays back one recorded battle held by BattleMgr as its current record, as a live showing or as
 * a replay. OpenWindow sets the static Instance and builds the ViewObj bindings, then Init calls
 * InitBattle, which places one role part per joining hero of each team and registers it in
 * RoleDict. After a short delay, Init hands RoleDict to a new BattleAction. During play, outside
 * callers push log text, round, weather, skip countdown and end waiting into this window. Closing
 * sends the result to BattleMgr.BattleEnd, and BattleMgr.PLAY_TIME_SCALE is the speed that UpSpeed
 * and the skip countdown share.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class Window_Battle : WindowBase
{
    /// <summary>
    /// Assigned in OpenWindow. Init calls AppendDecs through it, so Init needs OpenWindow to have
    /// run first.
    /// </summary>
    public static Window_Battle Instance;
    public SpellRunner MySpellRunner;
    /// <summary>
    /// 正在演示战斗
    /// </summary>
    public bool IsPlaying;
    /// <summary>
    /// 是否正在显示战斗
    /// </summary>
    public static bool IsBattleShowing
    {
        get
        {
            // Before any window has been opened there is no instance, so this reports false. After
            // that it mirrors IsPlaying, which Init sets and CloseWindow clears.
            if (Instance == null)
            {
                return false;
            }

            return Instance.IsPlaying;
        }
    }


    /// <summary>
    /// Null from Init until StartActionCor's delay ends, so StartBattleLog skips Doing during that
    /// gap. BtnEvt_Skip and EndWaitCor use it without a null check.
    /// </summary>
    public BattleAction mAction;
    /// <summary>
    /// Keyed by each hero's UniquePos. InitBattle clears it, and both GetBattleRolePart and
    /// InitRole write the same key.
    /// </summary>
    public Dictionary<int, Part_BattleRole> RoleDict = new Dictionary<int, Part_BattleRole>();

    /// <summary>
    /// Per-side pools of role parts. They only grow, in CreateNewBattleRolePart, and are
    /// deactivated at each InitBattle so GetBattleRolePart can reuse them.
    /// </summary>
    private List<Part_BattleRole> mAtkerRoleList = new List<Part_BattleRole>();
    private List<Part_BattleRole> mDefierRoleList = new List<Part_BattleRole>();
    private float MatchScrollWidth = 230;
    /// <summary>
    /// One marker image per hero in the team's HeroMap, recoloured by FreshMatchRemain.
    /// </summary>
    private List<Image> mMyRemainRoleList = new List<Image>();
    private List<Image> mEnemyRemainRoleList = new List<Image>();


    /// <summary>
    /// Set from BattleMgr's winner flag in ShowBattleEnd and CloseWin, then passed to
    /// BattleMgr.BattleEnd.
    /// </summary>
    private BattleResultType mResultType;
    //是否是回放
    private bool mIsReplay;

    public ViewObj mViewObj;

    public SpritePrefab HeadIconAtlas
    {
        get
        {
            return UIRootMgr.Instance.HeadIconAtlas;
        }
    }

    /// <summary>
    /// The ViewObj is built only on the first open and kept afterwards. mIsReplay must be stored
    /// before Init, because InitBattle uses it to decide whether the speed button shows.
    /// </summary>
    public void OpenWindow(bool isReplay)
    {
        Instance = this;

        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        mIsReplay = isReplay;   
        OpenWin();
        Init();
    }

    /// <summary>
    /// The log is reset with a clearing append. StopAllCoroutines ends coroutines still running on
    /// this component from an earlier battle, such as the skip countdown or the end wait, before
    /// the new start is scheduled.
    /// </summary>
    public void Init()
    {
        IsPlaying = true;
        Instance.AppendDecs(LangMgr.GetText("战斗开始"), true);
        BattleMgr.PLAY_TIME_RATIO = 1f;
        mViewObj.TextRoundTitle.text = LangMgr.GetText("回合数");
        mAction = null;
        InitBattle();
        base.StopAllCoroutines();
        StartCoroutine(StartActionCor());

    }

    private BattleRecordStr CurRecord
    {
        get
        {
            return BattleMgr.Instance.CurRecord;
        }
    }

    /// <summary>
    /// The BattleAction is created only after this 1.2 second wait.
    /// </summary>
    public IEnumerator StartActionCor()
    {
        yield return new WaitForSeconds(1.2f);
        StartAction();
    }

    /// <summary>
    /// Each battle gets a fresh BattleAction started on the RoleDict that InitBattle has already
    /// filled. GC.Collect then forces a full collection once setup is done.
    /// </summary>
    private void StartAction()
    {
        TDebug.Log("战斗StartAction");
        mAction = new BattleAction();
        mAction.Start(RoleDict);
        GC.Collect();
    }

    /// <summary>
    /// Every pooled part is first deactivated, which marks it free for reuse. Each team is then
    /// walked in CurJoinTeamPos order, so the loop index becomes the hero's joinIndex and sets its
    /// placement.
    /// </summary>
    private void InitBattle()
    {
        if (MySpellRunner == null)
        {
            MySpellRunner = gameObject.CheckAddComponent<SpellRunner>();
        }
        RoleDict.Clear();

        for (int i = 0; i < mAtkerRoleList.Count; i++)
        {
            mAtkerRoleList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mDefierRoleList.Count; i++)
        {
            mDefierRoleList[i].gameObject.SetActive(false);
        }
        mViewObj.Bg.texture = GetAsset<Texture2D>(SharedAsset.Instance.LoadSpritePart<Texture>(CurRecord.MyBattleSetting.Pic)); ;
        AudioMgr.Instance.PlayBattleMusic(CurRecord.MyBattleSetting.Music);

        // Dictionary.Add throws if two joining heroes of one team share a PosInTeam.
        Dictionary<int, Part_BattleRole> challengerDic = new Dictionary<int, Part_BattleRole>();
        for (int i = 0; i < CurRecord.ChallengerTeam.CurJoinTeamPos.Count; i++)
        {
            var recordHero = CurRecord.ChallengerTeam.HeroMap[CurRecord.ChallengerTeam.CurJoinTeamPos[i]];
            Part_BattleRole role = GetBattleRolePart(CurRecord.ChallengerTeam.TeamId, recordHero,i);
            InitRole(role, recordHero, i, true);
            challengerDic.Add(recordHero.PosInTeam, role);
        }
        Dictionary<int, Part_BattleRole> defierDic = new Dictionary<int, Part_BattleRole>();

        for (int i = 0; i < CurRecord.DefierTeam.CurJoinTeamPos.Count; i++)
        {
            var recordHero = CurRecord.DefierTeam.HeroMap[CurRecord.DefierTeam.CurJoinTeamPos[i]];
            Part_BattleRole role = GetBattleRolePart(CurRecord.DefierTeam.TeamId, recordHero, i);
            InitRole(role, recordHero, i, true);
            defierDic.Add(recordHero.PosInTeam, role);
        }

        mViewObj.MyPlayerNameRoot.TextPlayerName.text = CurRecord.ChallengerTeam.TeamName;
        // A named defier team is shown in red when the setting's Quality is above 0. An empty team
        // name falls back to the localized name of the battle setting.
        if (CurRecord.DefierTeam.TeamName.Length > 0)
        {
            if (CurRecord.MyBattleSetting.Quality > 0)
            {
                mViewObj.EnemyPlayerNameRoot.TextPlayerName.text = string.Format("<color=#ff0000>{0}</color>", CurRecord.DefierTeam.TeamName);
            }
            else
            {
                mViewObj.EnemyPlayerNameRoot.TextPlayerName.text = CurRecord.DefierTeam.TeamName;
            }

        }
        else
        {
            mViewObj.EnemyPlayerNameRoot.TextPlayerName.text = LangMgr.GetText(CurRecord.MyBattleSetting.Name);
        }

        mViewObj.EndRoot.gameObject.SetActive(false);
        mViewObj.RootEndText.gameObject.SetActive(false);
        mViewObj.RootEndReward.gameobject.SetActive(false);
        // Ending goes through CloseWin, which reports the result to BattleMgr.
        mViewObj.EndTBtn.SetOnAduioClick(() =>
      {
          CloseWin();
      });
        // The skip button stays hidden until SkipTimeDown shows it with a countdown.
        mViewObj.TBtnSkip.gameObject.SetActive(false);

        mViewObj.SaveTBtn.SetOnAduioClick(this.SaveBattleReport);
        // The save button is greyed and disabled when this BattleIdx is already saved.
        // SaveBattleReport repeats the same refresh after saving.
        var isCurSaved = BattleSave.IsBattleSaved(CurRecord.BattleIdx);
        mViewObj.SaveTBtn.TextBtn.text = isCurSaved ? LangMgr.GetText("已保存") : LangMgr.GetText("保存战报");
        mViewObj.SaveTBtn.interactable = !isCurSaved;
        mViewObj.SaveTBtn.targetGraphic.color = isCurSaved ? Color.grey : Color.white;

        // At start the speed button shows only for replays. ShowUpSpeed can show it later.
        mViewObj.TBtnUpSpeed.gameObject.SetActive(mIsReplay);
        mViewObj.TBtnUpSpeed.TextBtn.text = LangMgr.GetText("加速");
        mViewObj.TBtnUpSpeed.SetOnAduioClick(this.BtnEvt_UpSpeed);
        mViewObj.TBtnSkip.SetOnAduioClick(this.BtnEvt_Skip);
        FreshMatchRemain();
        // Weather starts cleared, with a transparent tint and no icon or effect, until
        // FreshWeather runs.
        mViewObj.WeatherBg.color = new Color(0, 0, 0, 0);
        mViewObj.ImageWeather.gameObject.SetActive(false);
        for (int i = 0; i < mViewObj.WeatherEffectList.Count; i++)
        {
            mViewObj.WeatherEffectList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns early when there is no record. AddMonoInstantiate receives each marker list and the
    /// team's HeroMap.Count, and its result replaces the list. The first DeadHeroNum markers get
    /// colour entry 1 and the rest get entry 0. For example, with 5 heroes and 2 dead, markers 0
    /// and 1 use entry 1 and markers 2 to 4 use entry 0.
    /// </summary>
    public void FreshMatchRemain()
    {
        if (CurRecord == null)
        {
            return;
        }
  
        int challengerDeadHeroNum = CurRecord.ChallengerTeam.DeadHeroNum;

        int defierDeadHeroNum = CurRecord.DefierTeam.DeadHeroNum;
        mMyRemainRoleList = TAppUtility.Instance.AddMonoInstantiate(mMyRemainRoleList, mViewObj.Part_MatchRemainRole, mViewObj.MyRemainRoot, CurRecord.ChallengerTeam.HeroMap.Count);

        for (int i = 0; i < mMyRemainRoleList.Count; i++)
        {
            mMyRemainRoleList[i].color = i >= challengerDeadHeroNum ? GameConstUtils.color_battle_remain_role[0] : GameConstUtils.color_battle_remain_role[1];
        }


        mEnemyRemainRoleList = TAppUtility.Instance.AddMonoInstantiate(mEnemyRemainRoleList, mViewObj.Part_MatchRemainRole, mViewObj.EnemyRemainRoot, CurRecord.DefierTeam.HeroMap.Count);


        for (int i = 0; i < mEnemyRemainRoleList.Count; i++)
        {
            mEnemyRemainRoleList[i].color = i >= defierDeadHeroNum ? GameConstUtils.color_battle_remain_role[0] : GameConstUtils.color_battle_remain_role[1];
        }


        mViewObj.MatchRemainRoot.gameObject.SetActive(true);
    }

    /// <summary>
    /// Saving needs the raw report bytes in BattleMgr.BattleReportDic. Without them only an error
    /// box appears, but the button state is still refreshed.
    /// </summary>
    public void SaveBattleReport()
    {
        // The limit test compares against max minus one. With max_battle_save_count 10, the save
        // is refused once 9 are stored, so this path stores at most 9.
        if (BattleSave.GetSaveCount() >= GameConstUtils.max_battle_save_count - 1)
        {
            UIRootMgr.Instance.MessageBox.ShowStatus(CLobbyDialogue.GetDescStr("desc_battle_save_max", GameConstUtils.max_battle_save_count.ToString()));
            return;
        }
        var battleIdx = CurRecord.BattleIdx;
        TDebug.LogFormat("battleIdx:{0}", battleIdx);
        if (BattleMgr.BattleReportDic.ContainsKey(battleIdx))
        {
            TDebug.LogFormat("本地有战报，保存battleIdx:{0}", battleIdx);
            // The save time is the millisecond timestamp divided by 1000, giving whole seconds as
            // an int.
            BattleSaveItem bs = new BattleSaveItem(battleIdx, CurRecord.ChallengerTeam.TeamName, CurRecord.DefierTeam.TeamName, CurRecord.Winner, CurRecord.SceneType, CurRecord.MyBattleType, (int)(AppTimer.CurTimeStampMsSecond / 1000));
            BattleSave.SaveBattleSave(bs, BattleMgr.BattleReportDic[battleIdx].ByteList.ToArray());
            UIRootMgr.Instance.Window_UpTips.InitTips(CLobbyDialogue.GetDescStr("desc_save_battle_success"), Color.green);
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("获取战报失败"));
        }
        var isCurSaved = BattleSave.IsBattleSaved(battleIdx);
        mViewObj.SaveTBtn.TextBtn.text = isCurSaved ? LangMgr.GetText("已保存") : LangMgr.GetText("保存战报");
        mViewObj.SaveTBtn.interactable = !isCurSaved;
        mViewObj.SaveTBtn.targetGraphic.color = isCurSaved ? Color.grey : Color.white;
    }

    /// <summary>
    /// 初始化角色
    /// </summary>
    /// <param name="teamId"></param>
    /// <param name="recordHero"></param>
    /// <param name="joinIndex">队伍参战序列</param>
    public void InitRole(Part_BattleRole rolePart, BattleRecordHero recordHero, int joinIndex, bool isNewBattle)
    {
        TDebug.LogFormat("初始化角色:teamId:{0}| uniquePos:{1}| joinIndex:{2}", recordHero.Team, recordHero.UniquePos, joinIndex);
        // The display data copies the record's name, takes MaxHp as the battle maximum and Hp as
        // the current value.
        HeroDataMgr heroData = new HeroDataMgr(recordHero.HeroIdx,0);
        heroData.HeroName = recordHero.Name;
        heroData.BattleHp = recordHero.MaxHp;
        heroData.CurHp = recordHero.Hp;
        // The first joining hero sits at y 220 and later ones at -220. Reused parts are
        // repositioned here because they may have been moved in an earlier battle.
        rolePart.transform.localPosition = new Vector3(0, joinIndex == 0 ? 220 : -220, 0);
        rolePart.Init(this, heroData, recordHero, joinIndex, isNewBattle);
        // This registration is what GetRoleByUniquePos and GetTargetRole look up, and BattleAction
        // receives it through RoleDict.
        RoleDict[recordHero.UniquePos] = rolePart;
    }

    /// <summary>
    /// 获取战斗角色使用的实例
    /// 会先去池子里面拿
    /// 头像复用
    /// </summary>
    /// <param name="teamId"></param>
    /// <param name="uniquePos"></param>
    public Part_BattleRole GetBattleRolePart(int teamId, BattleRecordHero recordHero, int joinIndex)
    {
        // teamId is used only in this log line. The pool side is chosen by
        // recordHero.IsChallenger().
        TDebug.LogFormat("获取角色:teamId:{0}| uniquePos:{1}| joinIndex:{2}", teamId, recordHero.UniquePos, joinIndex);
        //如果池子没有这个英雄，才新计算数量 
        Part_BattleRole rolePart = null;
        int uniquePos = recordHero.UniquePos;
        var l = recordHero.IsChallenger() ? mAtkerRoleList : mDefierRoleList;
        // The first part on that side that is inactive or marked dead is taken. A new part is
        // created only when none qualifies.
        for (int i = 0; i < l.Count; i++)
        {
            var part = l[i];
            if (!part.gameObject.activeSelf || part.IsDead)
            {
                rolePart = part;
                break;
            }
        }

        if (rolePart != null)
        {
            RoleDict[recordHero.UniquePos] = rolePart;
        }
        else
        {

            rolePart = CreateNewBattleRolePart(recordHero, joinIndex);
            RoleDict[recordHero.UniquePos] = rolePart;
        }

        return rolePart;
    }

    /// <summary>
    /// Clones the role template and parents it under MyRoot or EnemyRoot by side. It adds the clone
    /// to that side's pool so later battles can reuse it.
    /// </summary>
    private Part_BattleRole CreateNewBattleRolePart(BattleRecordHero recordHero, int joinIndex)
    {
        TDebug.LogFormat("实例化新的角色:posInTeam:{0}| uniquePos:{1}| joinIndex:{2}",recordHero.PosInTeam, recordHero.UniquePos, joinIndex);
        GameObject template = UnityEngine.Object.Instantiate(mViewObj.Part_BattleRole);
        var part = template.CheckAddComponent<Part_BattleRole>();
        if (recordHero.IsChallenger())
        {
            TUtility.SetParent(template.transform, mViewObj.MyRoot, false, true);
            mAtkerRoleList.Add(part);
        }
        else
        {
            TUtility.SetParent(template.transform, mViewObj.EnemyRoot, false, true);
            mDefierRoleList.Add(part);
        }

        template.transform.localPosition = new Vector3(0, joinIndex == 0 ? 220 : -220, 0);
        return part;
    }

    /// <summary>
    /// Null records and records whose IsVisible is false add nothing to the log.
    /// </summary>
    public void AppendRecordStr(RecordActionStr action)
    {
        if (action != null && action.IsVisible)
        {
            AppendDecs(action.ToStr());
        }
    }

    /// <summary>
    /// needClear is passed through to the scroller, and MoveBottom is called after every append.
    /// </summary>
    public void AppendDecs(string str, bool needClear = false)
    {
        mViewObj.BattleDescScroll.AddTextCheckCanNewText(str, needClear);
        mViewObj.BattleDescScroll.MoveBottom();
    }

    /// <summary>
    /// A line ending in "\r\n" is kept as is. Any other ending, including a lone "\n", gets "\r\n"
    /// appended, so "hit" becomes "hit\r\n".
    /// </summary>
    public void AppendNewLineDecs(string str, bool needClear = false)
    {
        if (!str.EndsWith("\r\n"))
        {
            str = string.Format("{0}\r\n", str);
        }
        AppendDecs(str, needClear);
    }

    /// <summary>
    /// The log view is shown in every case. The action resumes through Doing only when it exists
    /// and reports IsWaitRecord.
    /// </summary>
    public void StartBattleLog()
    {

        mViewObj.BattleDescScroll.gameObject.SetActive(true);
        if (mAction != null && mAction.IsWaitRecord)
        {
            mAction.Doing();
        }
    }

    /// <summary>
    /// Challenger roles always get the fixed literal 你 (you). Defier roles use the hero name from
    /// their data.
    /// </summary>
    public string GetRoleName(Part_BattleRole role)
    {
        if (role.MyRecordHero.IsChallenger())
        {
            return "你";
        }
        else
        {
            return role.MyData.HeroName;
        }
    }

    public Part_BattleRole GetRoleByUniquePos(int uniquePos)
    {
        if (RoleDict.ContainsKey(uniquePos))
        {
            return RoleDict[uniquePos];
        }

        return null;
    }


    /// <summary>
    /// The target comes from the record's aim value read as an int unique position. self is not
    /// consulted. An unknown position returns null.
    /// </summary>
    public Part_BattleRole GetTargetRole(RecordActionStr record, Part_BattleRole self)
    {
        int uniquePos = record.GetValueTryInt(BattleDescType.aim);

        if (RoleDict.ContainsKey(uniquePos))
        {
            return RoleDict[uniquePos];
        }

        return null;
    }

    public Transform GetCenterEffectRoot()
    {
        return mViewObj.CenterEffectRoot;
    }

    /// <summary>
    /// 显示战斗结果
    /// </summary>
    /// <param name="challenger"></param>
    public void ShowBattleEnd(BattleResultType resultTy, List<GoodsDrop> goodsList)
    {
        BattleMgr.PLAY_TIME_SCALE = 1f;
        mResultType = resultTy;
        int winner = BattleMgr.Instance.GetWinnerFlag();

        foreach (var kvp in RoleDict)
        {
            if (kvp.Value != null)
            {
                kvp.Value.BackMainSpell(null);
            }
        }

        if (winner == -1)
        {
            TDebug.LogError("没有收到战斗结果");
        }

        mResultType = winner == 1 ? BattleResultType.Win : BattleResultType.Fail;
        if (winner == 1)
        {
            AudioMgr.Instance.PlayLongAudio(AudioName.vowin);
        }
        else
        {
            AudioMgr.Instance.PlayLongAudio(AudioName.vofail);
        }

        mViewObj.EndRoot.gameObject.SetActive(true);
        mViewObj.TBtnUpSpeed.gameObject.SetActive(false);
        mViewObj.TBtnSkip.gameObject.SetActive(false);
        FreshMatchRemain();
        if (goodsList != null && goodsList.Count > 0)
        {
            mViewObj.RootEndReward.gameobject.SetActive(true);
            if (mRewardObjList == null)
            {
                mRewardObjList = new List<Part_ItemGoodsDrop>();
            }
            mRewardObjList = TAppUtility.Instance.AddDropInstantiate(mRewardObjList, mViewObj.RootEndReward.Part_ItemGoodsDrop, mViewObj.RootEndReward.RootItem, goodsList);
            if (resultTy == BattleResultType.Win)
            {
                mViewObj.RootEndReward.TextEnd.text = CLobbyDialogue.GetDescStr("desc_ui_battle_win");
            }
            else
            {
                mViewObj.RootEndReward.TextEnd.text = CLobbyDialogue.GetDescStr("desc_ui_battle_fail");
            }
        }
        else
        {
            mViewObj.RootEndText.gameObject.SetActive(true);
            if (resultTy == BattleResultType.Win)
            {
                mViewObj.TextEnd.text = CLobbyDialogue.GetDescStr("desc_ui_battle_win");
            }
            else
            {
                mViewObj.TextEnd.text = CLobbyDialogue.GetDescStr("desc_ui_battle_fail");
            }
        }

        GC.Collect();
    }

    /// <summary>
    /// 开始显示加速按钮
    /// </summary>
    public void ShowUpSpeed()
    {
        if (BattleMgr.PLAY_TIME_SCALE <= 1)
        {
            mViewObj.TBtnUpSpeed.gameObject.SetActive(true);
        }
    }

    private List<Part_ItemGoodsDrop> mRewardObjList = new List<Part_ItemGoodsDrop>();

    #region 按钮点击

    #region 用户

    /// <summary>
    /// 调速
    /// </summary>
    public void BtnEvt_UpSpeed()
    {
        UpSpeed();
    }

    /// <summary>
    /// Marks the action over and shows the end screen at once. It relies on mAction existing, which
    /// is only true after the start delay.
    /// </summary>
    public void BtnEvt_Skip()
    {
        //无条件跳过
        mAction.IsOver = true;
        int winner = BattleMgr.Instance.GetWinnerFlag();
        ShowBattleEnd(winner == 1 ? BattleResultType.Win : BattleResultType.Fail, BattleMgr.Instance.GetBattleGoodsList());
    }
    #endregion

    #endregion

    /// <summary>
    /// Tint colours indexed by weather Type minus 1, in the same Sun, Rain, Cloud, Snow order as
    /// ViewObj.WeatherEffectList.
    /// </summary>
    static string[] WeatherColor = new string[]
    {
        "FFC37621",//太阳
"0080FF2C",//雨天
"116D0026",//云
"E1F4FF37"//下雪
    };


    /// <summary>
    /// 刷新天气
    /// </summary>
    public void FreshWeather(int weatherId)
    {
        var cWeather = CWeather.Fetcher.GetCWeatherNoCopy(weatherId);
        if (cWeather == null)
        {
            return;
        }
        mViewObj.ImageWeather.gameObject.SetActive(true);
        mViewObj.ImageWeather.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(cWeather.Icon);
        for (int i = 0; i < mViewObj.WeatherEffectList.Count; i++)
        {
            mViewObj.WeatherEffectList[i].gameObject.SetActive(i + 1 == cWeather.Type ? true : false);
        }
        mViewObj.WeatherBg.color = TUtility.Switch16ToColor(WeatherColor[cWeather.Type - 1]);
    }

    /// <summary>
    /// Shows the round against the setting's MaxRound, for example "3 / 20". Nothing changes when
    /// there is no record.
    /// </summary>
    public void FreshRound(int round)
    {
        if (BattleMgr.Instance.CurRecord != null)
        {
            mViewObj.TextRoundNum.text = string.Format("{0} / {1}", round, BattleMgr.Instance.CurRecord.MyBattleSetting.MaxRound);
        }
    }


    /// <summary>
    /// The result defaults to Fail. A winner flag of -1 keeps Fail and logs, and otherwise the last
    /// background audio replays. CloseWindow runs before BattleEnd, so IsBattleShowing already
    /// reads false when BattleMgr handles the end.
    /// </summary>
    public void CloseWin()
    {
        mResultType = BattleResultType.Fail;
        int winner = BattleMgr.Instance.GetWinnerFlag();
        if (winner != -1)
        {
            AudioMgr.Instance.RePlayLastBgAudio();
            mResultType = winner == 1 ? BattleResultType.Win : BattleResultType.Fail;
        }
        else
        {
            TDebug.LogErrorFormat("没有收到战斗结果:{0}", BattleMgr.Instance.CurRecord == null);
        }
        if (BattleMgr.Instance.CurRecord != null)
        {
            // Once the record is removed, EndWaitCor's loop exits without calling mAction.End.
            BattleMgr.Instance.RemoveCurRecord(true);
        }

        CloseWindow();
        BattleMgr.Instance.BattleEnd(mResultType);
    }

    /// <summary>
    /// IsPlaying is cleared before the base close, so IsBattleShowing is false from then on.
    /// </summary>
    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        IsPlaying = false;
        base.CloseWindow(actionType);
    }

    /// <summary>
    /// Toggles the speed. A scale of exactly 1 becomes 15 when inPC is set, or num_battle_up_speed
    /// otherwise. Any other value, fast or slow, goes back to 1.
    /// </summary>
    public void UpSpeed(bool inPC = false)
    {
        if (BattleMgr.PLAY_TIME_SCALE == 1)
        {
            BattleMgr.PLAY_TIME_SCALE = inPC ? 15f : GameConstUtils.num_battle_up_speed;
            mViewObj.TBtnUpSpeed.TextBtn.text = LangMgr.GetText("加速中");
        }
        else
        {
            BattleMgr.PLAY_TIME_SCALE = 1;
            mViewObj.TBtnUpSpeed.TextBtn.text = LangMgr.GetText("加速");
        }
        if (gameObject != null)
        {
            TDebug.Log(string.Format("{0}倍加速{1}", BattleMgr.PLAY_TIME_SCALE, gameObject.name));
        }
    }
    private void Update()
    {

    }

    /// <summary>
    /// Restarts the countdown, stopping a previous one first so two never update the button
    /// together.
    /// </summary>
    public void SkipTimeDown()
    {
        if (skipCor != null)
        {
            this.StopCoroutine(skipCor);
        }
        skipCor = SkipTimeDownCor();
        StartCoroutine(this.skipCor);
    }

    /// <summary>
    /// Coroutine handles kept so SkipTimeDown and StartWaitEnd can stop the previous run before
    /// starting another.
    /// </summary>
    IEnumerator skipCor;

    IEnumerator endWaitCor;
    /// <summary>
    /// The button shows but stays disabled. It waits frame by frame until a winner flag of 0 or
    /// more exists, then counts up to the VIP or normal limit, and only then enables skipping.
    /// </summary>
    public IEnumerator SkipTimeDownCor()
    {
        float curTime = 0;
        mViewObj.TBtnSkip.gameObject.SetActive(true);
        mViewObj.TBtnSkip.TextBtn.text = LangMgr.GetText("跳过");
        mViewObj.TBtnSkip.enabled = false;
        int winner = BattleMgr.Instance.GetWinnerFlag();
        while (winner < 0)
        {
            yield return null;
            winner = BattleMgr.Instance.GetWinnerFlag();
        }

        int maxSkipTime = PlayerPrefsBridge.Instance.PlayerData.IsVip() ? GameConstUtils.max_battle_skip_time_vip : GameConstUtils.max_battle_skip_time;

        while (curTime < maxSkipTime)
        {
            // The label shows whole seconds left. With maxSkipTime 5 and curTime 1.8, it shows
            // "4".
            mViewObj.TBtnSkip.TextBtn.text = string.Format(LangMgr.GetText("{0}秒"), (maxSkipTime - (int)curTime).ToString());

            // The scale is clamped to at least 0.1, so each 0.3 second wait adds 0.3 divided by
            // the scale. At scale 1 a limit of 5 takes 17 waits. At scale 5 each wait adds 0.06,
            // so it takes 84 waits.
            float timeScale = Mathf.Max(BattleMgr.PLAY_TIME_SCALE, 0.1f);

            curTime = curTime + 0.3f / timeScale;
            yield return new WaitForSeconds(0.3f);
        }
        mViewObj.TBtnSkip.TextBtn.text = LangMgr.GetText("跳过");
        mViewObj.TBtnSkip.enabled = true;
    }

    public void StartWaitEnd()
    {
        if (endWaitCor != null)
        {
            this.StopCoroutine(endWaitCor);
        }
        this.endWaitCor = EndWaitCor();
        StartCoroutine(endWaitCor);

    }

    /// <summary>
    /// Polls every frame until the record has a winner or is gone. It ends the action only if the
    /// record still exists.
    /// </summary>
    public IEnumerator EndWaitCor()
    {
        while (CurRecord != null && !CurRecord.HasWinner)
        {
            yield return null;

        }

        if (CurRecord != null)
        {
            mAction.End();
        }
    }

    /// <summary>
    /// Binds the window's named children once through GetCommon. The nested name and reward roots
    /// are wrapped in their own view objects.
    /// </summary>
    public class ViewObj
    {
        public TextScroller BattleDescScroll;
        public GameObject Part_BattleRole;
        public Transform EndRoot;
        public TextButton EndTBtn;
        public TextButton TBtnUpSpeed;
        public Transform RootEndText;
        public Text TextEnd;
        public TextButton SaveTBtn;
        public Transform MatchRemainRoot;
        public Transform MyRemainRoot;
        public Transform EnemyRemainRoot;
        public GameObject Part_MatchRemainRole;

        public Text TextMatchRemain;
        public TextButton TBtnSkip;
        public Transform MyRoot;
        public Transform EnemyRoot;
        public Transform CenterEffectRoot;
        public PlayerNameRootViewObj MyPlayerNameRoot;
        public PlayerNameRootViewObj EnemyPlayerNameRoot;
        public Text TextRoundNum;
        public Text TextRoundTitle;
        public Image ImageWeather;
        public EndRewardViewObj RootEndReward;

        public GameObject Rain;
        public GameObject Snow;
        public GameObject Cloud;
        public GameObject Sun;
        public RawImage WeatherBg;
        public RawImage Bg;
        public List<GameObject> WeatherEffectList;

        public ViewObj(UIViewBase view)
        {
            if (BattleDescScroll != null)
            {
                return;
            }
            BattleDescScroll = view.GetCommon<TextScroller>("BattleDescScroll");
            Part_BattleRole = view.GetCommon<GameObject>("Part_BattleRole");
            EndRoot = view.GetCommon<Transform>("EndRoot");
            EndTBtn = view.GetCommon<TextButton>("EndTBtn");
            TBtnUpSpeed = view.GetCommon<TextButton>("TBtnUpSpeed");
            SaveTBtn = view.GetCommon<TextButton>("SaveTBtn");
            RootEndText = view.GetCommon<Transform>("RootEndText");
            TextEnd = view.GetCommon<Text>("TextEnd");

            MatchRemainRoot = view.GetCommon<Transform>("MatchRemainRoot");
            MyRemainRoot = view.GetCommon<Transform>("MyRemainRoot");
            EnemyRemainRoot = view.GetCommon<Transform>("EnemyRemainRoot");
            Part_MatchRemainRole = view.GetCommon<GameObject>("Part_MatchRemainRole");
            TBtnSkip = view.GetCommon<TextButton>("TBtnSkip");
            MyRoot = view.GetCommon<Transform>("MyRoot");
            EnemyRoot = view.GetCommon<Transform>("EnemyRoot");
            CenterEffectRoot = view.GetCommon<Transform>("CenterEffectRoot");
            MyPlayerNameRoot = new PlayerNameRootViewObj(view.GetCommon<UIViewBase>("MyPlayerNameRoot"));
            EnemyPlayerNameRoot = new PlayerNameRootViewObj(view.GetCommon<UIViewBase>("EnemyPlayerNameRoot"));
            TextRoundNum = view.GetCommon<Text>("TextRoundNum");
            TextRoundTitle = view.GetCommon<Text>("TextRoundTitle");
            ImageWeather = view.GetCommon<Image>("ImageWeather");
            RootEndReward = new EndRewardViewObj(view.GetCommon<UIViewBase>("RootEndReward"));
            Rain = view.GetCommon<GameObject>("Rain");
            Snow = view.GetCommon<GameObject>("Snow");
            Cloud = view.GetCommon<GameObject>("Cloud");
            Sun = view.GetCommon<GameObject>("Sun");
            WeatherBg = view.GetCommon<RawImage>("WeatherBg");
            Bg = view.GetCommon<RawImage>("Bg");

            // The order Sun, Rain, Cloud, Snow must match the WeatherColor array and weather Type
            // minus 1 used in FreshWeather.
            WeatherEffectList = new List<GameObject>();
            WeatherEffectList.Add(Sun);
            WeatherEffectList.Add(Rain);
            WeatherEffectList.Add(Cloud);
            WeatherEffectList.Add(Snow);
        }
    }

    /// <summary>
    /// Binds the reward panel. gameobject is the panel's own root, toggled by InitBattle and
    /// ShowBattleEnd.
    /// </summary>
    public class EndRewardViewObj
    {
        public GameObject Part_ItemGoodsDrop;
        public Text TextEnd;
        public Text TextRewardTitle;
        public Transform RootItem;
        public GameObject gameobject;
        public EndRewardViewObj(UIViewBase view)
        {
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            TextEnd = view.GetCommon<Text>("TextEnd");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            RootItem = view.GetCommon<Transform>("RootItem");
            gameobject = view.gameObject;
        }
    }

    /// <summary>
    /// Holds the name text for one side, filled by InitBattle with the team or setting name.
    /// </summary>
    public class PlayerNameRootViewObj
    {
        public Text TextPlayerName;
        public PlayerNameRootViewObj(UIViewBase view)
        {
            TextPlayerName = view.GetCommon<Text>("TextPlayerName");
        }
    }
}
