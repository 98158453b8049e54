/*
 * Models purchasable decorations and works out how owned ones change game values. Ownership is
 * taken from a TBigInteger tested at each decoration's Sort, and expiry times can optionally
 * filter the result. The effect helpers build on that list: they sum SubProm and then either scale
 * a base value by a parts-per-ten-thousand ratio or add to it. GetPlantDecorateEnum links plot
 * types to their decoration effect.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class CDecorate : DescObject
{
    /// <summary>
    /// 装饰品效果
    /// </summary>
    public enum DecorateEnum
    {
        //土地产食物,植株变色
        None = 0,
        FoodPlantDouble=1,

        //旱地，水池，湿地产食物
        PlantTuDiAdd = 2,
        PlantShuiChiAdd = 3,
        PlantTengManAdd = 4,

        //影响烹饪效果
        CookMore = 5,
        CookChangeProduct=6,
        CookGoldReduceRatio=7,

        //工作赚钱Ratio
        WorkGoldAddRatio = 8,

        //影响远行
        TravelStaminaReduce = 9,
        ExpeditionPotentailAdd=10,
        ExpeditionPotentailDouble=11,

        //影响修炼
        TrainChangeWeight=12,
        TrainGoldReduceRatio=13,

        //影响抽术
        DrawSpellBookWeight=14,
        DrawSpellBookFree = 15,

        //Ratio影响声望任务
        PrestigeQuestAddRatio=16,

        //影响爬塔
        TowerRewardGoldAddRatio = 17,
        TowerEventPropAdd = 18,
        TowerDaDiShuScoreAddRatio = 19,
    }

    public enum DecorateSourceEnum
    {
        None = 0,
        Diamond = 1,
        Achieve = 2,
    }

    private static ICDecorateFetcher mFetcher;

    public static ICDecorateFetcher Fetcher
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

    public string Icon { get; private set; }
    public int Sort { get; private set; }
    public DecorateSourceEnum Type { get; private set; }
    public string Desc { get; private set; }
    public string Source { get; private set; }
    public int Price { get; private set; }
    public DecorateEnum SubType { get; private set; }
    //图片名称
    public string Pic { get; private set; }
    // 效果
    public int SubProm { get; private set; }
    public bool IsDisplay { get; private set; }
 
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Read order differs from declaration order: two enum bytes, a boolean, Sort as Int16, two
        // Int32 values, then four strings.
        SubType = (DecorateEnum)ios.ReadByte();
        Type = (DecorateSourceEnum)ios.ReadByte();
        IsDisplay = ios.ReadBoolean();
        Sort = ios.ReadInt16();
        Price = ios.ReadInt32();
        SubProm = ios.ReadInt32();
        Pic = NetUtils.ReadUTF(ios);
        Icon = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        Source = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// 得到玩家已购买的某一类装饰品
    /// </summary>
    public static List<CDecorate> GetOwnDecorateByType(TBigInteger decorateBinary,DecorateEnum type)
    {
        List<CDecorate> decorateList = new List<CDecorate>();
        // Scans every decoration from the fetcher and keeps one when its SubType matches and
        // decorateBinary.IsTrueInLayer is true for its Sort. The result keeps the fetcher's order
        // and is empty when nothing matches.
        List<CDecorate> allDecorateList = Fetcher.GetDecorateAllNoCopy();

        for (int i=0;i< allDecorateList.Count;i++)
        {
            if(allDecorateList[i].SubType== type&&decorateBinary.IsTrueInLayer(allDecorateList[i].Sort))
            {
                decorateList.Add(allDecorateList[i]);
            }
        }
        return decorateList;
    }

    /// <summary>
    /// 得到玩家已购买且未过期的某一类装饰品。ownTime:装饰品idx->到期时间(毫秒时间戳),不在其中的为永久拥有
    /// </summary>
    public static List<CDecorate> GetOwnDecorateByType(TBigInteger decorateBinary, Dictionary<int, long> ownTime, DecorateEnum type)
    {
        List<CDecorate> decorateList = GetOwnDecorateByType(decorateBinary, type);
        // A null ownTime removes nothing. An entry is dropped only when its Idx has an end time at
        // or before the current millisecond timestamp, so an end time equal to now already counts
        // as expired.
        decorateList.RemoveAll(d => ownTime != null && ownTime.TryGetValue(d.Idx, out long endTime) && endTime <= AppTimer.CurTimeStampMsSecond);
        return decorateList;
    }

    /// <summary>
    /// 未过期的某一类装饰品效果之和(万分比)
    /// </summary>
    public static int GetDecorateEffectRatio(TBigInteger decorateBinary, Dictionary<int, long> ownTime, DecorateEnum decorateEnum)
    {
        // Returns 0 when nothing qualifies; for example, two valid decorations with SubProm 1500
        // and 500 give 2000.
        int ratio = 0;
        List<CDecorate> decorateList = GetOwnDecorateByType(decorateBinary, ownTime, decorateEnum);
        for (int i = 0; i < decorateList.Count; i++)
        {
            ratio += decorateList[i].SubProm;
        }
        return ratio;
    }

    /// <summary>
    /// 带到期时间的版本:爬塔金币按比例加成,其余类型同下面不带时间的版本
    /// </summary>
    public static int GetDecorateEffect(TBigInteger decorateBinary, Dictionary<int, long> ownTime, DecorateEnum decorateEnum, int baseValue)
    {
        // Only this type honours expiry here; every other type falls through to the overload that
        // ignores ownTime. Example: base 200 and a total of 2000 gives (int)(200 * 1.2) = 240,
        // with any fraction truncated.
        if (decorateEnum == DecorateEnum.TowerRewardGoldAddRatio)
        {
            return (int)(baseValue * (1f + GetDecorateEffectRatio(decorateBinary, ownTime, decorateEnum).ToFloat_10000()));
        }
        return GetDecorateEffect(decorateBinary, decorateEnum, baseValue);
    }

    /// <summary>
    /// 根据植物类型得到对应装饰品类型
    /// </summary>
    public static DecorateEnum GetPlantDecorateEnum(CFoodSeed.PlantEnum plantType)
    {
        // Plot types without a matching case, including None and Max, map to DecorateEnum.None.
        switch (plantType)
        {
            case CFoodSeed.PlantEnum.YingTu:
                return DecorateEnum.PlantTuDiAdd;
            case CFoodSeed.PlantEnum.ShuiChi:
                return DecorateEnum.PlantShuiChiAdd;
            case CFoodSeed.PlantEnum.ShiDi:
                return DecorateEnum.PlantTengManAdd;
            default:
                return DecorateEnum.None;
        }
    }

    /// <summary>
    /// 返回受装饰品影响最终值
    /// </summary>
    public static int GetDecorateEffect(TBigInteger decorateBinary,DecorateEnum decorateEnum,int baseValue)
    {
        // Expiry is not considered here, so every owned decoration of the type counts.
        List<CDecorate> decorateList = GetOwnDecorateByType(decorateBinary, decorateEnum);

        //如果没有装饰品 返回基础值
        if (decorateList.Count == 0)
        {
            return baseValue;
        }

        // Types not listed below return baseValue unchanged even when decorations are owned.
        switch (decorateEnum)
        {
            //烹饪消耗
            case DecorateEnum.CookGoldReduceRatio:
                int CookGoldReddenRatio = 0;
                for (int i=0;i< decorateList.Count; i++)
                {
                    CookGoldReddenRatio += decorateList[i].SubProm;
                }
                // Example: base 1000 with a summed 2500 gives (int)(1000 * 0.75) = 750. No clamp
                // is applied, so a total above 10000 makes the result negative.
                baseValue = (int)(baseValue * (1f - CookGoldReddenRatio.ToFloat_10000()));
                break;

            //旅行体力消耗
            case DecorateEnum.TravelStaminaReduce:
                int TravelStaminaReduceRatio = 0;
                for (int i = 0; i < decorateList.Count; i++)
                {
                    TravelStaminaReduceRatio += decorateList[i].SubProm;
                }
                // Same reduction formula as the cooking gold case, applied to the travel stamina
                // cost.
                baseValue = (int)(baseValue * (1f - TravelStaminaReduceRatio.ToFloat_10000()));
                break;

            //远行获得潜力
            case DecorateEnum.ExpeditionPotentailAdd:
                for (int i = 0; i < decorateList.Count; i++)
                {
                    // Unlike the reduction cases, this adds each raw SubProm to the base; for
                    // example base 10 plus 3 and 2 gives 15.
                    baseValue += decorateList[i].SubProm;
                }
                break;

            //修炼消耗
            case DecorateEnum.TrainGoldReduceRatio:
                int TrainGoldReduceRatio = 0;
                for (int i = 0; i < decorateList.Count; i++)
                {
                    TrainGoldReduceRatio += decorateList[i].SubProm;
                }
                baseValue = (int)(baseValue * (1f - TrainGoldReduceRatio.ToFloat_10000()));
                break;
        }

        return baseValue;
    }
}
