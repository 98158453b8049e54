/*
 * Defines achievement configuration records and decides whether a player may claim an
 * achievement's next tier. CAchievement is filled by Serialize from a binary stream. It pairs a
 * condition kind and a parameter with per-tier thresholds in ConValue. Achieve holds the values a
 * screen shows for one achievement. Its static GetAchieveCanGetReward reads the player's live
 * counter for the condition kind through PlayerPrefsBridge.Instance and compares it with the next
 * tier's threshold. GetAchievementKey packs a condition kind and a parameter into one number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CAchievement : DescObject
{
    private static ICAchievementFetcher mFetcher;
    public CAchievement()
    {
    }

    /// <summary>
    /// Serialize reads the condition kind from a single byte, so stored values can run from 0 to
    /// 255, though only 0 to 43 are named here.
    /// </summary>
    public enum ConEnum
    {
        None = 0,
        /// <summary>
        /// 种植累计数量
        /// </summary>
        FoodPlant = 1,
        /// <summary>
        /// 种植菜谱等级
        /// </summary>
        PlantLevel = 2,
        /// <summary>
        /// 种植突发事件次数
        /// </summary>
        PlantEvent = 3,
        /// <summary>
        /// 烹饪累计数量
        /// </summary>
        Cook = 4,
        /// <summary>
        /// 厨房等级
        /// </summary>
        KitchenLevel = 5,
        /// <summary>
        /// 获得菜谱的binary值
        /// </summary>
        FoodBinary = 6,
        /// <summary>
        /// 烹饪突发事件次数
        /// </summary>
        CookEvent = 7,
        /// <summary>
        /// 使用会员次数
        /// </summary>
        PlayAds = 8,
        /// <summary>
        /// 使用金币总数
        /// </summary>
        UseGold = 9,
        /// <summary>
        /// 获得金币总数
        /// </summary>
        AddGold = 10,
        /// <summary>
        /// 使用钻石总数
        /// </summary>
        UseDiamond = 11,
        /// <summary>
        /// 在系统商店购买商品
        /// </summary>
        StoreBuy = 12,
        /// <summary>
        /// 在图书商店购买图书
        /// </summary>
        StoreBook = 13,
        /// <summary>
        /// 进行的工作时长
        /// </summary>
        WorkTime = 14,
        /// <summary>
        /// 赌博胜利次数
        /// </summary>
        GuessWin = 15,
        /// <summary>
        /// 喂养英雄次数
        /// </summary>
        FeedHero = 16,
        /// <summary>
        /// 喂养英雄特殊事件次数
        /// </summary>
        FeedEvent = 17,
        /// <summary>
        /// 修炼总量
        /// </summary>
        Train = 18,
        /// <summary>
        /// 修炼突发事件次数
        /// </summary>
        TrainEvent = 19,
        /// <summary>
        /// 所有的职业转换次数之和
        /// </summary>
        Transfer = 20,
        /// <summary>
        /// 学习巫术总数
        /// </summary>
        StudySpell = 21,
        /// <summary>
        /// 学习图书数量
        /// </summary>
        StudyBook = 22,
        /// <summary>
        /// 开发某物种最大次数
        /// </summary>
        DevelopEndSpecies = 23,
        /// <summary>
        /// 开发结束次数
        /// </summary>
        DevelopEnd = 24,
        /// <summary>
        /// 通关一个副本
        /// </summary>
        TravelFinish = 25,
        /// <summary>
        /// 打败一个敌人
        /// </summary>
        TravelPVE = 26,
        /// <summary>
        /// 结过差事事件
        /// </summary>
        TravelNothing = 27,
        /// <summary>
        /// 完成一个差事，差事进度
        /// </summary>
        TravelProgress = 28,
        /// <summary>
        /// 差事中累计失去Hp
        /// </summary>
        TravelHp = 29,
        /// <summary>
        /// 差事中累计复活死亡
        /// </summary>
        TravelRebirth = 30,
        /// <summary>
        /// 剧情完成累计次数
        /// </summary>
        QuestFinish = 31,
        /// <summary>
        /// 声望等级
        /// </summary>
        PrestigeLevel = 32,
        /// <summary>
        /// 远征等级
        /// </summary>
        ExpeditionLevel = 33,
        /// <summary>
        /// 升阶赛胜利累计次数
        /// </summary>
        GradeRaceWin = 34,
        /// <summary>
        /// 物种某职业图鉴已解锁
        /// </summary>
        SpeciesCareerBookUnlock = 35,
        /// <summary>
        /// 职业图鉴已解锁
        /// </summary>
        CareerBookUnlock = 36,
        /// <summary>
        /// 事件图鉴已解锁
        /// </summary>
        EventBookUnlock = 37,
        /// <summary>
        /// 工作全部图鉴已解锁
        /// </summary>
        WorkGroupAllUnlock = 38,
        /// <summary>
        /// 某分类工作图鉴已解锁
        /// </summary>
        WorkGroupUnlock = 39,
        /// <summary>
        /// 开发进化组全解锁
        /// </summary>
        DevelopRaceGroup = 40,
        /// <summary>
        /// 爬塔抢夺次数
        /// </summary>
        TowerRob = 41,
        /// <summary>
        /// 集体训练胜利次数
        /// </summary>
        TrainSpWinNum = 42,
        /// <summary>
        /// 用于定义int数组的长度
        /// </summary>
        Max = 43,
    }

    /// <summary>
    /// Plain static slot shared by all CAchievement records; each assignment replaces the previous
    /// fetcher.
    /// </summary>
    public static ICAchievementFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            mFetcher = value;
        }
    }
    /// <summary>
    /// 显示名称
    /// </summary>
    public string[] Names
    {
        get;
        private set;
    }
    /// <summary>
    /// 描述
    /// </summary>
    public string[] Desc
    {
        get;
        private set;
    }
    /// <summary>
    /// 显示顺序(顺序小靠前)
    /// </summary>
    public int Order
    {
        get;
        private set;
    }
    /// <summary>
    /// 条件类型
    /// </summary>
    public ConEnum ConType
    {
        get;
        private set;
    }
    /// <summary>
    /// 条件参数
    /// </summary>
    public int ConParam
    {
        get;
        private set;
    }
    /// <summary>
    /// 条件值数量
    /// </summary>
    public int[] ConValue
    {
        get;
        private set;
    }
    /// <summary>
    /// 奖励点数
    /// </summary>
    public int[] Point
    {
        get;
        private set;
    }
    /// <summary>
    /// 奖励Loot Id
    /// </summary>
    public int[] Reward
    {
        get;
        private set;
    }
    
    /// <summary>
    /// The condition kind fills the last two decimal digits, which works because every named kind
    /// is below 100. The parameter is multiplied by 100 in int arithmetic before the result is
    /// widened to long.
    /// </summary>
    public static long GetAchievementKey(ConEnum type, int conParm)
    {
        // Example: ConParam 3 with TravelFinish (25) gives 3 * 100 + 25 = 325.
        return conParm * 100 + (int)type;
    }

    /// <summary>
    /// The reads follow the stream layout: the base fields, ConType as one byte, ConParam and Order
    /// as Int32, three Int32 arrays, then two string arrays. Reordering any read shifts every later
    /// field.
    /// </summary>
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        ConType = (ConEnum)ios.ReadByte();
        ConParam = ios.ReadInt32();
        Order = ios.ReadInt32();
        // Point, ConValue and Reward are each read as a byte-sized count followed by that many
        // Int32 values.
        Point = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        ConValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Reward = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Names = NetUtils.ReadStrArray(ios);
        Desc = NetUtils.ReadStrArray(ios);
    }
}

/// <summary>
/// 成就显示数据
/// </summary>
public class Achieve
{
    public int Idx;
    public string Name;
    public string Desc;
    public int Point;
    public bool IsGot;
    public int Order;
    public int FinishTime;
    public string ProgressStr;
    public bool CanGetReward;
    public long CurNum;
    public long TargetNum;
    public int LootId;

    public Achieve(Achieve origin)
    {
        Name = origin.Name;
        Desc = origin.Desc;
        Point = origin.Point;
        IsGot = origin.IsGot;
        Order = origin.Order;
        FinishTime = origin.FinishTime;
        ProgressStr = origin.ProgressStr;
        CurNum = origin.CurNum;
        TargetNum = origin.TargetNum;
    }

    public Achieve()
    {
    }

    /// <summary>
    /// 判断成就下一阶段奖励是否可领取,并返回当前进度
    /// </summary>
    public static bool GetAchieveCanGetReward(CAchievement achievement, int step, out long curNum)
    {
        // DevelopRaceGroup ignores ConValue and the player counters. Step -1 returns true with
        // curNum 1. Step 0 or above returns false with curNum 1. Step -2 or below returns false
        // with curNum 0.
        if (achievement.ConType == CAchievement.ConEnum.DevelopRaceGroup)
        {
            curNum = step > -2 ? 1 : 0;
            return step == -1;
        }

        // canGet is true only while a later tier exists. With ConValue {10, 50, 100}, steps -1, 0
        // and 1 pass this test, and step 2 does not.
        bool canGet = step < achievement.ConValue.Length - 1;
        curNum = 0;
        // nextStep is clamped to the last tier, so with step 2 and three thresholds it stays 2 and
        // 100 is still used as the target for progress. An empty ConValue makes nextStep -1, and
        // the index then throws IndexOutOfRangeException.
        int nextStep = Mathf.Min(achievement.ConValue.Length - 1, step + 1);
        int conValue = achievement.ConValue[nextStep];
        // targetNum starts as the raw threshold; only the WorkTime case rescales it.
        long targetNum = conValue;
        // Stays true for every case listed below. The default case clears it, so an unlisted kind
        // (None, Max or any unnamed byte) keeps curNum 0 and is judged on canGet alone.
        bool isChecked = true;
        var achieveAccessor = PlayerPrefsBridge.Instance.AchieveAccessor;

        switch (achievement.ConType)
        {
            case CAchievement.ConEnum.FoodPlant:
                curNum = achieveAccessor.Plant;
                break;
            case CAchievement.ConEnum.PlantLevel:
                {
                    FoodPlantItem plantItem;
                    // ConParam is cast to the plant kind used as the key. A missing entry leaves
                    // curNum 0, which meets only a threshold of 0 or less.
                    if (PlayerPrefsBridge.Instance.FoodProduceAccessor.FoodPlantDic.TryGetValue((CFoodSeed.PlantEnum)achievement.ConParam, out plantItem))
                    {
                        curNum = plantItem.Level;
                    }
                }
                break;
            case CAchievement.ConEnum.PlantEvent:
                curNum = achieveAccessor.PlantEvent;
                break;
            case CAchievement.ConEnum.Cook:
                curNum = achieveAccessor.Cook;
                break;
            case CAchievement.ConEnum.KitchenLevel:
                curNum = PlayerPrefsBridge.Instance.FoodProduceAccessor.KitchenLevel;
                break;
            case CAchievement.ConEnum.FoodBinary:
                curNum = achieveAccessor.GetFoodBinaryNum();
                break;
            case CAchievement.ConEnum.CookEvent:
                curNum = achieveAccessor.CookEvent;
                break;
            case CAchievement.ConEnum.PlayAds:
                curNum = achieveAccessor.PlayAds;
                break;
            case CAchievement.ConEnum.UseGold:
                curNum = achieveAccessor.UseGold;
                break;
            case CAchievement.ConEnum.AddGold:
                curNum = achieveAccessor.AddGold;
                break;
            case CAchievement.ConEnum.UseDiamond:
                curNum = achieveAccessor.UseDiamond;
                break;
            case CAchievement.ConEnum.StoreBuy:
                curNum = achieveAccessor.StoreBuy;
                break;
            case CAchievement.ConEnum.StoreBook:
                curNum = achieveAccessor.StoreBook;
                break;
            case CAchievement.ConEnum.WorkTime:
                //以小时为单位比较
                curNum = achieveAccessor.WorkTime * 1000L / 3600000L;
                targetNum = conValue * 1000L / 3600000L;
                break;
            case CAchievement.ConEnum.GuessWin:
                curNum = achieveAccessor.Guess;
                break;
            case CAchievement.ConEnum.FeedHero:
                curNum = achieveAccessor.Feed;
                break;
            case CAchievement.ConEnum.FeedEvent:
                curNum = achieveAccessor.FeedEvent;
                break;
            case CAchievement.ConEnum.Train:
                curNum = achieveAccessor.Train;
                break;
            case CAchievement.ConEnum.TrainEvent:
                curNum = achieveAccessor.TrainEvent;
                break;
            case CAchievement.ConEnum.Transfer:
                curNum = achieveAccessor.Transfer;
                break;
            case CAchievement.ConEnum.StudySpell:
                curNum = achieveAccessor.StudySpell;
                break;
            case CAchievement.ConEnum.StudyBook:
                curNum = achieveAccessor.StudyBook;
                break;
            case CAchievement.ConEnum.DevelopEndSpecies:
                {
                    int speciesNum;
                    // Only the SpeciesMap entry keyed by ConParam counts; if the key is missing,
                    // curNum stays 0.
                    if (achieveAccessor.SpeciesMap.TryGetValue(achievement.ConParam, out speciesNum))
                    {
                        curNum = speciesNum;
                    }
                }
                break;
            case CAchievement.ConEnum.DevelopEnd:
                curNum = achieveAccessor.DevelopEnd;
                break;
            case CAchievement.ConEnum.TravelFinish:
                {
                    int travelNum;
                    // Only the TravelMap entry keyed by ConParam counts; if the key is missing,
                    // curNum stays 0.
                    if (achieveAccessor.TravelMap.TryGetValue(achievement.ConParam, out travelNum))
                    {
                        curNum = travelNum;
                    }
                }
                break;
            case CAchievement.ConEnum.TravelPVE:
                curNum = achieveAccessor.TravelPVE;
                break;
            case CAchievement.ConEnum.TravelNothing:
                curNum = achieveAccessor.TravelNothing;
                break;
            case CAchievement.ConEnum.TravelProgress:
                curNum = achieveAccessor.TravelProgress;
                break;
            case CAchievement.ConEnum.TravelHp:
                curNum = achieveAccessor.TravelHp;
                break;
            case CAchievement.ConEnum.TravelRebirth:
                curNum = achieveAccessor.TravelRebirth;
                break;
            case CAchievement.ConEnum.QuestFinish:
                curNum = achieveAccessor.QuestFinish;
                break;
            case CAchievement.ConEnum.PrestigeLevel:
                // ConParam selects which prestige level is read.
                curNum = PlayerPrefsBridge.Instance.PrestigeAccessor.GetPrestigeLevel(achievement.ConParam);
                break;
            case CAchievement.ConEnum.ExpeditionLevel:
                curNum = achieveAccessor.ExpeditionLevel;
                break;
            case CAchievement.ConEnum.GradeRaceWin:
                curNum = achieveAccessor.GradeRaceWin;
                break;
            case CAchievement.ConEnum.TowerRob:
                curNum = achieveAccessor.TowerRobNum;
                break;
            case CAchievement.ConEnum.TrainSpWinNum:
                curNum = achieveAccessor.TrainSpWinNum;
                break;
            case CAchievement.ConEnum.SpeciesCareerBookUnlock:
                {
                    TBigInteger binary;
                    // Counts only the entry for species ConParam, using TUtility.GetBinaryOwnNum.
                    if (PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic.TryGetValue(achievement.ConParam, out binary))
                    {
                        curNum = TUtility.GetBinaryOwnNum(binary);
                    }
                }
                break;
            case CAchievement.ConEnum.CareerBookUnlock:
                // Adds the counts from every species entry. Example: entries counting 3 and 4 give
                // curNum 7. An empty dictionary leaves 0.
                foreach (KeyValuePair<int, TBigInteger> item in PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic)
                {
                    curNum = curNum + TUtility.GetBinaryOwnNum(item.Value);
                }
                break;
            case CAchievement.ConEnum.EventBookUnlock:
                curNum = TUtility.GetBinaryOwnNum(PlayerPrefsBridge.Instance.PlayerData.BookEventBinary);
                break;
            case CAchievement.ConEnum.WorkGroupAllUnlock:
                // Adds the counts from every work sort's unlock mask; WorkGroupUnlock below reads
                // only the mask keyed by ConParam.
                foreach (KeyValuePair<int, long> item in PlayerPrefsBridge.Instance.TrainAccessor.WorkUnlock)
                {
                    curNum = curNum + TUtility.GetBinaryOwnNum(item.Value);
                }
                break;
            case CAchievement.ConEnum.WorkGroupUnlock:
                {
                    long unlockLayer = 0;
                    if (PlayerPrefsBridge.Instance.TrainAccessor.WorkUnlock.TryGetValue(achievement.ConParam, out unlockLayer))
                    {
                        curNum = TUtility.GetBinaryOwnNum(unlockLayer);
                    }
                }
                break;
            default:
                isChecked = false;
                break;
        }

        // A tier is claimable only when a later tier exists and the counter has reached its
        // threshold. Example: with target 50, curNum 49 gives false and curNum 50 gives true.
        if (isChecked && canGet && curNum < targetNum)
        {
            canGet = false;
        }
        return canGet;
    }
}
