using System.Collections.Generic;
using System.IO;

/// <summary>
/// 战斗记录(服务器算好的战斗,客户端只回放)。字节布局,整数为小端,string 为 NetUtils.ReadUTF(UInt16 字节数 + UTF-8):
///
///   int32   BattleIdx                          每种 RecordType 都有,用来对上当前战斗
///   -- 仅 ConstainStart (S2C_EnterPVE) --
///   byte    SceneType (PVESceneType)
///   byte    MyBattleType (BattleType)
///   int32   CBattleSetting 的 Idx
///   team    ChallengerTeam (队伍号 BattleMgr.ChallengerTeam = 1)
///   team    DefierTeam     (队伍号 BattleMgr.DefierTeam = 2)
///   -- 每种 RecordType 都有 --
///   uint16  动作条数,每条 (RecordActionStr):
///           byte   Type (PVELoggerType)
///           byte   DescType (CPVEDialogue.DescType,0 = 静默,不进战斗日志)
///           byte   值个数,每个: byte BattleDescType + string 值
///   -- 仅 ContainEnd (SnapshotBattleResult) --
///   bool    Winner (true = 挑战者胜)
///   byte    掉落个数,每个 GoodsDrop: byte LootType + int32 Idx + int32 数量
///   byte    个数,每个: int32 UniquePos + int32 伤害量 (HeroDamageDict)
///   byte    个数,每个: int32 UniquePos + int32 治疗量 (HeroCureDict)
///
///   team (BattleRecordTeam.ReadFrom): string TeamName, byte DeadHeroNum,
///        byte 个数 + 每个 byte 位置 (CurJoinTeamPos,上场的 PosInTeam), byte 英雄数 + 英雄, string ExtendString
///   英雄 (BattleRecordHero.ReadFrom,PosInTeam 为读入顺序 0..n-1): int32 HeroIdx, byte 字节数 + UTF-8 Name,
///        byte HeroType (PVEHeroType), int32 BookCareer, int32 Hp, int32 MaxHp
///   UniquePos = 队伍号 * BattleMgr.DefierStartUniquePos + PosInTeam。
///
/// 回放字节 (S2C_ReplayBattle 拼接后,BattleReportDic 保存的也是它) = 一条 ConstainStart 记录 + 一条 ContainEnd 记录。
/// </summary>
public class BattleRecordStr
{
    public enum RecordType
    {
        ConstainStart,
        OnlyAction,
        ContainEnd,
    }

    public int BattleIdx;
    public PVESceneType SceneType;
    public BattleType MyBattleType;
    public CBattleSetting MyBattleSetting;
    public BattleRecordTeam ChallengerTeam;
    public BattleRecordTeam DefierTeam;

    /// <summary>
    /// 待播放的动作,BattleAction 从头取
    /// </summary>
    public List<RecordActionStr> ActionList = new List<RecordActionStr>();

    public bool HasWinner;
    /// <summary>
    /// true 为挑战者胜
    /// </summary>
    public bool Winner;
    public List<GoodsDrop> GoodsList = new List<GoodsDrop>();
    public Dictionary<int, int> HeroDamageDict = new Dictionary<int, int>();
    public Dictionary<int, int> HeroCureDict = new Dictionary<int, int>();

    public void ReadFrom(BinaryReader ios, RecordType type, short netCode)
    {
        BattleIdx = ios.ReadInt32();
        if (type == RecordType.ConstainStart)
        {
            SceneType = (PVESceneType)ios.ReadByte();
            MyBattleType = (BattleType)ios.ReadByte();
            MyBattleSetting = CBattleSetting.Fetcher.GetCBattleSettingNoCopy(ios.ReadInt32());
            ChallengerTeam = new BattleRecordTeam();
            ChallengerTeam.ReadFrom(BattleMgr.ChallengerTeam, ios);
            DefierTeam = new BattleRecordTeam();
            DefierTeam.ReadFrom(BattleMgr.DefierTeam, ios);
        }

        int actionNum = ios.ReadUInt16();
        for (int i = 0; i < actionNum; i++)
        {
            RecordActionStr action = new RecordActionStr();
            action.ReadFrom(ios);
            ActionList.Add(action);
        }

        if (type == RecordType.ContainEnd)
        {
            HasWinner = true;
            Winner = ios.ReadBoolean();
            GoodsList = GoodsDrop.SerializeList(ios);
            ReadDict(ios, HeroDamageDict);
            ReadDict(ios, HeroCureDict);
        }
        TDebug.LogFormat("读取战报 code:{0} type:{1} battleIdx:{2} actions:{3}", netCode, type, BattleIdx, actionNum);
    }

    private static void ReadDict(BinaryReader ios, Dictionary<int, int> dict)
    {
        int num = ios.ReadByte();
        for (int i = 0; i < num; i++)
        {
            int uniquePos = ios.ReadInt32();
            dict[uniquePos] = ios.ReadInt32();
        }
    }

    /// <summary>
    /// 接上后续的记录(SnapshotBattleLog / SnapshotBattleResult):动作排到队尾,带结果的一并取结果
    /// </summary>
    public void AppendRecord(BattleRecordStr record)
    {
        ActionList.AddRange(record.ActionList);
        if (record.HasWinner)
        {
            HasWinner = true;
            Winner = record.Winner;
            GoodsList = record.GoodsList;
            HeroDamageDict = record.HeroDamageDict;
            HeroCureDict = record.HeroCureDict;
        }
    }

    /// <summary>
    /// 取出并移除队头连续的伤害记录(子技能之后的伤害、吸血行)
    /// </summary>
    public List<RecordActionStr> GetAndRemoveNextAllDmg()
    {
        List<RecordActionStr> list = new List<RecordActionStr>();
        while (ActionList.Count > 0 && IsDmgRecord(ActionList[0].Type))
        {
            list.Add(ActionList[0]);
            ActionList.RemoveAt(0);
        }
        return list;
    }

    public static bool IsDmgRecord(PVELoggerType ty)
    {
        return ty.GetDmgDialogueTy() >= 0 && !ty.IsDoSubSpell() && ty != PVELoggerType.HotDoing;
    }
}
