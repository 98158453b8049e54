/*
 * Holds a develop race record with difficulty, NPC level and NPC list, and turns a team level-up
 * condition into the matching develop tier. Its fetcher setter overwrites any earlier value.
 */
using System;
using System.IO;

public class CDevelopRace : DescObject
{
    private static ICDevelopRaceFetcher mFetcher;

    public static ICDevelopRaceFetcher Fetcher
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

    public enum DevelopEnum
    {
        None = 0,
        JuniorDevelop = 1,
        SeniorDevelop = 2,
    }

    public DevelopEnum Type { get; private set; }

    public int Difficulty { get; private set; }

    public int NpcLevel { get; private set; }

    public int[] Npc { get; private set; }

    public string Icon { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Difficulty and Type each come from one byte and NpcLevel from a signed 16-bit value;
        // Icon is read before the Npc array.
        Difficulty = ios.ReadByte();
        Type = (DevelopEnum)ios.ReadByte();
        NpcLevel = ios.ReadInt16();
        Icon = NetUtils.ReadUTF(ios);
        Npc = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    public static DevelopEnum GetDevelopType(CTeamLevelUp.TeamLevelConditionEnum teamLevelCon)
    {

        // Only JuniorRace and HighRace map to a tier; any other condition returns None.
        if (teamLevelCon == CTeamLevelUp.TeamLevelConditionEnum.JuniorRace)
        {
            return DevelopEnum.JuniorDevelop;
        }
        else if (teamLevelCon == CTeamLevelUp.TeamLevelConditionEnum.HighRace)
        {
            return DevelopEnum.SeniorDevelop;
        }

        return DevelopEnum.None;
    }
}
