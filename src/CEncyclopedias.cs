using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致，这是百科全书表 </summary>
public class CEncyclopedias : DescObject
{
    #region Serializable

    public string Pic { get; private set; }
    /// <summary> 功能的唯一ID1 </summary>
    public FuncEnum OnlyId { get; private set; }
    /// <summary> 页签 </summary>
    public int Page { get; private set; }
    /// <summary> true是目录，false是正文 </summary>
    public bool Catalog { get; private set; }
    /// <summary> 排序，小的在新才靠前 </summary>
    public int Sort { get; private set; }

    /// <summary>
    /// Fields are read in stream order, not property order: three Int16 values, then a bool, then
    /// the picture string.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        OnlyId = (FuncEnum)ios.ReadInt16();
        Page = ios.ReadInt16();
        Sort = ios.ReadInt16();
        Catalog = ios.ReadBoolean();
        Pic = NetUtils.ReadUTF(ios);
    }

    #endregion

    # region Public

    static ICEncyclopediasFetcher mFetcher = null;

    public static ICEncyclopediasFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    /// <summary>
    /// Values are stored as Int16 in the data, so adding entries keeps existing numbers unchanged.
    /// </summary>
    public enum FuncEnum
    {
        None = 0,
        MainLobby = 1,  // 主界面
        RecruitHero = 2,    // 招募英雄
        FeedHero = 3,   // 喂食英雄
        Transfer = 4,   //  转生
        Train = 5,  // 入职训练
        Kitchen = 6,    // 烧烤艺术
        Farm = 7,   // 农场改善计划
        Travel = 8, // 王国旅行
        TravelEvent = 9,  // 旅行事件
        PrestigeQuest = 10, // 选拔护卫
        HeroAttr = 11,  // 基础数值
        ActiveSpell = 12,   // 主动技能
        PassiveSpell = 13,  // 被动技能
        CareerPassive = 14, // 职业被动
        BattleBuff = 15,    // 战斗Buff
        Wealther = 16,  // 天气
        GradeRace = 17, // 创业大赛-晋级赛
        CupRaceList = 18, // 创业大赛-锦标赛总介绍
        DoubleRace = 19,    // 创业大赛-赛场介绍
        CupRace = 20, // 创业大赛-锦标赛结算
        Work = 21,  // 工作
        Expedition = 22,    // 远征
        TrainSp = 23,    // 集体训练
        Tower = 24, // 爬塔
        #region 外勤
        FaMu = 25,    // 伐木
        WaKuang = 26,    // 挖矿
        ZhaoGong = 27,    // 招工
        XiaoZhiShi = 28,    // 小知识
        ZhuangShiWu = 29, // 装饰物
        #endregion

        GradeRaceRule = 30, // 创业大赛-晋级赛规则简介

    }

    #endregion
}
