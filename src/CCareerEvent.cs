/*
 * Defines two record types read from binary data: career events, whose description can be filled
 * in with a hero name, and per-level career records that hold an attack spell pool keyed by type
 * and level. Each type keeps its own static fetcher that can be set only once. Each Serialize
 * reads the base fields before its own.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class CCareerEvent : DescObject
{
    private static ICareerEventFetcher mFetcher;

    public static ICareerEventFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            // Set-once: after a non-null fetcher is stored, further assignments have no effect.
            if (CCareerEvent.mFetcher == null)
            {
                CCareerEvent.mFetcher = value;
            }
        }
    }

    // 描述
    private String Desc;
    // 后果
    public int[] Result { get; private set; }

    // 需要性格列表
    public int[] NeedNatureType { get; private set; }
    // 需要性格阈值
    public int[] NeedNatureValue { get; private set; }


    // 需要职业列表
    public int[] NeedCareer { get; private set; }

    /// <summary>
    /// 发生概率
    /// </summary>
    public int Prop {get;private set;}

    // 是否前置判断,(不马上结算)
    public bool Front { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // Only Desc and Result are read here, and the stream must hold them in this order after
        // the base fields.
        Desc = NetUtils.ReadUTF(ios);
        Result = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    public String GetDesc(string heroName)
    {
        // Every "&" in Desc is replaced by heroName; for example "& wins" with "Hero" becomes
        // "Hero wins".
        return Desc.Replace("&", heroName);
    }
}



// 职业
public class CCareerLevel : DescObject
{
    private static ICareerLevelFetcher mCareerLevelFetcher;

    public static ICareerLevelFetcher Fetcher
    {
        get
        {
            return mCareerLevelFetcher;
        }
        set
        {
            if (CCareerLevel.mCareerLevelFetcher == null)
            {
                CCareerLevel.mCareerLevelFetcher = value;
            }
        }
    }

    // 等级
    public int Level { get; private set; }

    // 类型
    public int Type { get; private set; }

    // 攻击技能名称List
    public List<int> AtkSpellPool { get; private set; }


    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Level and Type each come from one byte, then the spell pool list follows with 32-bit
        // elements.
        Level = ios.ReadByte();
        Type = ios.ReadByte();
        AtkSpellPool = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
    }

    public static int GetKey(int careerType, int careerLevel)
    {
        // Example: type 3 at level 7 gives 307. Distinct pairs map to distinct keys only while
        // careerLevel stays within 0 to 99.
        return careerType * 100 + careerLevel;
    }
}
