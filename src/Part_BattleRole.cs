/*
 * Plays back one combatant's slot in the battle window from a recorded battle. Init binds hero
 * data and a record entry, sets the facing, and clears what an earlier hero left behind. Each
 * action method logs its record to the window. It then either animates locally with DOTween or
 * hands the work to the window's spell runner. The caller's completion callback fires once that
 * animation or runner finishes. GetDamage is the shared step that changes CurHp, pops floating
 * text and refreshes the HP bar. IsAtking, IsDead and mMoveTweener link DoMainSpell's advance,
 * BackMainSpell's return and HeroDown/HeroUp.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot per battle position; the same component is rebound to each hero that comes up there, so
/// state must be reset in Init.
/// </summary>
public class Part_BattleRole : MonoBehaviour
{
    /// <summary>
    /// May be null. Init, FreshBuffItem and FreshRoleView then fall back to placeholder name, no
    /// buffs and a full 100/100 bar.
    /// </summary>
    internal HeroDataMgr MyData;
    internal BattleRecordHero MyRecordHero;
    internal int MyJoinIndex;
    /// <summary>
    /// +1 for the challenger team, -1 otherwise. It multiplies horizontal offsets, so a defier's
    /// 120 * -1 = -120 advance goes left.
    /// </summary>
    internal int TeamDirFlag;
    /// <summary>
    /// Floating damage and heal texts reused through TAppUtility and hidden again on each Init.
    /// </summary>
    private List<Text> mDmgTextList = new List<Text>();
    private List<BuffItemObj> mBuffItemList = new List<BuffItemObj>();
    private List<Text> mSkillItemList = new List<Text>();
    private ViewObj mView;
    private Window_Battle mBattleWindow;
    private Action mActionOverDel;
    private float mCurStateTime;
    /// <summary>
    /// Set by DoMainSpell, cleared by BackMainSpell and by Init (unless a hero-up is in progress).
    /// It decides whether the return move is needed.
    /// </summary>
    private bool IsAtking = false;
    /// <summary>
    /// True only during HeroUp's synchronous InitRole call, so Init leaves Root's position and
    /// IsAtking untouched in that window.
    /// </summary>
    private bool IsPlayHeroUpAni = false;
    /// <summary>
    /// The current advance/return move; a new move kills it first so two position tweens never run
    /// on Root together.
    /// </summary>
    private Tweener mMoveTweener;
    /// <summary>
    /// Starts at the NullVector3 sentinel; the first Init records the icon's layout position and
    /// later Inits restore it.
    /// </summary>
    private Vector3 originRolePos = ClassBaseUtils.NullVector3;
    /// <summary>
    /// Set as soon as HeroDown starts and cleared by Init and HeroUp; BackMainSpell skips its
    /// return move while it is set.
    /// </summary>
    internal bool IsDead = false;

    public Transform RoleRoot
    {
        get
        {
            return mView.RoleRoot;
        }
    }

    public RawImage RoleIcon
    {
        get
        {
            return mView.RoleIcon;
        }
    }

    /// <summary>
    /// Safe to call repeatedly on the same object: mView is built once and everything else is
    /// overwritten or reset.
    /// </summary>
    public void Init(Window_Battle win, HeroDataMgr roleData, BattleRecordHero recordHero, int joinIndex, bool isNewBattle)
    {
        mBattleWindow = win;
        if (mView == null)
        {
            mView = new ViewObj(GetComponent<UIViewBase>());
        }

        gameObject.SetActive(true);
        MyJoinIndex = joinIndex;
        MyData = roleData;
        MyRecordHero = recordHero;
        TeamDirFlag = (recordHero.Team == BattleMgr.ChallengerTeam ? 1 : -1);
        // When no career matches, the icon texture, MyBookCareer and effect root keep whatever the
        // previous hero set.
        CBookCareer career = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(recordHero.BookCareer);
        if (career != null)
        {
            mView.RoleIcon.gameObject.CheckAddComponent<Part_NpcTex>().Init(win, career.Pic);
            if (roleData != null)
            {
                roleData.MyBookCareer = career;
            }
            // Only the Y of EffectRoot changes, to the career picture's middle height, so spell
            // effects land on the body.
            mView.EffectRoot.localPosition = new Vector3(mView.EffectRoot.localPosition.x, career.GetPicTopPos(SpellEffect.ModelPosEnum.Middle), mView.EffectRoot.localPosition.z);
        }

        // Mirrors the whole role horizontally for the non-challenger side so both teams face each
        // other.
        mView.RoleRoot.transform.localScale = recordHero.Team == BattleMgr.ChallengerTeam ? Vector3.one : new Vector3(-1, 1, 1);
        // The sentinel check distinguishes the first Init (capture) from later ones (restore after
        // animations moved the icon).
        if (!originRolePos.HasValue())
        {
            originRolePos = mView.RoleIcon.transform.localPosition;
        }
        else
        {
            mView.RoleIcon.transform.localPosition = originRolePos;
        }

        mView.RoleAttacking.SetVisible(false);
        // Skipped during HeroUp so Root stays where HeroDown slid it and the slide-in tween in
        // HeroUp starts from there.
        if (!IsPlayHeroUpAni)
        {
            mView.Root.localPosition = Vector3.zero;
            IsAtking = false;
        }

        IsDead = false;
        mView.TextHaveWait.gameObject.SetActive(false);
        if (roleData == null)
        {
            mView.NameText.text = LangMgr.GetText("名字");
        }
        else
        {
            mView.NameText.text = MyData.HeroName;
            // Defier names turn red only when the battle setting's Quality is positive; every
            // other case resets to white.
            if (BattleMgr.Instance.CurRecord.MyBattleSetting.Quality > 0 && recordHero.Team == BattleMgr.DefierTeam)
            {
                mView.NameText.color = Color.red;
            }
            else
            {
                mView.NameText.color = Color.white;
            }
        }

        FreshRoleView(MyData);
        FreshBuffItem();
        // Texts still active from a previous hero or battle are hidden so no stale numbers show on
        // the new occupant.
        for (int i = 0; i < mDmgTextList.Count; i++)
        {
            if (mDmgTextList[i].gameObject.activeSelf)
            {
                mDmgTextList[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < mSkillItemList.Count; i++)
        {
            if (mSkillItemList[i].gameObject.activeSelf)
            {
                mSkillItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Caches the named children of the slot's UIViewBase once per component.
    /// </summary>
    public class ViewObj
    {
        public Text NameText;
        public NumScrollTool HpScrollTool;
        public RawImage RoleIcon;
        public Transform BuffRoot;
        public Transform Root;
        public Transform RoleRoot;
        public GameObject Part_DmgText;
        public GameObject Part_BattleRoleBuff;
        public Transform SkillTextRoot;
        public GameObject Part_BattleSkillText;
        public Transform EffectRoot;
        public Text TextHaveWait;
        public Image RoleAttacking;

        public ViewObj(UIViewBase view)
        {
            if (NameText != null) return;
            NameText = view.GetCommon<Text>("NameText");
            // CheckAddComponent ensures the HP holder carries a NumScrollTool even if the prefab
            // lacks one.
            HpScrollTool = view.GetCommon<GameObject>("HpScrollTool").CheckAddComponent<NumScrollTool>();
            RoleIcon = view.GetCommon<RawImage>("RoleIcon");
            BuffRoot = view.GetCommon<Transform>("BuffRoot");
            Root = view.GetCommon<Transform>("Root");
            RoleRoot = view.GetCommon<Transform>("RoleRoot");
            Part_DmgText = view.GetCommon<GameObject>("Part_DmgText");
            Part_BattleRoleBuff = view.GetCommon<GameObject>("Part_BattleRoleBuff");
            SkillTextRoot = view.GetCommon<Transform>("SkillTextRoot");
            Part_BattleSkillText = view.GetCommon<GameObject>("Part_BattleSkillText");
            EffectRoot = view.GetCommon<Transform>("EffectRoot");
            RoleAttacking = view.GetCommon<Image>("RoleAttacking");
            TextHaveWait = view.GetCommon<Text>("TextHaveWait");
        }
    }

    // 展示buff
    public void FreshBuffItem()
    {
        // With no data the count is 0, so the buff row is sized down to nothing.
        int buffCount = MyData == null ? 0 : MyData.BuffList.Count;
        // The loop below indexes mBuffItemList up to buffCount, so the returned list must hold at
        // least that many items.
        mBuffItemList = TAppUtility.Instance.AddViewInstantiate(mBuffItemList, mView.Part_BattleRoleBuff, mView.BuffRoot, buffCount, true);
        for (int i = 0; i < buffCount; ++i)
        {
            EffectMiscTypeEnum effMisc = MyData.BuffList[i].MySubSpell.EffectMisc;
            // The icon is reloaded only when the buff id in that slot changed; unchanged slots
            // keep their sprite.
            if (mBuffItemList[i].BuffId != MyData.BuffList[i].MySubSpell.Idx)
            {
                mBuffItemList[i].BuffId = MyData.BuffList[i].MySubSpell.Idx;
                mBuffItemList[i].ImageBuff.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(effMisc.GetEffectIcon());
            }
        }
    }

    public void ShowSkillNameTips(string content,string colorString)
    {
        // Skill tips share SkillTextRoot with damage texts but come from their own list.
        var skillText = TAppUtility.Instance.GetEnableObj(mSkillItemList, mView.Part_BattleSkillText, mView.SkillTextRoot, true);
        // Deactivating then activating makes a reused, still-active text go through Unity's enable
        // again before showing new content.
        skillText.gameObject.SetActive(false);
        skillText.color=TUtility.Switch16ToColor(colorString);
        skillText.gameObject.SetActive(true);
        skillText.text = content;
    }

    public void GetDamage(int atkerUid, DmgInfo dmg)
    {
        if (dmg == null)
        {
            return;
        }

        // Cure and vampire add HP; every other result type subtracts. Both clamp to [0, BattleHp]:
        // 90 + 30 with BattleHp 100 gives 100, and 50 - 120 gives 0.
        if (dmg.ResultType == DmgResultType.HpCureNormal || dmg.ResultType == DmgResultType.HpVampire)
        {
            MyData.CurHp = Mathf.Clamp(MyData.CurHp + dmg.Num, 0, MyData.BattleHp);
        }
        else
        {
            MyData.CurHp = Mathf.Clamp(MyData.CurHp - dmg.Num, 0, MyData.BattleHp);
        }

        int disp = dmg.Num;
        DmgResultType resultType=dmg.ResultType;
        var txt = TAppUtility.Instance.GetEnableObj(mDmgTextList, mView.Part_DmgText, mView.SkillTextRoot, true);
        txt.gameObject.SetActive(true);
        // Result types whose enum value is below 5 take the damage-number branch; cure and vampire
        // are handled in the branch after it.
        if ((int)resultType < 5)
        {
            txt.transform.localPosition = new Vector3(0, 150, 0);
            txt.GetComponent<UIAnimationBaseCtrl>().DoSelfAnimation();
            // A zero amount shows no number; the text is hidden and a green localized tip appears
            // instead.
            if (disp == 0)
            {
                txt.color = Color.blue;
                txt.gameObject.SetActive(false);
                ShowSkillNameTips(LangMgr.GetText("闪避"),"7FD67F");
            }
            else
            {
                // A block shows its tip in addition to the damage number below.
                if (dmg.ResultType == DmgResultType.HpDmgBlock)
                {
                    ShowSkillNameTips(LangMgr.GetText("招架"),"7FA4D6");
                }

                // Crits are orange and wrapped in rich-text size: 250 becomes
                // "<size=70>-250</size>"; others are plain red "-250".
                string numStr = "-" + disp;
                if (resultType == DmgResultType.HpDmgCrit)
                {
                    txt.color = new Color(1.0f, 0.5f, 0.0f);
                    numStr = string.Format("<size=70>{0}</size>", numStr);
                }
                else
                {
                    txt.color = Color.red;
                }

                txt.text = numStr;
            }
        }
        else if (resultType == DmgResultType.HpCureNormal || resultType == DmgResultType.HpVampire)
        {
            // Heals float from y 180, above the y 150 used for damage, and vampire heals get a
            // localized prefix before "+N".
            txt.transform.localPosition = new Vector3(0, 180, 0);
            txt.color = Color.blue;
            if (resultType == DmgResultType.HpVampire)
            {
                txt.text = LangMgr.GetByCnText("吸血") + "+" + disp;
            }
            else
            {
                txt.text = "+" + disp;
            }

            txt.GetComponent<UIAnimationBaseCtrl>().DoSelfAnimation();
        }

        // HP changed above, so the bar is redrawn last to match.
        FreshRoleView(MyData);
    }

    /// <summary>
    /// The bar fill is CurHp / BattleHp as a float: 45 of 60 gives 0.75 and label "45/60". Without
    /// data it shows full at "100/100".
    /// </summary>
    public void FreshRoleView(HeroDataMgr roleData)
    {
        if (roleData == null)
        {
            mView.HpScrollTool.Fresh(1, string.Format("{0}/{1}", 100, 100), LangMgr.GetText("生命"));
        }
        else
        {
            mView.HpScrollTool.Fresh((float) roleData.CurHp / roleData.BattleHp, string.Format("{0}/{1}", roleData.CurHp, roleData.BattleHp), LangMgr.GetText("生命"));
        }
    }

    /// <summary>
    /// Turns a buff tick record into a DmgInfo, applies it to this role at once through GetDamage
    /// and returns it; unknown sub-spells return null with no HP change.
    /// </summary>
    public DmgInfo CaculateBuff(RecordActionStr record, Action overDeleg)
    {
        int spellId = record.GetValueTryInt(BattleDescType.spell);
        CSubSpell ss = CSubSpell.Fetcher.GetSubSpellNoCopy(spellId);
        if (ss == null)
        {
            return null;
        }

        // prom takes priority; dmg is read only when prom is 0.
        int dmg = record.GetValueTryInt(BattleDescType.prom);
        if (dmg == 0)
        {
            dmg = record.GetValueTryInt(BattleDescType.dmg);
        }

        DmgInfo dmgInfo = null;
        // Rebirth and Recover heal; every other effect type is applied as normal damage.
        if (ss.EffectMisc == EffectMiscTypeEnum.Rebirth || ss.EffectMisc == EffectMiscTypeEnum.Recover)
        {
            dmgInfo = new DmgInfo(0, DmgResultType.HpCureNormal, dmg, MyRecordHero.UniquePos);
        }
        else
        {
            dmgInfo = new DmgInfo(0, DmgResultType.HpDmgNormal, dmg, MyRecordHero.UniquePos);
        }

        GetDamage(MyRecordHero.UniquePos, dmgInfo);
        return dmgInfo;
    }

    /// <summary>
    /// 返回下一个需要展示的伤害数据
    /// </summary>
    private List<DmgInfo> GetNextAllDmg(List<RecordActionStr> actionList)
    {
        // Builds DmgInfos in list order. The first non-zero spell id found is stamped on every
        // entry, so the caller places the triggering record first.
        List<DmgInfo> subSpellDesc = new List<DmgInfo>();
        RecordActionStr action = null;
        int spellId = 0;
        for (int i = 0; i < actionList.Count; i++)
        {
            action = actionList[i];
            if (spellId == 0)
            {
                spellId = action.GetValueTryInt(BattleDescType.spell);
            }

            // Actions for which GetByRecord returns null produce no entry, so the result can be
            // shorter than actionList.
            DmgInfo dmg = DmgInfo.GetByRecord(MyRecordHero.UniquePos, action, false);
            if (dmg != null)
            {
                dmg.SpellId = spellId;
                dmg.LogActionStr = action;
                // Block-type actions also carry the damage reflected back to the attacker.
                if (action.Type.IsBlockDmg())
                {
                    dmg.BlockBackDmg = action.GetValueTryInt(BattleDescType.backDmg);
                }

                subSpellDesc.Add(dmg);
            }
        }

        return subSpellDesc;
    }

    public void DoAttackSpell(CSubSpell spell, RecordActionStr record, Action overDel)
    {
        // Pulls the damage records queued after this spell out of the current record so they are
        // played here and not again later.
        List<RecordActionStr> recordList = BattleMgr.Instance.CurRecord.GetAndRemoveNextAllDmg();
        // Putting the triggering record first makes its spell id the one GetNextAllDmg stamps on
        // all damages.
        recordList.Insert(0, record);
        List<DmgInfo> dmgList = GetNextAllDmg(recordList);

        for (int i = 0; i < recordList.Count; i++)
        {
            // Every record, including the pulled damage ones, is added to the window's text log
            // before the runner plays them.
            Window_Battle.Instance.AppendRecordStr(recordList[i]);
        }

        // The spell runner now owns overDel and calls it when the damage sequence ends.
        Window_Battle.Instance.MySpellRunner.Init(dmgList, overDel);
    }

    public void DoMainSpell(RecordActionStr record, Action overDeleg)
    {
        // Marks the advance so the later BackMainSpell knows to move the role back.
        IsAtking = true;
        mView.RoleAttacking.SetVisible(true);
        Window_Battle.Instance.AppendRecordStr(record);
        switch (record.Type)
        {
            //台本攻击技能
            case PVELoggerType.DoMainSpell:
            {
                // Killing a running move stops an unfinished return or advance from fighting this
                // one over Root's position.
                if (mMoveTweener != null && mMoveTweener.IsActive())
                {
                    mMoveTweener.Kill();
                }

                // Steps Root 120 units toward the enemy in 0.15 s; only on arrival does the spell
                // name appear and overDeleg fire.
                mMoveTweener = mView.Root.DOLocalMove(new Vector3(120 * TeamDirFlag, 0, 0), 0.15f).OnComplete(delegate
                {
                    int spellId = record.GetValueTryInt(BattleDescType.spell);
                    CSpell csp = CSpell.Fetcher.GetCSpellNoCopy(spellId);
                    ShowSkillNameTips(csp.Name,"CFA972");
                    overDeleg();
                });
                break;
            }
            case PVELoggerType.TriggerDizzy:
            {
                Action spellTrigger = delegate
                {
                    FreshBuffItem();
                    overDeleg();
                };
                // Vision buffs are removed before the dizzy spell runs; the callback then
                // refreshes the buff row and continues.
                MyData.RemoveBuffByEffectMisc(EffectMiscTypeEnum.Vision);
                Window_Battle.Instance.MySpellRunner.Init(GameConstUtils.id_dizzy_spell, MyRecordHero.UniquePos, MyRecordHero.UniquePos, 0, DmgResultType.HpDmgNormal, spellTrigger);
                break;
            }
            case PVELoggerType.TriggerChaos:
            {
                // The record's dmg value is passed as the runner amount, applied as damage for
                // chaos and as a cure for sleep below.
                int count = record.GetValueTryInt(BattleDescType.dmg);
                Window_Battle.Instance.MySpellRunner.Init(GameConstUtils.id_chaos_spell, MyRecordHero.UniquePos, MyRecordHero.UniquePos, count, DmgResultType.HpDmgNormal,overDeleg);
                break;
            }
            case PVELoggerType.TriggerSleep:
            {
                int  count = record.GetValueTryInt(BattleDescType.dmg);
                Window_Battle.Instance.MySpellRunner.Init(GameConstUtils.id_sleep_spell, MyRecordHero.UniquePos, MyRecordHero.UniquePos, count, DmgResultType.HpCureNormal, overDeleg);
                break;
            }
            default:
            {
                TDebug.LogErrorFormat("未处理的MainSpell:{0}", record.Type);
                break;
            }
        }
    }

    public void TriggerSpell(RecordActionStr record, Action overDeleg)
    {
        Window_Battle.Instance.AppendRecordStr(record);
        // Shared finisher for the buff-removal cases: redraw buffs, then continue if a callback
        // was given.
        Action spellTrigger = delegate
        {
            FreshBuffItem();
            if (overDeleg != null)
            {
                overDeleg();
            }
        };

        switch (record.Type)
        {
            // Each of these three cases strips one buff type and finishes immediately with no
            // animation.
            case PVELoggerType.TriggerVision:
            {
                MyData.RemoveBuffByEffectMisc(EffectMiscTypeEnum.Vision);
                spellTrigger();
                break;
            }
            case PVELoggerType.TriggerPluviose:
            {
                MyData.RemoveBuffByEffectMisc(EffectMiscTypeEnum.Pluviose);
                spellTrigger();
                break;
            }
            case PVELoggerType.TriggerOmamori:
            {
                MyData.RemoveBuffByEffectMisc(EffectMiscTypeEnum.Omamori);
                spellTrigger();
                break;
            }
            case PVELoggerType.TriggerDemons:
            {
                int count = record.GetValueTryInt(BattleDescType.dmg);
                
                ShowSkillNameTips(LangMgr.GetText("守护"),"E179CD");
                // The recorded amount is applied to this role itself as normal damage.
                GetDamage(MyRecordHero.UniquePos, new DmgInfo(0, DmgResultType.HpDmgNormal, count, MyRecordHero.UniquePos));
                TweenCallback delCallback = delegate
                {
                    overDeleg();
                };
                // overDeleg waits for this 0.25 s z-scale tween to complete, giving the tip time
                // on screen.
                mView.Root.DOScaleZ(1, 0.25f).OnComplete(delCallback);
                break;
            }
            case PVELoggerType.TriggerAssist: //援护
            {
                int dmg = record.GetValueTryInt(BattleDescType.dmg);
                int atkPos = record.GetValueTryInt(BattleDescType.aim);
                ShowSkillNameTips(LangMgr.GetText("协战"),"FF6600");
                // The counter damage goes to the role at the aim position, attributed to this
                // hero; if no role is found there, only the tip shows.
                Part_BattleRole atkRole = Window_Battle.Instance.GetRoleByUniquePos(atkPos);
                if (atkRole != null)
                {
                    atkRole.GetDamage(MyRecordHero.UniquePos, new DmgInfo(0, DmgResultType.HpDmgNormal, dmg, MyRecordHero.UniquePos));
                }

                overDeleg();
                break;
            }

            case PVELoggerType.TriggerRevenge: //复仇
            {
                int dmg = record.GetValueTryInt(BattleDescType.dmg);
                int atkPos = record.GetValueTryInt(BattleDescType.aim);
                ShowSkillNameTips(LangMgr.GetText("复仇"),"EE1111");
                Part_BattleRole atkRole = Window_Battle.Instance.GetRoleByUniquePos(atkPos);
                if (atkRole != null)
                {
                    atkRole.GetDamage(MyRecordHero.UniquePos, new DmgInfo(0, DmgResultType.HpDmgNormal, dmg, MyRecordHero.UniquePos));
                }

                TweenCallback delCallback = delegate
                {
                    overDeleg();
                };
                mView.Root.DOScaleZ(1, 0.25f).OnComplete(delCallback);
                break;
            }
            default:
            {
                TDebug.LogErrorFormat("没有处理的Trigger类型:{0}", record.Type);
                overDeleg();
                break;
            }
        }
    }

    /// <summary>
    /// 角色主动技能放完后，会返回位置
    /// </summary>
    public void BackMainSpell(Action overDeleg)
    {
        // Without a prior advance, or after death, there is nothing to move back, so the callback
        // runs at once.
        if (!IsAtking || IsDead)
        {
            if (overDeleg != null)
            {
                overDeleg();
            }

            return;
        }

        IsAtking = false;
        mView.RoleAttacking.SetVisible(false);
        if (mMoveTweener != null && mMoveTweener.IsActive())
        {
            mMoveTweener.Kill();
        }

        // Returns Root to its local origin in the same 0.15 s the advance took, then continues.
        mMoveTweener = mView.Root.DOLocalMove(new Vector3(0, 0), 0.15f).OnComplete(delegate
        {
            if (overDeleg != null)
            {
                overDeleg();
            }
        });
    }

    public void DoSubSpell(RecordActionStr record, Action overDeleg)
    {
        Window_Battle.Instance.AppendRecordStr(record);
        int spellId = record.GetValueTryInt(BattleDescType.spell);
        CSubSpell ss = CSubSpell.Fetcher.GetSubSpellNoCopy(spellId);
        
        // Unknown sub-spells and ones flagged Display finish immediately with no playback.
        if(ss==null||ss.Display)
        {
            overDeleg.Invoke();
            return;
        }
        
        switch (record.Type) //台本攻击技能
        {
            // Attack, life-removal, weather and heal sub-spells all replay their queued damages
            // through DoAttackSpell.
            case PVELoggerType.DoAttackSubSpell:
            case PVELoggerType.DoLifeRemovalSub:
            case PVELoggerType.DoWeatherSubSpell:
            {
                DoAttackSpell(ss, record, overDeleg);
                break;
            }

            case PVELoggerType.DoHealSubSpell:
            {
                DoAttackSpell(ss, record, overDeleg);
                break;
            }

            case PVELoggerType.DoStateSubSpell:
            case PVELoggerType.DoStateSubSpellFresh:
            case PVELoggerType.DoStateSubSpell_Short:
            case PVELoggerType.DoSignstSubSpell:
            {
                // The aim position names the role that receives the state, which may differ from
                // this caster.
                int atkPos = record.GetValueTryInt(BattleDescType.aim);
                Part_BattleRole atkRole = Window_Battle.Instance.GetRoleByUniquePos(atkPos);
                if (ss.EffectMisc != EffectMiscTypeEnum.NONE)
                {
                    int duration = record.GetValueTryInt(BattleDescType.duration);
                    // A buff is added only for a positive duration; the Fresh record type passes
                    // true as AddBuff's third argument.
                    if (duration > 0)
                    {
                        atkRole.MyData.AddBuff(ss.Idx, duration, record.Type == PVELoggerType.DoStateSubSpellFresh);
                        atkRole.FreshBuffItem();
                    }

                    // The runner plays the sub-spell from this caster to the aim role and then
                    // calls overDeleg.
                    Window_Battle.Instance.MySpellRunner.Init(spellId, MyRecordHero.UniquePos, atkPos, 0, DmgResultType.HpDmgNormal, overDeleg);
                }
                else
                {
                    overDeleg();
                }

                break;
            }
        }
    }

    public void HeroDown(RecordActionStr record, int upHero, Action del)
    {
        Window_Battle.Instance.AppendRecordStr(record);
        // isChallenger picks the team record and the exit direction: challengers slide 550 units
        // left, defiers slide right.
        bool isChallenger = MyRecordHero.IsChallenger();
        BattleRecordTeam team = (isChallenger ? BattleMgr.Instance.CurRecord.ChallengerTeam : BattleMgr.Instance.CurRecord.DefierTeam);
        // The team record is updated before the exit animation starts.
        team.HeroDown(MyRecordHero.UniquePos, upHero);
        TweenCallback callBack = delegate
        {
            // A non-negative upHero means a replacement follows: the slot stays visible showing
            // the wait text. Otherwise the slot is hidden.
            if (upHero >= 0)
            {
                mView.TextHaveWait.gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }

            del();
        };

        // Set before the slide so a BackMainSpell during the exit will not pull the role back.
        IsDead = true;
        mView.Root.DOLocalMoveX(isChallenger ? -550 : 550, 0.25f).OnComplete(callBack);
    }

    public void HeroUp(RecordActionStr record, int upHero, Action del)
    {
        IsDead = false;
        // Stays true only while InitRole runs below, so Init skips resetting Root's position
        // during this call.
        IsPlayHeroUpAni = true;
        Window_Battle.Instance.AppendRecordStr(record);
        bool isChallenger = MyRecordHero.IsChallenger();
        TweenCallback callBack = delegate { del(); };
        BattleRecordTeam team = isChallenger ? BattleMgr.Instance.CurRecord.ChallengerTeam : BattleMgr.Instance.CurRecord.DefierTeam;
        if (upHero >= 0)
        {
            int joinIndex = team.HeroUp(MyRecordHero.UniquePos, upHero);
            // The remainder maps the hero number onto HeroMap's index range; for a team size of 5,
            // upHero 7 maps to index 2.
            int index = upHero % BattleRecordTeam.max_team_member;
            Window_Battle.Instance.InitRole(this, team.HeroMap[index], joinIndex, false);
        }
        else
        {
            TDebug.LogErrorFormat("错误的上场英雄:{0}", upHero);
        }

        // The 0.25 s slide back to x 0 runs alongside a 0.5 s z-scale tween; del fires when the
        // longer one completes.
        mView.Root.DOLocalMoveX(0, 0.25f);
        mView.Root.DOScaleZ(1, 0.5f).OnComplete(callBack);
        // Cleared right after scheduling; the tweens keep running, and later Inits reset Root
        // again.
        IsPlayHeroUpAni = false;
    }

    /// <summary>
    /// One icon in the buff row; BuffId remembers which sub-spell the sprite was loaded for.
    /// </summary>
    public class BuffItemObj : SmallViewObj
    {
        public Image ImageBuff;
        public Text DurationText;
        public int BuffId;
        public override void Init(UIViewBase view)
        {
            // Fields are looked up only while null, so calling Init again on a reused item does no
            // repeat lookups.
            base.Init(view);
            if (ImageBuff == null)
            {
                ImageBuff = view.GetCommon<Image>("ImageBuff");
            }

            if (DurationText == null)
            {
                DurationText = view.GetCommon<Text>("DurationText");
            }
        }
    }

    //状态时回合伤害
    public void OnStateBy(RecordActionStr record, Action overDeleg)
    {
        // A missing record still calls overDeleg so the playback chain continues.
        if (record == null)
        {
            overDeleg();
            return;
        }

        Window_Battle.Instance.AppendRecordStr(record);
        int spellId = record.GetValueTryInt(BattleDescType.spell);
        CSubSpell ss = CSubSpell.Fetcher.GetSubSpellNoCopy(spellId);
        // A missing sub-spell ends the tick at once without running the spell.
        if (ss == null)
        {
            overDeleg();
            return;
        }

        // Same prom-then-dmg fallback as CaculateBuff.
        int dmg = record.GetValueTryInt(BattleDescType.prom);
        if (dmg == 0)
        {
            dmg = record.GetValueTryInt(BattleDescType.dmg);
        }
        
        // HotDoing ticks run as a cure on this role; every other state tick runs as normal damage,
        // both cast on itself.
        if (record.Type == PVELoggerType.HotDoing)
        {
            Window_Battle.Instance.MySpellRunner.Init(spellId, MyRecordHero.UniquePos, MyRecordHero.UniquePos, dmg, DmgResultType.HpCureNormal, overDeleg);
        }
        else
        {
            Window_Battle.Instance.MySpellRunner.Init(spellId, MyRecordHero.UniquePos, MyRecordHero.UniquePos, dmg, DmgResultType.HpDmgNormal, overDeleg);
        }
    }
}
