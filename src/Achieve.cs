/*
 * Holds the player's achievement counters and completion records, loads them from a binary stream,
 * and turns them into stage indexes for each configured achievement. Changes go through
 * CheckAchieveFinish, which reads the stage before and after a caller-supplied setter runs and
 * tells the lobby UI about any newly reached stage; AddTravel, AddTravelFinish,
 * FreshExpeditionLevel and FreshSpeceisMap are built on it. GetAchieveCurFinishStep takes its
 * check value from a local counter or from other PlayerPrefsBridge accessors, depending on the
 * condition type. GetAchieveInfo and IsHaveAchieveCanReward combine config, stored steps and
 * Achieve.GetAchieveCanGetReward. ReadFrom must run first, because only it creates TravelMap and
 * SpeciesMap.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 成就  可无限循环的成就 从第一个检查开始
/// </summary>
public class AchieveAccessor
{
    /// <summary>
    /// 成就点数
    /// </summary>
    public int Point;


    /// <summary>
    /// 种植书本次数
    /// </summary>
    public int Plant;
    /// <summary>
    /// 种植事件次数
    /// </summary>
    public int PlantEvent;
    /// <summary>
    /// 制作书本次数
    /// </summary>
    public int Cook;
    /// <summary>
    /// 制作事件次数
    /// </summary>
    public int CookEvent;
    /// <summary>
    /// 广告次数
    /// </summary>
    public int PlayAds;
    /// <summary>
    /// 金币使用次数
    /// </summary>
    public long UseGold;
    /// <summary>
    /// 金币获得次数
    /// </summary>
    public long AddGold;
    /// <summary>
    /// 钻石使用次数
    /// </summary>
    public int UseDiamond;

    /// <summary>
    /// Read from the stream in ReadFrom and used as the check value for StoreBuy achievements;
    /// nothing in this class increments it.
    /// </summary>
    public int StoreBuy;
    /// <summary>
    /// Check value for StoreBook achievements, read from the stream just after StoreBuy.
    /// </summary>
    public int StoreBook;
    /// <summary>
    /// 竞猜次数
    /// </summary>
    public int Guess;
    /// <summary>
    /// 工作时间
    /// </summary>
    public int WorkTime;





    /// <summary>
    /// 英雄喂养 次数
    /// </summary>
    public int Feed;
    /// <summary>
    /// 喂食时触发的事件 次数
    /// </summary>
    public int FeedEvent;

    /// <summary>
    /// 训练次数
    /// </summary>
    public int Train;
    /// <summary>
    /// 训练时触发的事件
    /// </summary>
    public int TrainEvent;
    /// <summary>
    /// 训练转职
    /// </summary>
    public int Transfer;
    /// <summary>
    /// 魔法书的使用次数
    /// </summary>
    public int StudySpell;
    /// <summary>
    /// 书本的使用次数
    /// </summary>
    public int StudyBook;
    /// <summary>
    /// 培养结束
    /// </summary>
    public int DevelopEnd;





    /// <summary>
    /// 探险战斗次数
    /// </summary>
    public int TravelPVE;
    /// <summary>
    /// 探险空白次数
    /// </summary>
    public int TravelNothing;
    /// <summary>
    /// 探险血量变化次数
    /// </summary>
    public int TravelHp;
    /// <summary>
    /// 探险进度变化次数
    /// </summary>
    public int TravelProgress;
    /// <summary>
    /// 探险 复活次数
    /// </summary>
    public int TravelRebirth;




    /// <summary>
    /// 任务完成 数量
    /// </summary>
    public int QuestFinish;


    /// <summary>
    /// 比赛胜利次数
    /// </summary>
    public int GradeRaceWin;
    /// <summary>
    /// 爬塔抢夺次数
    /// </summary>
    public int TowerRobNum;
    /// <summary>
    /// 特训胜利次数
    /// </summary>
    public int TrainSpWinNum;




    /// <summary>
    /// 探险 rogue 完成次数
    /// </summary>
    public int ExpeditionLevel;

    /// <summary>
    /// 食谱 2进制
    /// </summary>
    public string FoodBinary = "0";


    /// <summary>
    /// 探险完成记录
    /// </summary>
    public Dictionary<int, int> TravelMap { get; private set; }
    /// <summary>
    /// 成就完成记录
    /// </summary>
    public Dictionary<int, PlayerAchieveItem> AchieveMap = new Dictionary<int, PlayerAchieveItem>();
    /// <summary>
    /// Per-species count used by DevelopEndSpecies achievements, with the achievement ConParam as
    /// key. It is created only in ReadFrom, where keys are read as single bytes, so it is null
    /// until ReadFrom has run.
    /// </summary>
    public Dictionary<int, int> SpeciesMap { get; private set; }

    /// <summary>
    /// Cached result of IsHaveAchieveCanReward; that method sets it to true and nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool HaveAchieveCanReward;

    /// <summary>
    /// Copies each incoming species count into SpeciesMap, one entry at a time. Each write is
    /// wrapped in its own CheckAchieveFinish call, so every species that reaches a new stage gets
    /// its own popup. Species absent from the incoming map keep their old counts.
    /// </summary>
    public void FreshSpeceisMap(Dictionary<int, int> map)
    {
        foreach (var item in map)
        {
            CheckAchieveFinish(CAchievement.ConEnum.DevelopEndSpecies, item.Key, () =>
            {
                SpeciesMap[item.Key] = item.Value;
            });
        }
    }

    /// <summary>
    /// Reads the achievement's stage, runs the setter, and reads the stage again; the setter must
    /// do the change, because a change made before this call would already be counted in the old
    /// stage. Example with ConValue {10, 50, 100}: Plant 49 gives stage 0, the setter raises it to
    /// 50, the new stage is 1, and ShowNewFinishAchieve gets stage 1.
    /// </summary>
    public void CheckAchieveFinish(CAchievement.ConEnum type, int conParm, Action setValueDel)
    {
        var achieve = CAchievement.Fetcher.GetCAchievementNoCopy(type, conParm);
        int oldStep = GetAchieveCurFinishStep(achieve);
        // With a null setter both reads see the same data, so no popup is shown.
        setValueDel?.Invoke();
        int newStep = GetAchieveCurFinishStep(achieve);
        // Only a rise is reported; a stage that stays the same or falls shows nothing.
        if (newStep > oldStep)//有新达成的成就
        {
            LobbySceneMainUIMgr.Instance.ShowNewFinishAchieve(achieve, newStep);
        }
    }
    /// <summary>
    /// Two-achievement form: both old stages are read before the one setter runs, so a single
    /// change that moves two achievements reports each of them, at most one popup per achievement.
    /// </summary>
    public void CheckAchieveFinish(CAchievement.ConEnum type0, int conParm0, CAchievement.ConEnum type1, int conParm1, Action setValueDel)
    {
        var achieve0 = CAchievement.Fetcher.GetCAchievementNoCopy(type0, conParm0);
        var achieve1 = CAchievement.Fetcher.GetCAchievementNoCopy(type1, conParm1);

        int oldStep0 = GetAchieveCurFinishStep(achieve0);
        int oldStep1 = GetAchieveCurFinishStep(achieve1);
        setValueDel?.Invoke();
        int newStep0 = GetAchieveCurFinishStep(achieve0);
        int newStep1 = GetAchieveCurFinishStep(achieve1);
        if (newStep0 > oldStep0)//有新达成的成就
        {
            LobbySceneMainUIMgr.Instance.ShowNewFinishAchieve(achieve0, newStep0);
        }
        if (newStep1 > oldStep1)//有新达成的成就
        {
            LobbySceneMainUIMgr.Instance.ShowNewFinishAchieve(achieve1, newStep1);
        }
    }
    /// <summary>
    /// 返回当前数量的最大达成成就阶段下标
    /// </summary>
    /// <param name="achievement"></param>
    /// <returns></returns>
    public int GetAchieveCurFinishStep(CAchievement achievement)
    {
        // Stays -1 when no threshold is met, so -1 means that not even the first stage is reached.
        int step = -1;
        // DevelopRaceGroup has no case in the switch, so its check value stays 0. Its starting
        // step is 0 only when a stored record holds Step -1. With no record or any other stored
        // step it starts at -1, and the threshold loop below may still override it.
        if(achievement.ConType == CAchievement.ConEnum.DevelopRaceGroup)
        {
            int orgStep = -1;
            if (AchieveMap.ContainsKey(achievement.Idx))
            {
                orgStep = AchieveMap[achievement.Idx].Step;
            }
            else
            {
                orgStep = -2;
            }
            if(step == -1)
            {
                step = orgStep == -1 ? 0 : -1;
            }
        }
        // Declared as long so that the long gold counters, UseGold and AddGold, fit without
        // truncation.
        long checkValue = 0;//检查值
        int stepForUI = Mathf.Min(achievement.ConValue.Length - 1, step + 1);
        int value = achievement.ConValue[stepForUI];
        switch (achievement.ConType)
        {
            case CAchievement.ConEnum.FoodPlant:
                checkValue = Plant;
                break;
            case CAchievement.ConEnum.PlantLevel:
                {
                    // ConParam is cast to the plant enum; a plant that is not in FoodPlantDic
                    // leaves the check value at 0.
                    if (PlayerPrefsBridge.Instance.FoodProduceAccessor.FoodPlantDic.TryGetValue((CFoodSeed.PlantEnum)achievement.ConParam, out var plant))
                    {
                        checkValue = plant.Level;
                    }
                    break;
                }
            case CAchievement.ConEnum.PlantEvent:
                checkValue = PlantEvent;
                break;

            case CAchievement.ConEnum.Cook:
                checkValue = Cook;
                break;


            case CAchievement.ConEnum.KitchenLevel:
                checkValue = PlayerPrefsBridge.Instance.FoodProduceAccessor.KitchenLevel;
                break;
            case CAchievement.ConEnum.FoodBinary:
                // Counts recipes from the FoodBinary string on every call.
                checkValue = GetFoodBinaryNum();
                break;
            case CAchievement.ConEnum.CookEvent:
                checkValue = CookEvent;
                break;
            case CAchievement.ConEnum.PlayAds:
                checkValue = PlayAds;
                break;
            case CAchievement.ConEnum.UseGold:
                checkValue = UseGold;
                break;
            case CAchievement.ConEnum.AddGold:
                checkValue = AddGold;
                break;
            case CAchievement.ConEnum.UseDiamond:
                checkValue = UseDiamond;
                break;

            case CAchievement.ConEnum.StoreBuy:
                checkValue = StoreBuy;
                break;
            case CAchievement.ConEnum.StoreBook:
                checkValue = StoreBook;
                break;
            case CAchievement.ConEnum.WorkTime:
                checkValue = WorkTime;
                break;
            case CAchievement.ConEnum.GuessWin:
                checkValue = Guess;
                break;
            case CAchievement.ConEnum.FeedHero:
                {
                    checkValue = Feed;
                    break;
                }
            case CAchievement.ConEnum.FeedEvent:
                {
                    checkValue = FeedEvent;
                    break;
                }
            case CAchievement.ConEnum.Train:
                checkValue = Train;
                break;
            case CAchievement.ConEnum.TrainEvent:
                checkValue = TrainEvent;
                break;
            case CAchievement.ConEnum.Transfer:
                checkValue = Transfer;
                break;
            case CAchievement.ConEnum.StudySpell:
                checkValue = StudySpell;
                break;
            case CAchievement.ConEnum.StudyBook:
                checkValue = StudyBook;
                break;
            // Reads the count for species ConParam; a species missing from SpeciesMap counts as 0.
            case CAchievement.ConEnum.DevelopEndSpecies:
                int heroSpeciesNum;
                if (SpeciesMap.TryGetValue(achievement.ConParam, out heroSpeciesNum))
                {
                    checkValue = heroSpeciesNum;
                }
                break;

            case CAchievement.ConEnum.DevelopEnd:
                checkValue = DevelopEnd;
                break;
            // Reads how many times travel ConParam was finished, as kept by AddTravelFinish; a
            // missing entry counts as 0.
            case CAchievement.ConEnum.TravelFinish:
                int completeTravelNum;
                if (TravelMap.TryGetValue(achievement.ConParam, out completeTravelNum))
                {
                    checkValue = completeTravelNum;
                }
                break;

            case CAchievement.ConEnum.TravelPVE:
                checkValue = TravelPVE;
                break;
            case CAchievement.ConEnum.TravelNothing:
                checkValue = TravelNothing;
                break;
            case CAchievement.ConEnum.TravelProgress:
                checkValue = TravelProgress;
                break;
            case CAchievement.ConEnum.TravelHp:
                checkValue = TravelHp;
                break;
            case CAchievement.ConEnum.TravelRebirth:
                checkValue = TravelRebirth;
                break;
            case CAchievement.ConEnum.QuestFinish:
                checkValue = QuestFinish;
                break;
            case CAchievement.ConEnum.PrestigeLevel:
                // Prestige level for the group named by ConParam, taken from the prestige
                // accessor.
                checkValue = PlayerPrefsBridge.Instance.PrestigeAccessor.GetPrestigeLevel(achievement.ConParam);
                break;
            case CAchievement.ConEnum.ExpeditionLevel:
                checkValue = ExpeditionLevel;
                break;
            case CAchievement.ConEnum.GradeRaceWin:
                checkValue = GradeRaceWin;
                break;
            case CAchievement.ConEnum.TowerRob:
                checkValue = TowerRobNum;
                break;
            case CAchievement.ConEnum.TrainSpWinNum:
                checkValue = TrainSpWinNum;
                break;
            // Counts only the career-book entry keyed by ConParam; a missing entry counts as 0.
            case CAchievement.ConEnum.SpeciesCareerBookUnlock:
                {
                    TBigInteger book;
                    checkValue = 0;
                    if (PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic.TryGetValue(achievement.ConParam, out book))
                    {
                        checkValue = TUtility.GetBinaryOwnNum(book);
                    }
                    break;
                }
            // Adds up the counts of every entry in BookCareerBinaryDic, not only one keyed entry.
            case CAchievement.ConEnum.CareerBookUnlock:
                {
                    var binaryDic = PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic;
                    checkValue = 0;
                    foreach (var item in binaryDic)
                    {
                        checkValue += TUtility.GetBinaryOwnNum(item.Value);
                    }
                    break;
                }
            case CAchievement.ConEnum.EventBookUnlock:
                {
                    checkValue = TUtility.GetBinaryOwnNum(PlayerPrefsBridge.Instance.PlayerData.BookEventBinary);
                    break;
                }
            // Adds up the counts of every work group in WorkUnlock; WorkGroupUnlock below reads
            // only the group named by ConParam.
            case CAchievement.ConEnum.WorkGroupAllUnlock:
                {
                    var dic = PlayerPrefsBridge.Instance.TrainAccessor.WorkUnlock;
                    checkValue = 0;
                    foreach (var item in dic)
                    {
                        checkValue += TUtility.GetBinaryOwnNum(item.Value);
                    }
                    break;
                }
            case CAchievement.ConEnum.WorkGroupUnlock:
                {
                    checkValue = 0;
                    long unlockLayer = 0;
                    if (PlayerPrefsBridge.Instance.TrainAccessor.WorkUnlock.TryGetValue(achievement.ConParam, out unlockLayer))
                    {
                        checkValue = TUtility.GetBinaryOwnNum(unlockLayer);
                    }
                    break;
                }
        }
        // Scans the thresholds from the highest index down and stops at the first one met. Example
        // with ConValue {10, 50, 100} and a check value of 70: 100 fails, 50 passes, so the step
        // is 1. With a value of 5 nothing passes and the starting step is kept.
        for (int i = achievement.ConValue.Length - 1; i >= 0; i--)
        {
            if (checkValue >= achievement.ConValue[i])
            {
                step = i;
                break;
            }
        }
        return step;
    }

    /// <summary>
    /// Reads fields in the exact wire order, which differs from the declaration order:
    /// ExpeditionLevel is a single byte read right after Point. TowerRobNum, TrainSpWinNum and
    /// HaveAchieveCanReward are not read here and keep their current values.
    /// </summary>
    public void ReadFrom(BinaryReader ios)
    {
        Point = ios.ReadInt32();
        ExpeditionLevel = ios.ReadByte();

        Plant = ios.ReadInt32();
        PlantEvent = ios.ReadInt32();
        Cook = ios.ReadInt32();
        CookEvent = ios.ReadInt32();
        PlayAds = ios.ReadInt32();
        UseGold = ios.ReadInt64();
        AddGold = ios.ReadInt64();
        UseDiamond = ios.ReadInt32();

        StoreBuy = ios.ReadInt32();
        StoreBook = ios.ReadInt32();
        Guess = ios.ReadInt32();
        WorkTime = ios.ReadInt32();

        Feed = ios.ReadInt32();
        FeedEvent = ios.ReadInt32();
        Train = ios.ReadInt32();
        TrainEvent = ios.ReadInt32();
        Transfer = ios.ReadInt32();
        StudySpell = ios.ReadInt32();
        StudyBook = ios.ReadInt32();
        DevelopEnd = ios.ReadInt32();

        TravelPVE = ios.ReadInt32();
        TravelNothing = ios.ReadInt32();
        TravelHp = ios.ReadInt32();
        TravelProgress = ios.ReadInt32();
        TravelRebirth = ios.ReadInt32();

        QuestFinish = ios.ReadInt32();

        GradeRaceWin = ios.ReadInt32();

        // The recipe set arrives as a string that GetFoodBinaryNum later parses as a base-10
        // number.
        FoodBinary = NetUtils.ReadUTF(ios);

        // Each map size is one byte, so a map loaded here holds at most 255 entries.
        int count = ios.ReadByte();
        // A new dictionary replaces the old one, so entries from an earlier load are dropped
        // rather than merged.
        TravelMap = new Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            int key = ios.ReadInt32();
            int value = ios.ReadInt32();
            TravelMap[key] = value;
        }

        count = ios.ReadByte();
        SpeciesMap = new Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            // Species keys are single bytes, 0 to 255, while TravelMap keys are full Int32 values.
            int key = ios.ReadByte();
            int value = ios.ReadInt32();
            SpeciesMap[key] = value;
        }
        count = ios.ReadByte();
        // Keys are written with the indexer, so a repeated key in the stream keeps the last record
        // instead of throwing.
        AchieveMap = new Dictionary<int, PlayerAchieveItem>();
        for (int i = 0; i < count; i++)
        {
            int key = ios.ReadInt32();
            PlayerAchieveItem value = new PlayerAchieveItem();
            value.ReadFrom(ios);
            AchieveMap[key] = value;
        }

    }
    /// <summary>
    /// 获取食谱达成数
    /// </summary>
    /// <returns></returns>
    public int GetFoodBinaryNum()
    {
        // Parses the decimal string again on every call; with the default "0" the big integer is
        // zero.
        TBigInteger foodBinary = new TBigInteger(FoodBinary, 10);
        return TUtility.GetBinaryOwnNum(foodBinary);
    }
    /// <summary>
    /// 增加探险记录
    /// </summary>
    /// <param name="travelSmallEvent"></param>
    public void AddTravel(CTravelSmallEvent travelSmallEvent)
    {
        // Maps each travel event type to its own counter. None and any type not listed change
        // nothing and show no popup.
        switch (travelSmallEvent.Type)
        {
            case CTravelSmallEvent.TravelEffectEnum.None:
                break;
            case CTravelSmallEvent.TravelEffectEnum.Nothing:
                {
                    CheckAchieveFinish(CAchievement.ConEnum.TravelNothing, 0, () =>
                    {
                        TravelNothing++;
                    });
                    break;
                }
            case CTravelSmallEvent.TravelEffectEnum.Battle:
                {
                    CheckAchieveFinish(CAchievement.ConEnum.TravelPVE, 0, () =>
                    {
                        TravelPVE++;
                    });
                    break;
                }
            case CTravelSmallEvent.TravelEffectEnum.ChangeProgress:
                {
                    CheckAchieveFinish(CAchievement.ConEnum.TravelProgress, 0, () =>
                    {
                        TravelProgress++;
                    });
                    break;
                }
            case CTravelSmallEvent.TravelEffectEnum.ChangeHp:
                {
                    CheckAchieveFinish(CAchievement.ConEnum.TravelHp, 0, () =>
                    {
                        TravelHp++;
                    });
                    break;
                }
            case CTravelSmallEvent.TravelEffectEnum.RebirthHp:
                {
                    CheckAchieveFinish(CAchievement.ConEnum.TravelRebirth, 0, () =>
                    {
                        TravelRebirth++;
                    });
                    break;
                }
        }
    }

    public void FreshExpeditionLevel(int level)
    {
        // Levels of zero or below are ignored. A positive level is assigned, not added, so a lower
        // level than before can still replace the stored one.
        if (level <= 0) return;
        CheckAchieveFinish(CAchievement.ConEnum.ExpeditionLevel, 0, () =>
        {
            ExpeditionLevel = level;
        });
    }

    /// <summary>
    /// Returns true as soon as any configured achievement can give a reward, and caches that in
    /// HaveAchieveCanReward so that later calls skip the scan. A false result is not cached, so
    /// every call that finds nothing scans the whole list again.
    /// </summary>
    public bool IsHaveAchieveCanReward()
    {
        if (HaveAchieveCanReward) return true;
        List<CAchievement> list = CAchievement.Fetcher.GetAchievementsAllNoCopy();
        CAchievement cA = null;
        for (int i = 0; i < list.Count; i++)
        {
            int curStep = -1;
            cA = list[i];
            if(cA.ConType == CAchievement.ConEnum.DevelopRaceGroup)
            {
                if (AchieveMap.ContainsKey(cA.Idx))
                {
                    curStep = AchieveMap[cA.Idx].Step;
                }
                else
                {
                    // DevelopRaceGroup uses -2 for a missing record, so GetAchieveCanGetReward can
                    // tell it apart from a stored step of -1.
                    curStep = -2;
                }
                long curNum;
                if (Achieve.GetAchieveCanGetReward(cA, curStep,out curNum))
                {
                    HaveAchieveCanReward = true;
                    return true;
                }
            }
            else
            {
                // Other types use -1 when no record exists, meaning that no stage has been
                // claimed.
                if (AchieveMap.ContainsKey(cA.Idx))
                {
                    curStep = AchieveMap[cA.Idx].Step;
                }
                long curNum;
                if (Achieve.GetAchieveCanGetReward(cA, curStep,out curNum))
                {
                    HaveAchieveCanReward = true;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds one display entry for each configured achievement, in config order, from the config,
    /// the stored record in AchieveMap and the current progress.
    /// </summary>
    public List<Achieve> GetAchieveInfo()
    {
        List<Achieve> arr = new List<Achieve>();
        List<CAchievement> list = CAchievement.Fetcher.GetAchievementsAllNoCopy();
        Achieve achieve = null;
        CAchievement cA = null;
        for (int i = 0; i < list.Count; i++)
        {
            int curStep = -1;

            cA = list[i];
            achieve = new Achieve();
            if(cA.ConType == CAchievement.ConEnum.DevelopRaceGroup)
            {
                if (AchieveMap.ContainsKey(cA.Idx))
                {
                    curStep = AchieveMap[cA.Idx].Step;
                    achieve.FinishTime = AchieveMap[cA.Idx].Time;
                }
                else
                {
                    curStep = -2;
                }
                // DevelopRaceGroup achievements have a single stage, so index 0 of every config
                // array is used.
                achieve.Name = cA.Names[0];
                achieve.Desc = cA.Desc[0];
                achieve.Point = cA.Point[0];
                // Only a stored step of exactly 0 counts as got for this type; a missing record
                // (-2) or -1 does not.
                achieve.IsGot = curStep == 0;
                achieve.Order = cA.Order;
                achieve.Idx = cA.Idx;
                achieve.LootId = cA.Reward[0];
                long curNum;
                achieve.CanGetReward = Achieve.GetAchieveCanGetReward(cA, curStep,out curNum);
                achieve.TargetNum = 1;
                // The target is fixed at 1, so progress reads like "0/1" or "1/1" with whatever
                // curNum GetAchieveCanGetReward returned.
                achieve.ProgressStr = $"{curNum}/1";
                achieve.CurNum = curNum;
            }
            else
            {
                if (AchieveMap.ContainsKey(cA.Idx))
                {
                    curStep = AchieveMap[cA.Idx].Step;
                    achieve.FinishTime = AchieveMap[cA.Idx].Time;
                }
                if(cA.ConType == CAchievement.ConEnum.SpeciesCareerBookUnlock)
                {
                    achieve.Idx = cA.Idx;
                }
                // Shows the stage after the last claimed one, clamped to the final stage. With
                // three names: step -1 shows stage 0, step 1 shows stage 2, and step 2 still shows
                // stage 2.
                int stepForUI = Mathf.Min(cA.Names.Length - 1, curStep + 1);
                achieve.Name = cA.Names[stepForUI];
                achieve.Desc = cA.Desc[stepForUI];
                achieve.Point = cA.Point[stepForUI];
                // Got once the stored step reaches the last stage index; with three names a step
                // of 2 or more counts as got.
                achieve.IsGot = cA.Names.Length - 1 <= curStep;
                achieve.Order = cA.Order;
                achieve.Idx = cA.Idx;
                achieve.LootId = cA.Reward[stepForUI];
                long curNum;
                achieve.CanGetReward = Achieve.GetAchieveCanGetReward(cA, curStep, out curNum);
                achieve.CurNum = curNum;
                if (cA.ConType == CAchievement.ConEnum.WorkTime)
                {
                    // For WorkTime the threshold is multiplied by 1000 and divided by 3600000 in
                    // integer math, which equals dividing by 3600: 7200 gives 2 and 3599 gives 0.
                    // The current value is shown without that scaling.
                    achieve.TargetNum = (cA.ConValue[stepForUI] * 1000L) / 3600000L;
                    achieve.ProgressStr = $"{curNum}/{achieve.TargetNum}";
                }
                else
                {
                    achieve.TargetNum = cA.ConValue[stepForUI];
                    // Other types format both numbers through TUtility.GetLargerNumStr, and the
                    // target is the threshold of the displayed stage.
                    achieve.ProgressStr = $"{TUtility.GetLargerNumStr(curNum)}/{TUtility.GetLargerNumStr(cA.ConValue[stepForUI])}";
                }
            }
            arr.Add(achieve);
        }
        return arr;
    }

    /// <summary>
    /// Increments the finish count for one travel index, starting at 1 on its first finish. The new
    /// value is computed before CheckAchieveFinish, so only the write runs inside the setter,
    /// between the two stage reads.
    /// </summary>
    public void AddTravelFinish(int travelIdx)
    {
        int value = 1;
        if (TravelMap.ContainsKey(travelIdx))
        {
            value += TravelMap[travelIdx];
        }
        CheckAchieveFinish(CAchievement.ConEnum.TravelFinish, travelIdx, () =>
        {
            TravelMap[travelIdx] = value;
        });
    }
}
/// <summary>
/// Stored claim record for one achievement, as kept in AchieveMap.
/// </summary>
public class PlayerAchieveItem
{
    //循环成就 当前达成进度
    public int Step;
    /// <summary>
    /// Read as an Int32 right after Step; it fills Achieve.FinishTime in GetAchieveInfo.
    /// </summary>
    public int Time;
    public PlayerAchieveItem()
    {
    }
    public void ReadFrom(BinaryReader ios)
    {
        // Step is a signed byte, so it ranges from -128 to 127 and can hold the negative markers
        // compared elsewhere in this class.
        Step = ios.ReadSByte();
        Time = ios.ReadInt32();
    }
}
