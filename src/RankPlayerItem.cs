/*
 * Defines ranking rows that are read from a stream in three layouts (normal player, NPC, double
 * race), and a subclass that adds win and fail counts. Each subclass reader calls the base reader
 * first and then reads its two counts, so the base field order must stay fixed. It also holds a
 * compact battle record, which resolves names by participant type and expands its process keys
 * into BattleProcess objects on first request.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 排行玩家基类
/// </summary>
public class RankPlayerItem {
    public int Idx;//角色Idx
    public string Name;//名称
    public int TitleIconIdx; // 玩家称号 
    public bool IsVip;//vip
    public int Rank;//排行
    public int Num;// 声望值/武功值 积分值
    public RankPlayerItem() { }
    /// <summary>
    /// Copies all six fields; the subclass copy constructor builds on it.
    /// </summary>
    public RankPlayerItem(RankPlayerItem item) {
        Idx = item.Idx;
        Name = item.Name;
        TitleIconIdx = item.TitleIconIdx;
        IsVip = item.IsVip;
        Rank = item.Rank;
        Num = item.Num;
    }
    /// <summary>
    /// 读取幻境历练数据
    /// </summary>
    public virtual void ReadDoubleRacePlayerForm(BinaryReader ios) {
        Idx = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
        // The double race layout carries no VIP, title or rank, and Num is a single byte (0–255).
        Num = ios.ReadByte();
    }

    /// <summary>
    /// 读取正常玩家数据
    /// </summary>
    public virtual void ReadPlayerFrom(BinaryReader ios) {
        Idx = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
        IsVip = ios.ReadBoolean();
        TitleIconIdx = ios.ReadInt32();
        Rank = ios.ReadInt32();
        Num = ios.ReadInt32();
    }
    /// <summary>
    /// 读取npc数据
    /// </summary>
    public virtual void ReadNpcFrom(BinaryReader ios) {
        Idx = ios.ReadInt32();
        // The NPC layout has no name, and Num is 16-bit. Name stays null until CreateNpcPlayerItem
        // sets it.
        Num = ios.ReadInt16();
    }
}
/// <summary>
/// 排行玩家基类(立志&武斗)
/// </summary>
public class RankPlayerItemWinFailNum : RankPlayerItem {
    public int WinNum;//连胜扬名
    public int FailNum;// 连败败局
    public RankPlayerItemWinFailNum() { }
    public RankPlayerItemWinFailNum(RankPlayerItemWinFailNum item) : base(item) {
        WinNum = item.WinNum;
        FailNum = item.FailNum;
    }
    /// <summary>
    /// 读取正常玩家数据
    /// </summary>
    public override void ReadPlayerFrom(BinaryReader ios) {
        base.ReadPlayerFrom(ios);
        // The counts are 16-bit and follow the base fields.
        WinNum = ios.ReadInt16();
        FailNum = ios.ReadInt16();
    }

    /// <summary>
    /// 读取npc数据
    /// </summary>
    public override void ReadNpcFrom(BinaryReader ios) {
        base.ReadNpcFrom(ios);
        WinNum = ios.ReadInt16();
        FailNum = ios.ReadInt16();
    }
    /// <summary>
    /// 读取幻境历练数据
    /// </summary>
    public override void ReadDoubleRacePlayerForm(BinaryReader ios) {
        base.ReadDoubleRacePlayerForm(ios);
        // In the double race layout the counts are single bytes.
        WinNum = ios.ReadByte();
        FailNum = ios.ReadByte();
    }

    //创造一个NPC PlayerItem
    public static RankPlayerItemWinFailNum CreateNpcPlayerItem(RankPlayerItemWinFailNum item, string name) {
        // Changes and returns the same instance that was passed in, without making a copy.
        item.Name = name;
        item.IsVip = false;
        item.TitleIconIdx = 0;
        return item;
    }
}
/// <summary>
/// 简易对战数据
/// </summary>
public class SimpleBattleData {
    //-------------------------Ios传进来的数据----------------------------------
    public int AtkerIdx;//攻击方的idx，为玩家idx，为npcIdx
    public PVEHeroType AtkHeroEnum;//进攻者玩家或者是怪物类型
    private string Atker;//进攻者玩家或者是怪物，为Ios的NPC名称格式特殊
    public int DefierIdx;//防御方的idx，为玩家idx，为npcIdx
    public PVEHeroType DefierHeroEnum;//防守者玩家或者是怪物类型
    private string Defier;//防守者玩家或者是怪物，为Ios的NPC名称格式特殊

    public bool Result;//比赛结果
    public int BattleIdx;//战斗IDx
    public int BattleSettingIdx; //战场设置ID

    public List<int> AtkerHeros = new List<int>();//攻方4-5个英雄ID
    public List<int> DefierHeros = new List<int>();//防方4-5个英雄ID
    public List<int> ProcessKeys = new List<int>();//战斗流程筛选Key
    private List<BattleProcess> mBattleProcessList = new List<BattleProcess>();//战斗流程

    public void ReadFrom(BinaryReader ios) {
        Result = ios.ReadBoolean();
        BattleIdx = ios.ReadInt32();
        BattleSettingIdx = ios.ReadInt32();
        AtkHeroEnum = (PVEHeroType)ios.ReadByte();
        DefierHeroEnum = (PVEHeroType)ios.ReadByte();
        AtkerIdx = ios.ReadInt32();
        DefierIdx = ios.ReadInt32();
        Atker = NetUtils.ReadUTF(ios);
        Defier = NetUtils.ReadUTF(ios);
        AtkerHeros = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        DefierHeros = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        ProcessKeys = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        // Clearing the cache makes GetBattleProcess rebuild from the new keys.
        mBattleProcessList = new List<BattleProcess>();
    }

    //用BattleSettingID来获取玩家名称
    public string GetAtkerName(int battleSetting) {
        // A player gets the raw name. A monster whose name contains the name_npc marker also keeps
        // its raw name, while other monsters take the name of the battle setting given as the
        // argument, not BattleSettingIdx. Any other type gives an empty string.
        if (AtkHeroEnum == PVEHeroType.Player) { return Atker; }
        // 如果是门派英雄或者掌门英雄，直接取名称
        if (AtkHeroEnum == PVEHeroType.Monster) {
            // 如果是NPC，要根据NPCServerName来获取名称
            if (Atker.Contains(GameConstUtils.name_npc)) {
                //如果是NPC,处理一下名字
                return Atker;
            } else { //取战场限制名称
                return CBattleSetting.GetName(battleSetting);
            }
        }
        return string.Empty;
    }
    public string GetDefierName(int battleSetting) {
        // The defender side follows the same rules as GetAtkerName.
        if (DefierHeroEnum == PVEHeroType.Player) { return Defier; }
        if (DefierHeroEnum == PVEHeroType.Monster) {
            // 如果是NPC，要根据NPCServerName来获取名称
            if (Defier.Contains(GameConstUtils.name_npc)) {
                //如果是NPC,处理一下名字
                return Defier;
            } else { //取战场限制名称
                return CBattleSetting.GetName(battleSetting);
            }
        }
        return string.Empty;
    }

    public List<BattleProcess> GetBattleProcess() {
        // The list is rebuilt whenever it is empty, so a record with no keys builds a new empty
        // list on every call.
        if (mBattleProcessList == null || mBattleProcessList.Count == 0) {
            mBattleProcessList = new List<BattleProcess>();
            for (int i = 0; i < ProcessKeys.Count; i++) {
                mBattleProcessList.Add(BattleProcess.GetProcess(ProcessKeys[i]));
            }
        }
        return mBattleProcessList;
    }
}
/// <summary>
/// 战斗流程
/// </summary>
public class BattleProcess {
    public int AtkerHp; // 攻击方生命比例 0 - 1000
    public int DefierHp;// 防守方生命比例 0 - 1000
    public int DeadHero; // 死亡英雄 小于50 攻击方 大于50 防守方

    public int GetDeadHero(out bool isAtk) {
        // DeadHero 53 gives isAtk false and hero 3; DeadHero 12 gives isAtk true and hero 12.
        isAtk = DeadHero < 50;
        return DeadHero % 50;
    }

    public static BattleProcess GetProcess(int processKey) {
        BattleProcess bp = new BattleProcess();
        // The key packs three fields as decimal digit groups. For example, 53450780 gives DeadHero
        // 53 (a defender hero), AtkerHp 450 and DefierHp 780.
        bp.DeadHero = processKey / 1000000;
        bp.AtkerHp = (processKey % 1000000) / 1000;
        bp.DefierHp = processKey % 1000;
        return bp;
    }




}
