/*
 * Holds one plot-type level record and builds the lookup key that combines plot type and level.
 */
using System;
using System.IO;

public class CFoodPlantLevel : DescObject
{
    private static ICFoodPlantLevelFetcher mFetcher;

    public static ICFoodPlantLevelFetcher Fetcher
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

    public CFoodSeed.PlantEnum Type { get; private set; }
    public int Level { get; private set; }
    public int LevelExp { get; private set; }
    public int Number { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        Type = (CFoodSeed.PlantEnum)ios.ReadByte();
        Number = ios.ReadByte();
        Level = ios.ReadInt16();
        // This 32-bit value is read and discarded so that LevelExp is taken from the correct
        // position in the stream.
        ios.ReadInt32();
        LevelExp = ios.ReadInt32();
    }

    public static int GetPlantLevelKey(CFoodSeed.PlantEnum type, int level)
    {
        // Example: ShuiChi (2) at level 5 gives 205. Keys stay distinct only while level is within
        // 0 to 99.
        return (int)type*100+level;
    }
}
