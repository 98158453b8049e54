/*
 * Holds one module-unlock row read from a binary stream: the function it concerns, the condition
 * that gates it, a condition value, a guide flag and a description, plus a static fetcher slot.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致，这是功能模块开放表 </summary>
public class CModuleOpen : DescObject
{

    public enum ConditionEnum
    {
        None = 0,   //无要求
        DungeonMap = 1, //地宫地图
        FinishDevelop = 2, //通过某个番产业的评定
    }

    public enum FunctionEnum
    {
        None = 0,   //无
        HeroInventory = 1,  //英雄物品栏
        FoodProduce = 2,    //食物生产
        FoodPlant = 3, //食物种植
        Inventory = 4, //物品栏
        Shop = 5,  //商店
        HeroDevelop = 6,  //英雄的基建
        GradeRace = 7,  //晋级赛
        Work = 8,   //工作
        Expedition = 9, //远征
        Tower = 10,  // 爬塔
        TrainSp = 11, // 集体训练
    }

    #region Serializable
    public string Decs { get; private set; }
    public bool Guide { get; private set; }
    public FunctionEnum Function { get; private set; }
    public ConditionEnum Condition { get; private set; }
    public int Value { get; private set; }
    

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Guide = ios.ReadBoolean();
        // Condition and Function each come from one byte and are cast unchecked, so unknown values
        // pass through as plain numbers. Condition is read before Function even though it is
        // declared after it.
        Condition = (ConditionEnum)ios.ReadByte();
        Function = (FunctionEnum)ios.ReadByte();
        Value = ios.ReadInt32();
        Decs = NetUtils.ReadUTF(ios);
    }
    #endregion

    #region Public
    static ICModuleOpenFetcher mFetcher = null;
    public static ICModuleOpenFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    #endregion

}
