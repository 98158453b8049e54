/*
 * Describes a double race entry, champion or trial, with member limits, sort order and battle
 * setting read from binary data. Its fetcher setter overwrites any earlier value.
 */
using System;
using System.IO;

public class CDoubleRace : DescObject
{
    public enum DoubleRaceEnum
    {
        None = 0,
        Champion = 1, //冠军赛
        TestRace = 2, //试炼赛
    }

    private static ICDoubleRaceFetcher mFetcher;

    public static ICDoubleRaceFetcher Fetcher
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
    public DoubleRaceEnum Type { get; private set; }
    public int BattleSetting { get; private set; }
    public int Sort { get; private set; }
    public int MaxBattleMember { get; private set; }
    public int MaxBackup { get; private set; }
    public int MinBattleMember { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Four single-byte fields (each 0 to 255) come before Sort, BattleSetting and Icon.
        // MinBattleMember is read before MaxBattleMember in the stream.
        Type = (DoubleRaceEnum)ios.ReadByte();
        MinBattleMember = ios.ReadByte();
        MaxBattleMember = ios.ReadByte();
        MaxBackup = ios.ReadByte();
        Sort = ios.ReadInt16();
        BattleSetting = ios.ReadInt32();
        Icon = NetUtils.ReadUTF(ios);
    }
}
