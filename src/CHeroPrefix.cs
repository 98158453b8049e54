/*
 * Holds hero name prefixes keyed by Sort and builds a display name from a prefix, picked by user
 * id and position, followed by the hero's name.
 */
using System.IO;

/// <summary>
/// 英雄前缀表
/// </summary>
public class CHeroPrefix : DescObject
{
    private static ICHeroPrefixFetcher mFetcher = null;

    public static ICHeroPrefixFetcher Fetcher
    {
        get { return mFetcher; }
        set
        {
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }

    public int Sort { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Sort = ios.ReadInt16();
    }

    public static string GetPrefix(int uid, int pos, int heroIdx)
    {
        // uid % 100 keeps the last two decimal digits of a non-negative uid, and pos shifts from
        // there; for example, uid 12345 and pos 2 give 45 + 2 = 47.
        int last = uid % 100;
        int num = Fetcher.GetHeroPrefixSize();

        int finalIndex = last + pos;
        string str = string.Empty;

        // Positions below the starting prefix count wrap within that count, and later positions
        // wrap over all prefixes, so the fetcher's size must not be zero.
        if (pos < GameConstUtils.num_start_hero_prefix_size)
        {
            str = GetHeroPrefixName(finalIndex % GameConstUtils.num_start_hero_prefix_size);
        }
        else
        {
            str = GetHeroPrefixName(finalIndex % num);
        }

        str += CHero.GetHeroName(heroIdx);

        return str;
    }

    private static string GetHeroPrefixName(int sort)
    {
        CHeroPrefix prefix = Fetcher.GetCHeroPrefixByNoCopy(sort);
        if (prefix != null)
        {
            return prefix.Name;
        }
        return "未知";
    }

}
