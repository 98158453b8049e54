/*
 * Plays a battle's spell presentation from a list of damage entries, one spell group at a time.
 * Init groups consecutive entries by spell and attacker through SpellRunnerData, and
 * CheckRunnerList takes the next group from the front of that list. DoSpellRunner looks up the
 * sub-spell and marks the attack phase. The next Update switches to the hit phase, creates action
 * and effect runners for each defender and applies damage to the battle roles. Once every runner
 * reports over, the next group starts, and when none remain the completion delegate from Init is
 * called. A null mCurSpell keeps Update idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能呈现
/// </summary>
public class SpellRunner : MonoBehaviour
{
    private Action mCurOverDel;
    /// <summary>
    /// Groups still to play. CheckRunnerList removes the head of this list each time a group
    /// starts.
    /// </summary>
    private List<SpellRunnerData> mRunnerDataList;
    private SpellRunnerData mCurRunnerData;
    private CSubSpell mCurSpell;

    private List<SpellEffectRunner> mEffectRunnerList= new List<SpellEffectRunner>();
    private List<SpellActionRunner> mActionRunnerList= new List<SpellActionRunner>();
    private float mCurTime;

    private SpellRunnerState mCurState;

    private bool mIsPlayedGethit;

    /// <summary>
    /// Init only prepares the first group; Update drives the playback each frame.
    /// </summary>
    public void Init(List<DmgInfo> dmgList, Action overDel)
    {
        mCurOverDel = overDel;
        List<SpellRunnerData> runnerDataList = SpellRunnerData.InitRunnerDataByDmg(dmgList);
        CheckRunnerList(runnerDataList);
    }

    public void Init(int subSpellId, int atkerId, int defierId, int dmgNum, DmgResultType dmgType, Action overDel)
    {
        // Wraps a single hit as a one-entry damage list, so both overloads share the same path.
        DmgInfo dmgInfo = new DmgInfo(subSpellId, dmgType, dmgNum, atkerId);
        dmgInfo.DefierId= defierId;

        List<DmgInfo> dmgInfoList;
        dmgInfoList = new List<DmgInfo>() { dmgInfo };
        this.Init(dmgInfoList, overDel);
    }


    private void CheckRunnerList(List<SpellRunnerData> runnerDataList)
    {
        mRunnerDataList = runnerDataList;
        mCurSpell = null;
        mEffectRunnerList.Clear();
        mActionRunnerList.Clear();
        mCurTime= 0;

        // An empty list ends playback. The completion delegate runs once and mCurSpell stays null,
        // so Update stops.
        if (runnerDataList.Count == 0)
        {
            if(mCurOverDel!=null)
                mCurOverDel();
            return;
        }
        SpellRunnerData spellRunnerData = runnerDataList[0];
        runnerDataList.RemoveAt(0);
        this.DoSpellRunner(spellRunnerData);
    }

    private void DoSpellRunner(SpellRunnerData curRunnerData)
    {
        mCurRunnerData = curRunnerData;

        mCurState = SpellRunnerState.AttackShowStarted;
        //处理一个技能
        CSubSpell sub = CSubSpell.Fetcher.GetSubSpellNoCopy(curRunnerData.SpellId);
        mCurSpell = sub;
        if (sub == null)
        {
            // An unknown sub-spell id skips straight to the next group by calling CheckRunnerList
            // again.
            this.CheckRunnerList(mRunnerDataList);
            return;
        }
        // Both loops pass showAttack as true, and with that value AddActionRunner and
        // AddEffectRunner add no runners, so both lists stay empty in the attack phase.
        for (int i = 0; i < sub.AttackAction.Length; i++)
        {
            this.AddActionRunner(mCurSpell.AttackAction[i] , mCurRunnerData,true);
        }
        //处理攻击特效
        for (int i = 0; i < sub.AttackEffect.Length; i++)
        {
            this.AddEffectRunner(mCurSpell.AttackEffect[i], string.Empty,mCurRunnerData, true);
        }
    }

    private void Update()
    {
        if(mCurSpell==null)
        {
            return;
        }

        this.mCurTime += Time.deltaTime;
        //播放时候，播放受击动作，特效
 
        if (this.mCurState == SpellRunnerState.AttackShowStarted )
        {
            // The hit phase is set up once, on the first frame after DoSpellRunner.
            this.mCurState = SpellRunnerState.GethitShowStarted;
            mIsPlayedGethit = true;

            //开始播放受击动作   
            for (int i = 0; i < mCurSpell.GethitAction.Length; i++)
            {
                this.AddActionRunner(mCurSpell.GethitAction[i], mCurRunnerData,false);
            }
            //处理被打结算特效
            for (int i = 0; i < mCurSpell.GethitValue.Length && i < mCurSpell.GethitEffect.Length; i++)
            {
                // GethitValue gives the effect name and GethitEffect its source, paired by index
                // up to the shorter array. Lengths 3 and 2 give 2 pairs.
                this.AddEffectRunner(mCurSpell.GethitValue[i], mCurSpell.GethitEffect[i], mCurRunnerData,false);
            }

            //开始在人物身上播放伤害数字 （考虑播放群体）
            Part_BattleRole role = null;
            for (int i = 0; i < mCurRunnerData.DmgList.Count; i++)
            {
                // Damage is shown when the amount is positive, and also for a miss, so a miss
                // appears even with a zero amount.
                if (this.mCurRunnerData.DmgList[i].Num > 0 || this.mCurRunnerData.DmgList[i].ResultType== DmgResultType.HpDmgMiss)//当攻击造成伤害时
                {
                    role = Window_Battle.Instance.GetRoleByUniquePos(this.mCurRunnerData.DmgList[i].DefierId);
                    if (role != null)
                        role.GetDamage(this.mCurRunnerData.DmgList[i].AtkerId, this.mCurRunnerData.DmgList[i]);
                }
                //处理反弹
                if (this.mCurRunnerData.DmgList[i].BlockBackDmg > 0)
                {
                    // Blocked damage is sent back to the attacker as a separate DmgInfo, with the
                    // defender as its source.
                    role = Window_Battle.Instance.GetRoleByUniquePos(this.mCurRunnerData.DmgList[i].AtkerId);
                    if (role != null)
                    {
                        DmgInfo backDmg = DmgInfo.GetBackDmg(this.mCurRunnerData.DmgList[i].DefierId, this.mCurRunnerData.DmgList[i].AtkerId, this.mCurRunnerData.DmgList[i].BlockBackDmg);

                        role.GetDamage(this.mCurRunnerData.DmgList[i].DefierId, backDmg);
                    }
                }

            }
        }

        //受击动作、受击特效都结束后，处理下一个技能呈现
        if (this.mCurState == SpellRunnerState.GethitShowStarted)
        {
            // The checks stop at the first runner not yet over. If no runners exist, the group
            // counts as finished in the same frame its hit phase began.
            bool isOver = true;
            for (int i = 0; i < mActionRunnerList.Count && isOver; i++)
            {
                isOver = this.mActionRunnerList[i].IsOver();
            }
            for (int i = 0; i < mEffectRunnerList.Count && isOver; i++)
            {
                isOver = this.mEffectRunnerList[i].IsOver();
            }
            if (isOver)
            {
                CheckRunnerList(mRunnerDataList);
            }
        }

        // Runners advance after the completion check, so a runner that finishes this frame is
        // detected on the next one.
        for (int i = 0; i < mEffectRunnerList.Count; i++)
        {
            this.mEffectRunnerList[i].Update();
        }
        for (int i = 0; i < mActionRunnerList.Count; i++)
        {
            this.mActionRunnerList[i].Update();
        }
    }

    private void AddActionRunner(string spellActionName, SpellRunnerData curRunnerData, bool showAttack)
    {
        SpellAction act = SpellAction.SpellActionFetcher.GetSpellActionByNoCopy(spellActionName);
        if (act == null)
        {
            return;
        }

        SpellActionRunner runner = new SpellActionRunner();
        //根据伤害的现实类型，来生成

        Part_BattleRole role = Window_Battle.Instance.GetRoleByUniquePos(curRunnerData.AtkerId);
    
        if (showAttack)
        {
        }
        else
        {
            // In the hit phase, one runner is made per damage entry, aimed at that defender, with
            // the attacker as the only other role. An unknown action name adds none.
            for (int i = 0; i < curRunnerData.DmgList.Count; i++)
            {
                runner=new SpellActionRunner();
                runner.Init(act, Window_Battle.Instance.GetRoleByUniquePos(curRunnerData.DmgList[i].DefierId), new List<Part_BattleRole>() { role});
                mActionRunnerList.Add(runner);
            }
        }
    }
    private void AddEffectRunner(string spellEffectName, string effectSource, SpellRunnerData curRunnerData, bool showAttack)
    {
        if (showAttack)
        {
            return;
        }
        else
        {

            //根据伤害的现实类型，来生成
            //跳字类型需要单独处理
            //--受击光效--
            SpellEffect effect = SpellEffect.SpellEffectFetcher.GetSpellEffectByNoCopy(spellEffectName);
            if (effect == null)
            {
                return;
            }

            Part_BattleRole role = Window_Battle.Instance.GetRoleByUniquePos(curRunnerData.AtkerId);
            if (showAttack)
            {
            }
            else
            {
                for (int i = 0; i < curRunnerData.DmgList.Count; i++)
                {
                    // Miss and vampire entries get no hit effect, though their action runners are
                    // still created.
                    if (curRunnerData.DmgList[i].ResultType == DmgResultType.HpDmgMiss || curRunnerData.DmgList[i].ResultType== DmgResultType.HpVampire)//闪避不播放受击特效
                        continue;
                    SpellEffectRunner runner = new SpellEffectRunner();
                    runner.Init(effect, effectSource, Window_Battle.Instance.GetRoleByUniquePos(curRunnerData.DmgList[i].DefierId), new List<Part_BattleRole>() { role});
                    mEffectRunnerList.Add(runner);
                }
            }
        }
    }
    
    public enum SpellRunnerState
    {
        None,
        AttackShowStarted,
        GethitShowStarted,
    }

}

/// <summary>
/// A group of damage entries that share one spell and one attacker, played as a single presentation
/// step.
/// </summary>
public class SpellRunnerData
{
    public int SpellId;
    public int AtkerId;
    public List<DmgInfo> DmgList = new List<DmgInfo>();


    public static List<SpellRunnerData> InitRunnerDataByDmg(List<DmgInfo> dmgList)
    {
        List<SpellRunnerData> runnerList = new List<SpellRunnerData>();
        if (dmgList.Count == 0)
            return runnerList;

        SpellRunnerData curData = null;
        int curSpellId=int.MinValue;
        int curAtkId = int.MinValue;

        for (int i=0;i< dmgList.Count;i++)
        {
            // Only consecutive entries merge: (spell 1, attacker A), (1, A), (2, A), (1, A) gives
            // three groups of 2, 1 and 1 entries. The null check makes the first entry always open
            // a group, whatever the sentinel values.
            if(curData!=null&&curSpellId==dmgList[i].SpellId&&curAtkId==dmgList[i].AtkerId)
            {
                curData.DmgList.Add(dmgList[i]);
            }
            else
            {
                curData = new SpellRunnerData();
                curSpellId = dmgList[i].SpellId;
                curAtkId = dmgList[i].AtkerId;
                curData.SpellId = curSpellId;
                curData.AtkerId = curAtkId;
                curData.DmgList.Add(dmgList[i]);
                runnerList.Add(curData);
            }
        }

        return runnerList;
    }
}
