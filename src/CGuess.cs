/*
 * Describes a guessing entry with read-only race types, race ids, numbers, reward types, a next
 * value and a time offset. Its Serialize reads only the fields that DescObject handles.
 */
using System;
using System.IO;

public class CGuess : DescObject
{
    /// <summary>
    /// 比赛类型
    /// </summary>
    public enum GuessRaceEnum
    {
        None = 0,
        CupRace = 1,
        DoubleRace = 2
    }

    public enum GuessRewardEnum
    {
        None = 0,
        Gold = 1,
        Diamond = 2,
    }

    private static ICGuessFetcher mFetcher = null;

    public static ICGuessFetcher Fetcher
    {
        get { return mFetcher; }
        // Unlike the set-once fetchers of the other tables, this setter replaces any earlier
        // fetcher.
        set { mFetcher = value; }
    }

    public CGuess.GuessRaceEnum[] Type { get; private set; }

    public int[] RaceId { get; private set; }

    public int[] Number { get; private set; }

    public CGuess.GuessRewardEnum[] GuessType { get; private set; }

    public int Next { get; private set; }

    public int OffsetTime { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
    }

}
