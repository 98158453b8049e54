/*
 * Receives battle records from the server, keeps the one being played in CurRecord, and opens the
 * battle window. EnterPVE starts a battle. Log and result snapshots are appended only when their
 * BattleIdx matches, and they resume playback when the window is showing. Replays collect split
 * packets per BattleIdx, then parse one start record and one end record and play them as a single
 * battle. Timescale is the product of two static factors. End callbacks are cleared before they
 * are invoked, so each fires once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 战斗管理:收服务器的战报(S2C_EnterPVE 开始,SnapshotBattleLog 追加动作,SnapshotBattleResult 带结果),
/// 打开 Window_Battle 回放;录像重播;战斗结束回调。战报字节布局见 BattleRecordStr。
/// </summary>
public class BattleMgr : MonoBehaviour
{
    /// <summary>
    /// 队伍号:1 为挑战者,2 为防御者
    /// </summary>
    public const int ChallengerTeam = 1;
    /// <summary>
    /// Used as the team number when the defier team is read from the record bytes.
    /// </summary>
    public const int DefierTeam = 2;
    /// <summary>
    /// UniquePos = 队伍号 * DefierStartUniquePos + 队内位置;须为 BattleRecordTeam.max_team_member 的倍数
    /// </summary>
    public const int DefierStartUniquePos = 100;

    /// <summary>
    /// Both factors start at 1, so Time.timeScale stays 1 until one of them is changed.
    /// </summary>
    private static float mPlayTimeScale = 1f;
    private static float mPlayTimeRatio = 1f;

    /// <summary>
    /// 播放速度(加速),即 Time.timeScale(再乘 PLAY_TIME_RATIO)
    /// </summary>
    public static float PLAY_TIME_SCALE
    {
        get { return mPlayTimeScale; }
        set
        {
            mPlayTimeScale = value;
            // Each setter recomputes from both factors; e.g. speed 2 with ratio 0.5 gives
            // timeScale 1.
            Time.timeScale = mPlayTimeScale * mPlayTimeRatio;
        }
    }

    public static float PLAY_TIME_RATIO
    {
        get { return mPlayTimeRatio; }
        set
        {
            mPlayTimeRatio = value;
            Time.timeScale = mPlayTimeScale * mPlayTimeRatio;
        }
    }

    /// <summary>
    /// 录像字节,按 BattleIdx(S2C_ReplayBattle 分包拼接)
    /// </summary>
    public static Dictionary<int, BattleReport> BattleReportDic = new Dictionary<int, BattleReport>();

    /// <summary>
    /// Accumulates replay bytes across split packets until the last one arrives.
    /// </summary>
    public class BattleReport
    {
        public List<byte> ByteList = new List<byte>();
    }

    private static BattleMgr mInstance;
    public static BattleMgr Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Null when no battle is loaded. BattleAction reads and consumes its action list.
    /// </summary>
    public BattleRecordStr CurRecord;
    private Action<int> mPveEndCallback;
    private Action mSimpleBattleEndCallback;

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        // Registered in Start, so GameClient.Instance must already exist by then.
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.EnterPVE, S2C_EnterPVE);
        GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.ReplayBattle, S2C_ReplayBattle);
        GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotBattleLog, SnapshotBattleLog);
        GameClient.Instance.RegisterNetCodeHandlerSnap(SnapshotEnum.SnapshotBattleResult, SnapshotBattleResult);
    }

    private void S2C_EnterPVE(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_EnterPVE>(SymmetricEnum.EnterPVE, ios);
        StartBattle(msg.BattleStr, false);
    }

    private void SnapshotBattleLog(BinaryReader ios)
    {
        var msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotBattleLog>(SnapshotEnum.SnapshotBattleLog, ios);
        AppendRecord(msg.Record);
    }

    private void SnapshotBattleResult(BinaryReader ios)
    {
        var msg = MessageBridge.Instance.GetPacket_Snapshot<SnapshotPacket.SnapshotBattleResult>(SnapshotEnum.SnapshotBattleResult, ios);
        AppendRecord(msg.Record);
    }

    /// <summary>
    /// 后续战报接到当前战斗上,播放在等待时继续
    /// </summary>
    private void AppendRecord(BattleRecordStr record)
    {
        // Drops snapshots that belong to another battle, or that arrive when no battle is current.
        if (CurRecord == null || CurRecord.BattleIdx != record.BattleIdx)
        {
            TDebug.LogWarningFormat("不是当前战斗的战报:{0}", record.BattleIdx);
            return;
        }
        CurRecord.AppendRecord(record);
        // Actions are appended even when the window is closed; only the resume is skipped.
        if (Window_Battle.IsBattleShowing)
        {
            Window_Battle.Instance.StartBattleLog();
        }
    }

    private void StartBattle(BattleRecordStr record, bool isReplay)
    {
        CurRecord = record;
        // Each new battle starts at normal speed.
        PLAY_TIME_SCALE = 1f;
        UIRootMgr.Instance.OpenWindow<Window_Battle>(WinName.Window_Battle).OpenWindow(isReplay);
    }

    /// <summary>
    /// 向服务器要录像,收齐后回放
    /// </summary>
    public void ReplayBattle(int battleIdx, PVESaveEnum saveEnum)
    {
        // A fresh buffer discards bytes left from an earlier request for the same battle.
        BattleReportDic[battleIdx] = new BattleReport();
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ReplayBattle(true, battleIdx, saveEnum), true);
    }

    private void S2C_ReplayBattle(BinaryReader ios)
    {
        var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_ReplayBattle>(SymmetricEnum.ReplayBattle, ios);
        BattleReport report;
        // Packets for a battle that was not requested still get their own buffer.
        if (!BattleReportDic.TryGetValue(msg.BattleIdx, out report))
        {
            report = new BattleReport();
            BattleReportDic[msg.BattleIdx] = report;
        }
        report.ByteList.AddRange(msg.BattleReportBytes);
        // 分包时等最后一包
        if (msg.IsByteSplit && !msg.IsByteEnd)
        {
            return;
        }
        UIRootMgr.Instance.IsLoading = false;
        // When NeedEnter is false, the bytes stay in BattleReportDic and no battle opens.
        if (!msg.NeedEnter)
        {
            return;
        }

        // 录像 = 一条 ConstainStart 记录 + 一条 ContainEnd 记录
        BattleRecordStr record = new BattleRecordStr();
        BattleRecordStr endRecord = new BattleRecordStr();
        // Both records are read in sequence from one stream; the end record starts where the start
        // record stops.
        using (BinaryReader reader = new BinaryReader(new MemoryStream(report.ByteList.ToArray())))
        {
            record.ReadFrom(reader, BattleRecordStr.RecordType.ConstainStart, (short)SymmetricEnum.ReplayBattle);
            endRecord.ReadFrom(reader, BattleRecordStr.RecordType.ContainEnd, (short)SymmetricEnum.ReplayBattle);
        }
        // Merging queues the end record's actions after the start record's actions and takes the
        // result from the end record.
        record.AppendRecord(endRecord);
        StartBattle(record, true);
    }

    /// <summary>
    /// -1 还没有结果,1 挑战者胜,0 挑战者败
    /// </summary>
    public int GetWinnerFlag()
    {
        if (CurRecord == null || !CurRecord.HasWinner)
        {
            return -1;
        }
        return CurRecord.Winner ? 1 : 0;
    }

    public List<GoodsDrop> GetBattleGoodsList()
    {
        if (CurRecord == null)
        {
            return null;
        }
        return CurRecord.GoodsList;
    }

    /// <summary>
    /// 关闭战斗时移除当前战报;resetTimeScale 时播放速度回到 1
    /// </summary>
    public void RemoveCurRecord(bool resetTimeScale)
    {
        // After this, GetWinnerFlag returns -1 and GetBattleGoodsList returns null until a new
        // battle starts.
        CurRecord = null;
        if (resetTimeScale)
        {
            PLAY_TIME_SCALE = 1f;
        }
    }

    /// <summary>
    /// 战斗窗口关闭:回调一次 SetPveEndCallback 设置的结束回调,参数为 (int)BattleResultType
    /// </summary>
    public void BattleEnd(BattleResultType result)
    {
        // The field is cleared before the call. A callback that sets a new end callback keeps it,
        // and a second BattleEnd with no new callback does nothing.
        Action<int> del = mPveEndCallback;
        mPveEndCallback = null;
        if (del != null)
        {
            del((int)result);
        }
    }

    public void SetPveEndCallback(Action<int> del)
    {
        // Replaces any earlier callback that has not fired yet.
        mPveEndCallback = del;
    }

    public void SetSimpleBattleEndCallback(Action del)
    {
        mSimpleBattleEndCallback = del;
    }

    /// <summary>
    /// 简易战斗(Window_SimpleBattle)看完:回调一次
    /// </summary>
    public void SimpleBattleEnd()
    {
        // Cleared before invoking, with the same one-shot rule as BattleEnd.
        Action del = mSimpleBattleEndCallback;
        mSimpleBattleEndCallback = null;
        if (del != null)
        {
            del();
        }
    }
}
