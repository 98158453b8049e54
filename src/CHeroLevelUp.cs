/*
 * One row of the hero training table, read from a binary stream. It holds the Hp and Attack that
 * CHero.Properties adds for a level, plus a gold cost, and GetStateName finds a row by level and
 * returns its name, or empty if none.
 */
using System.IO;

/// <summary>
/// 英雄训练表
/// </summary>
public class CHeroLevelUp : DescObject
{
    private static ICLevelUpFetcher mFetcher = null;

    public static ICLevelUpFetcher Fetcher
    {
        get { return mFetcher; }
        // Only the first non-null fetcher is kept.
        set
        {
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }

    public int CareerChange { get; private set; }

    public int Level { get; private set; }

    public int Hp { get; private set; }

    public int Attack { get; private set; }

    public int Number { get; private set; }

    public int TrainCostGold { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Stream order is CareerChange and Level as single bytes, then Number ahead of Hp, unlike
        // the declaration order.
        CareerChange = ios.ReadByte();
        Level = ios.ReadByte();
        Number = ios.ReadInt32();
        Hp = ios.ReadInt32();
        Attack = ios.ReadInt32();
        TrainCostGold = ios.ReadInt32();
    }

    public static string GetStateName(int level)
    {
        CHeroLevelUp levelUp = Fetcher.GetCLevelUpByNoCopy(level);
        if (levelUp != null)
        {
            return levelUp.Name;
        }

        return string.Empty;
    }

}
