/*
 * Maps transfer counts to hero rows: Group lists hero indices by transfer count, and
 * GainHeroByTransfer resolves one through CHero.Fetcher.
 */
using System;
using System.IO;

public class CHeroWrap:DescObject
{
    private static ICHeroWrapFetcher mFetcher = null;

    public static ICHeroWrapFetcher Fetcher
    {
        get { return CHeroWrap.mFetcher; }
        set { CHeroWrap.mFetcher = value; }
    }

    public int[] Group { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Group = NetUtils.ReadArraySizeByte(ios,IntSizeEnum.Int32); 
    }

    /// <summary>
    /// 根据转职次数获取该职业
    /// </summary>
    /// <param name="transferNum">转数</param>
    /// <returns>无则返回空</returns>
    public CHero GainHeroByTransfer(int transferNum)
    {
        // A count at or past the end of Group returns null; a negative count passes this check and
        // then throws when Group is indexed.
        if (Group.Length > transferNum)
        {
            CHero hero = CHero.Fetcher.GetCHeroNoCopy(Group[transferNum]);
            return  hero;
        }
        else
        {
            return null;
        }
    }
}
