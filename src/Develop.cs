/*
 * Holds the player's hero development state, decoded from a binary stream, and derives
 * time-recovered values from it. ReadFrom fills team levels, travel stamina, the developing hero
 * list and level-up condition costs. GetCurStamina and GetCurRecruit add recovery computed by
 * GameUtils.GetRecoverTime to the stored counts. SpellBookRecover prices the recovery of a waiting
 * passive from a per-attempt diamond table.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class DevelopAccessor
{
    public List<int> DevelopHeroList = new List<int>();
    /// <summary>
    /// 最高团队等级
    /// </summary>
    public int MaxTeamLevel;
    /// <summary>
    /// 历史的团队等级
    /// </summary>
    public int HistoryTeamLv;
    /// <summary>
    /// 招募更新时间
    /// </summary>
    public long RecruitLastFreshTime;
    /// <summary>
    /// 上次招募的次数
    /// </summary>
    public int RecruitNum;
    /// <summary>
    /// 探险体力
    /// </summary>
    public int TravelStamina;
    /// <summary>
    /// 探险最后一次更新体力时间
    /// </summary>
    public long TravelLastStaminaTime;

    public CareerTransfer CareerTransfer = new CareerTransfer();
    /// <summary>
    /// 当前开启的任务
    /// </summary>
    public int CurTaskMap;

    /// <summary>
    /// 探险进度
    /// </summary>
    public TravelProgressInfo TravelProgressInfo = new TravelProgressInfo();
    /// <summary>
    /// 升级条件  有则消耗
    /// <typeIndex,cost>
    /// </summary>
    public Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int> ConditionMap = new Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int>();

    /// <summary>
    /// 探险是否初始化
    /// </summary>
    public bool IsTravelInit;
    public bool IsInit;

    public PrestigeQuestProgress PrestigeQuest = new PrestigeQuestProgress();
    public bool IsPrestigeQuestInit;
    /// <summary>
    /// 特殊事件完成进度,按CTravelSpecEvent.Sort置位
    /// </summary>
    public TBigInteger SpecialQuestBinary = new TBigInteger();

    /// <summary>
    /// Reads fields in wire order. Recruit data, CareerTransfer, task, travel progress, prestige
    /// and special quest fields are not touched here.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        MaxTeamLevel = ios.ReadByte();
        HistoryTeamLv = ios.ReadByte();

        TravelStamina = ios.ReadInt32();
        TravelLastStaminaTime = ios.ReadInt64();

        DevelopHeroList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int16);

        //消耗物品
        int types = ios.ReadByte();
        ConditionMap = new Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int>();
        for (int i = 0; i < types; i++)
        {
            // Arguments are evaluated left to right, so the byte key is read before its Int32
            // cost. Add throws if a type repeats in the stream.
            ConditionMap.Add((CTeamLevelUp.TeamLevelConditionEnum)ios.ReadByte(), ios.ReadInt32());
        }
    }

    /// <summary>
    /// Checks by hero position, as stored in DevelopHeroList.
    /// </summary>
    public bool IsHeroInDevelop(int heroPos)
    {
        return DevelopHeroList.Contains(heroPos);
    }
    /// <summary>
    /// Returns 0 when the condition is absent, since TryGetValue sets the default value over the
    /// preset -1; the callers show it as progress, e.g. 0/3.
    /// </summary>
    public int GetTeamLevelUpCondition(CTeamLevelUp.TeamLevelConditionEnum type)
    {
        int value = -1;
        ConditionMap.TryGetValue(type, out value);
        return value;
    }
    /// <summary>
    /// Tests the bit for this sort in SpecialQuestBinary.
    /// </summary>
    public bool IsSpecialEventFinish(int sort)
    {
        return SpecialQuestBinary.IsTrueInLayer(sort);
    }
    /// <summary>
    /// 获取当前折算后的招募次数,同体力按时间恢复,不超过上限
    /// </summary>
    public int GetCurRecruit()
    {
        int recoverNum = 0;
        GameUtils.GetRecoverTime(RecruitLastFreshTime, GameConstUtils.time_recover_recruit_hero, out recoverNum);
        // Recovery is capped at the configured maximum, but the Max below keeps a stored count
        // that is already above the cap. Example: cap 5, stored 2 and 2 recovered gives 4; stored
        // 7 and 2 recovered stays 7.
        int fixNum = Mathf.Min(GameConstUtils.max_recruit_hero_num, RecruitNum + recoverNum);
        return Mathf.Max(fixNum, RecruitNum);
    }
    /// <summary>
    /// 获取当前折算后的体力
    /// </summary>
    public int GetCurStamina()
    {
        // Same rule as GetCurRecruit: recovery stops at the stamina cap, and a stored value above
        // the cap is never lowered.
        int recoverStamina = 0;
        int maxStamina = GameConstUtils.max_travel_stamina;
        GameUtils.GetRecoverTime(TravelLastStaminaTime, GameConstUtils.time_recover_travel_stamina, out recoverStamina);
        int fixStamina =  Mathf.Min(maxStamina, TravelStamina + recoverStamina);
        return Mathf.Max(fixStamina, TravelStamina);
    }
}

/// <summary>
/// 等待恢复的被动状态
/// </summary>
public class SpellBookRecover
{
    public int HeroPos;
    public int SpellBookIdx;
    public int Num;//恢复的次数 计费
    public int PlotPos;
    /// <summary>
    /// Wire order differs from declaration order: plot position and count are bytes, then hero
    /// position and book index are Int32 values.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        PlotPos = ios.ReadByte();
        Num = ios.ReadByte();
        HeroPos = ios.ReadInt32();
        SpellBookIdx = ios.ReadInt32();
    }
    /// <summary>
    /// 返回可以立即恢复的被动消耗
    /// </summary>
    /// <returns></returns>
    public int GetRecoverDiamond()
    {
        int diamondCost = 0;
        int[] costDiamond = GameConstUtils.array_passive_recover_cost_diamond;
        // Each recovery costs the table entry at index Num; once Num reaches the table length the
        // last entry is charged. Example: table length 3 and Num 5 costs the entry at index 2.
        if (Num >= costDiamond.Length)
        {
            diamondCost = costDiamond[costDiamond.Length - 1];
        }
        else
        {
            diamondCost = costDiamond[Num];
        }
        return diamondCost;
    }
    /// <summary>
    /// 等待恢复的被动编号
    /// </summary>
    /// <returns></returns>
    public CSpellBook.SpellBookEnum GetRecoverBookEnum()
    {
        var cBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(SpellBookIdx);
        // An unknown book index gives SpellBookEnum.None.
        if (cBook == null) return CSpellBook.SpellBookEnum.None;
        return cBook.Type;
    }
}
