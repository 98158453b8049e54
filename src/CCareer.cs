/*
 * Holds one career definition read from binary data and offers static name lookups by index or
 * type through a shared fetcher. Serialize reads the base fields first and then its own fields in
 * a fixed stream order. The name helpers call the static Fetcher, so it must be assigned before
 * any lookup. GetTransferNumByLevel works only from the GameConstUtils threshold array.
 */
using System;
using System.IO;

// 职业
public class CCareer : DescObject
{
    public static ICCareerFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            // Once a non-null fetcher is stored, later assignments are ignored; assigning null
            // while it is unset leaves it null.
            if (CCareer.mFetcher == null)
            {
                CCareer.mFetcher = value;
            }
        }
    }

    // 类型
    public int Type { get; private set; }

    // 品质
    public int Quality { get; private set; }

    // 描述
    public string Desc { get; private set; }

    // 职业类型
    public int CareerSort { get; private set; }

    // 需要种族列表
    public int[] NeedSpecies { get; private set; }

    // 需要职业列表
    public int[] NeedCareer { get; private set; }

    // 需要资质列表
    public int[] NeedProm { get; private set; }

    // 需要性格列表
    public int[] NeedNatureType { get; private set; }
    // 需要性格阈值
    public int[] NeedNatureValue { get; private set; }

    // 转职属性改变
    public int[] TransferValue { get; private set; }

    // 优先级,是否强制展示
    public int Priority { get; private set; }

    // 转职属性改变
    public PromType[] TransferProm { get; private set; }


    // 需要天资列表
    public PromType[] NeedPromType { get; private set; }


    // 属性浮动
    public float StrAdd { get; private set; }
    public float BrainsAdd { get; private set; }
    public float AgiAdd { get; private set; }
    public float ConAdd { get; private set; }
    public float VitAdd { get; private set; }

    // 职业图标(CareerAtlas里的图片名)
    public string Icon { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // Fields are read in stream order, not declaration order: Quality and Type come from
        // single bytes (0 to 255) and CareerSort from a signed 16-bit value. Moving any read
        // shifts every value after it.
        Quality = ios.ReadByte();
        Type = ios.ReadByte();
        CareerSort = ios.ReadInt16();
        StrAdd = ios.ReadSingle();
        BrainsAdd = ios.ReadSingle();
        AgiAdd = ios.ReadSingle();
        ConAdd = ios.ReadSingle();
        VitAdd = ios.ReadSingle();

        // TransferProm has a one-byte count in front, so it holds at most 255 entries, and each is
        // cast from a byte to PromType.
        int promSize = ios.ReadByte();
        TransferProm = new PromType[promSize];
        for (int i = 0; i < promSize; i++)
        {
            TransferProm[i] = (PromType)ios.ReadByte();
        }
        TransferValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Desc = NetUtils.ReadUTF(ios);
        Icon = NetUtils.ReadUTF(ios);
    }

    public static string GetCareerName(int idx)
    {
        // Calling this before Fetcher is assigned throws NullReferenceException. A failed lookup
        // gives the localized "Unknown" text, while a found career returns its Name as stored,
        // without localization.
        CCareer c = Fetcher.GetCCareerByNoCopy(idx);
        if (c == null)
        {
            return LangMgr.GetText("Unknown");
        }
        return c.Name;
    }

    public static string GetCareerNameByType(int type)
    {
        // Only the first career of the type, in the fetcher's order, is used, so careers that
        // share a type resolve to one name.
        CCareer c = Fetcher.GetFirstCCareerByTypeNoCopy(type);
        if (c == null)
        {
            return LangMgr.GetText("Unknown");
        }
        return c.Name;
    }

    /// <summary>
    /// This returns the index of the first threshold that is greater than level. If level reaches
    /// or passes every threshold, it returns the number of thresholds.
    /// </summary>
    public static int GetTransferNumByLevel(int level)
    {
        // Example with thresholds {10, 30, 50}: level 5 returns 0, level 30 returns 2 because 30
        // is not greater than 30, and level 60 returns 3. An empty array returns 0.
        for (int i = 0; i < GameConstUtils.array_career_transfer_level.Length; i++)
        {
            if (GameConstUtils.array_career_transfer_level[i] > level)
            {
                return i;
            }
        }
        return GameConstUtils.array_career_transfer_level.Length;
    }

    private static ICCareerFetcher mFetcher;
}
