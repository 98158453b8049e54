/*
 * Defines inventory records that take an index and name from DescObject and each hold one config
 * object plus its own count or unlock flag. Each subclass has a constructor that copies index and
 * name from its config object, which therefore derives from DescObject, and a copy constructor
 * that duplicates the fields while sharing the same config object reference.
 */
using System;
using UnityEngine;

[Serializable]
public class DescObject
{
    public DescObject()
    {
            
    }
    /// <summary>
    /// Copies through the public getters; subclasses pass either a config object or another record
    /// of their own type.
    /// </summary>
    public DescObject(DescObject origin)
    {
        mIdx = origin.Idx;
        mName = origin.Name;
    }

    /// <summary>
    /// SerializeField lets Unity serialize the private backing fields, and the protected setters
    /// limit changes to subclasses.
    /// </summary>
    [SerializeField]
    private int mIdx;
    public int Idx { get { return mIdx; } protected set { mIdx = value; } }
    [SerializeField]
    private string mName;
    public string Name { get { return mName; } protected set { mName = value; } }

    public virtual void Serialize(System.IO.BinaryReader ios)
    {
        mIdx = ios.ReadInt32();
        mName = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// Reads the same int32 index and then the string as Serialize; overrides may read the stream
    /// differently.
    /// </summary>
    public virtual void SerializeEncrypt(System.IO.BinaryReader ios)
    {
        mIdx = ios.ReadInt32();
        mName = NetUtils.ReadUTF(ios);
    }
}

//藏品信息
public class DecorateInfo : DescObject
{
    public bool IsUnLock;

    public CDecorate CDecorate;

    public DecorateInfo(CDecorate cDecorate)
        : base(cDecorate)
    {
        CDecorate = cDecorate;
    }

    public DecorateInfo(DecorateInfo origin)
        : base(origin)
    {
        CDecorate = origin.CDecorate;
        IsUnLock = origin.IsUnLock;
    }
}

//勋章信息
public class MedalInfo : DescObject
{
    public bool IsUnlock;

    public CMedal CMedal;

    public MedalInfo(CMedal cMedal)
        : base(cMedal)
    {
        CMedal = cMedal;
    }

    public MedalInfo(MedalInfo origin)
        : base(origin)
    {
        CMedal = origin.CMedal;
        IsUnlock = origin.IsUnlock;
    }
}

//兵法书房信息

public class SpellBookInfo : DescObject
{
    public int CurNum;

    public CSpellBook CSpellBook;
    public SpellBookInfo(CSpellBook cSpellBook)
        : base(cSpellBook)
    {
        CSpellBook = cSpellBook;
    }

    public SpellBookInfo(SpellBookInfo origin)
        : base(origin)
    {
        CSpellBook = origin.CSpellBook;
        CurNum = origin.CurNum;
    }

    /// <summary>
    /// Builds a frame sprite name from quality, e.g. 3 gives "btn_touxiangkuang_3"; ItemInfo has
    /// the same helper.
    /// </summary>
    public static string GetFrameByQuality(int quality)
    {
        return string.Format("btn_touxiangkuang_{0}", quality);
    }
}

//食材库信息
public class FoodInfo : DescObject
{
    public int CurNum;

    public CFood CFood;
    public FoodInfo(CFood cFood)
        : base(cFood)
    {
        CFood = cFood;
    }

    public FoodInfo(FoodInfo origin)
        : base(origin)
    {
        CFood = origin.CFood;
        CurNum = origin.CurNum;
    }
}

//种子信息
public class FoodSeedInfo : DescObject
{
    public int CurNum;
    
    public CFoodSeed CFoodSeed;
    public FoodSeedInfo(CFoodSeed foodSeed)
        : base(foodSeed)
    {
        CFoodSeed = foodSeed;
    }

    public FoodSeedInfo(FoodSeedInfo origin)
        : base(origin)
    {
        CFoodSeed = origin.CFoodSeed;
        CurNum = origin.CurNum;

    }
}


//水果信息
public class FoodFruitsInfo : DescObject
{
    public int CurNum;
    public CFoodFruit CFoodFruit;
    public FoodFruitsInfo()
    {
    }
    public FoodFruitsInfo(CFoodFruit foodMaterial)
        : base(foodMaterial)
    {
        CFoodFruit = foodMaterial;
    }

    public FoodFruitsInfo(FoodFruitsInfo origin)
        : base(origin)
    {
        CFoodFruit = origin.CFoodFruit;
        CurNum = origin.CurNum;
    }
}

public class ItemInfo : DescObject
{

    /// <summary>
    /// Item counts are long, unlike the int counts of the other records.
    /// </summary>
    public long CurNum;

    public CItem CItem;
    public ItemInfo(CItem cItem)
        : base(cItem)
    {
        CItem = cItem;
    }

    public ItemInfo(ItemInfo origin)
        : base(origin)
    {
        CItem = origin.CItem;
        CurNum = origin.CurNum;
    }

    public static string GetFrameByQuality(int quality)
    {
        return string.Format("btn_touxiangkuang_{0}", quality);
    }
}
