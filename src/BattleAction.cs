/*
 * Plays back a battle one action at a time. Doing takes the head of the current record's action
 * list and hands it to a role, with mNextDel as the completion callback; that callback calls Doing
 * again. Round, weather, buff and unhandled actions are applied at once and recurse directly. When
 * the list is empty, Doing either starts the end wait (if a winner is known) or sets IsWaitRecord
 * until more records arrive. After a main spell, the caster is sent back before the first action
 * that is not a sub spell, a trigger or damage.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 战斗回放:从 BattleMgr.Instance.CurRecord 的动作队列头逐条取出,交给 Part_BattleRole / Window_Battle 呈现,
/// 一条呈现完(回调)再取下一条。队列空且还没有结果时等后续记录(Window_Battle.StartBattleLog 调 Doing 继续)。
/// </summary>
public class BattleAction
{
    private Dictionary<int, Part_BattleRole> mRoleDict;
    /// <summary>
    /// 放主技能时上前的角色,它的子技能、触发、伤害放完后退回原位
    /// </summary>
    private Part_BattleRole mMainSpellRole;
    private Action mNextDel;

    /// <summary>
    /// 动作已放完,等待后续战报
    /// </summary>
    public bool IsWaitRecord;

    /// <summary>
    /// 跳过或已显示结果后为 true,不再播放
    /// </summary>
    public bool IsOver { get; set; }

    public void Start(Dictionary<int, Part_BattleRole> roleDict)
    {
        mRoleDict = roleDict;
        // Set before the first Doing, so every role callback has a continuation.
        mNextDel = Doing;
        Window_Battle.Instance.SkipTimeDown();
        Doing();
    }

    public void Doing()
    {
        // Cleared on every entry; only the empty-list branch with no winner sets it again.
        IsWaitRecord = false;
        BattleRecordStr record = BattleMgr.Instance.CurRecord;
        if (IsOver || record == null)
        {
            return;
        }

        if (record.ActionList.Count == 0)
        {
            if (record.HasWinner)
            {
                Window_Battle.Instance.StartWaitEnd();
            }
            else
            {
                IsWaitRecord = true;
            }
            return;
        }

        RecordActionStr action = record.ActionList[0];
        PVELoggerType ty = action.Type;
        // The head action stays in the list here. BackMainSpell continues with Doing, which then
        // handles that action with mMainSpellRole already cleared.
        if (mMainSpellRole != null && !ty.IsDoSubSpell() && !ty.IsTriggerSpell() && !BattleRecordStr.IsDmgRecord(ty))
        {
            Part_BattleRole backRole = mMainSpellRole;
            mMainSpellRole = null;
            backRole.BackMainSpell(mNextDel);
            return;
        }
        // The action is removed only after the back-move check, so a pending return never loses an
        // action.
        record.ActionList.RemoveAt(0);

        Window_Battle win = Window_Battle.Instance;
        if (ty == PVELoggerType.RoundStart)
        {
            int round = action.GetValueTryInt(BattleDescType.num);
            win.FreshRound(round);
            foreach (var kv in mRoleDict)
            {
                // 换人后旧的 UniquePos 仍指向同一个角色,只算当前在场的
                if (kv.Value.gameObject.activeSelf && kv.Key == kv.Value.MyRecordHero.UniquePos)
                {
                    kv.Value.MyData.RoundFresh();
                    kv.Value.FreshBuffItem();
                }
            }
            // The speed-up is shown on every round from the threshold on, not only on the round
            // that crosses it.
            if (round >= GameConstUtils.num_battle_up_speed_round)
            {
                win.ShowUpSpeed();
            }
            win.AppendRecordStr(action);
            // Immediate actions recurse directly, so a long run of them deepens the call stack
            // until an action with a callback is reached.
            Doing();
            return;
        }
        if (ty == PVELoggerType.WeatherChange)
        {
            win.FreshWeather(action.GetValueTryInt(BattleDescType.weather));
            win.AppendRecordStr(action);
            Doing();
            return;
        }

        Part_BattleRole self = win.GetRoleByUniquePos(action.GetValueTryInt(BattleDescType.self));
        // An action naming an unknown role is logged and skipped rather than stopping playback.
        if (self == null)
        {
            TDebug.LogErrorFormat("战报角色不存在:{0},{1}", ty, action.GetValueTryInt(BattleDescType.self));
            win.AppendRecordStr(action);
            Doing();
            return;
        }

        int aim = action.GetValueTryInt(BattleDescType.aim);
        if (ty.IsMainSpell())
        {
            // Remembered so that its return move plays once the follow-up sub spells, triggers and
            // damage have finished.
            mMainSpellRole = self;
            self.DoMainSpell(action, mNextDel);
        }
        else if (ty.IsTriggerSpell())
        {
            self.TriggerSpell(action, mNextDel);
        }
        else if (ty.IsDoSubSpell())
        {
            self.DoSubSpell(action, mNextDel);
        }
        else if (ty == PVELoggerType.HotDoing || ty == PVELoggerType.StateDoing)
        {
            self.OnStateBy(action, mNextDel);
        }
        else if (ty == PVELoggerType.BuffDoing)
        {
            // A buff tick passes no callback, so playback continues at once.
            self.CaculateBuff(action, null);
            win.AppendRecordStr(action);
            Doing();
        }
        else if (ty == PVELoggerType.HeroDown)
        {
            // The remaining-match display is refreshed after the down animation, and only then
            // does playback continue.
            self.HeroDown(action, aim, delegate
            {
                win.FreshMatchRemain();
                Doing();
            });
        }
        else if (ty == PVELoggerType.HeroUp)
        {
            self.HeroUp(action, aim, mNextDel);
        }
        else
        {
            win.AppendRecordStr(action);
            Doing();
        }
    }

    /// <summary>
    /// 播放完且有结果时由 Window_Battle.EndWaitCor 调用:显示结果
    /// </summary>
    public void End()
    {
        // This guard means repeated calls show the result only once.
        if (IsOver)
        {
            return;
        }
        IsOver = true;
        // With no winner, GetWinnerFlag returns -1, which maps to Fail like 0 does.
        Window_Battle.Instance.ShowBattleEnd(BattleMgr.Instance.GetWinnerFlag() == 1 ? BattleResultType.Win : BattleResultType.Fail, BattleMgr.Instance.GetBattleGoodsList());
    }
}
