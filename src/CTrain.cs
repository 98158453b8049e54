/// <summary>
/// Holds one training-level record of a training type, read from a binary stream. GetTrainKey folds
/// a type and level into one integer key.
/// </summary>
public class CTrain : DescObject
{
    public enum TrainEnum : int
    {
        None = 0,   // 无
        HouseWork = 1,  // 家务
        Running = 2,    // 跑步
        Dance = 3,  // 舞蹈
        Swim = 4,   // 游泳
        Meditate = 5,   // 冥想
        WeightLift = 6, // 举重
        Read = 7,   // 看书
        Shoot = 8,  // 射击
        Sudoku = 9, // 数独
        TurnAround = 10,    // 翻身
        Max = 11,
    }

    public CTrain()
    {
    }

    private static ICTrainFetcher mFetcher;
    /// <summary>
    /// This setter replaces the fetcher on every assignment.
    /// </summary>
    public static ICTrainFetcher Fetcher
    {
        get { return mFetcher; }
        set { mFetcher = value; }
    }

    public CTrain.TrainEnum Type { get; private set; }

    public int Level { get; private set; }

    public int LevelExp { get; private set; }

    public int Next { get; private set; }

    public string Desc { get; private set; }

    public string Icon { get; private set; }

    public int[] NeedType { get; private set; }

    public int[] NeedLevel { get; private set; }

    /// <summary>
    /// For example, Swim (4) at level 12 gives key 412. Keys stay distinct only while the level is
    /// 0–99: Running at level 100 gives 300, the same key as Dance at level 0.
    /// </summary>
    static public int GetTrainKey(CTrain.TrainEnum type, int level)
    {
        return (int)type * 100 + level;
    }

    /// <summary>
    /// Level is a signed Int16. NeedType uses byte elements and NeedLevel uses Int32 elements, and
    /// both are read in that order.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (CTrain.TrainEnum)ios.ReadByte();
        Level = ios.ReadInt16();
        Next = ios.ReadInt32();
        LevelExp = ios.ReadInt32();
        Icon = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        NeedType = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        NeedLevel = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
}
