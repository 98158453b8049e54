/*
 * Holds an expedition entry, with its monster list and reward list read from binary data, plus a
 * static fetcher that can be replaced freely.
 */
using System;
using System.IO;

/*
 * 远征
 * 
 */

public class CExpedition : DescObject
{
    private static ICExpeditionFetcher mFetcher;

    public static ICExpeditionFetcher Fetcher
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

    public int[] Reward { get; private set; }

    // NPC
    public int[] Monster { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);

        // Monster is read before Reward; both arrays come from ReadArraySizeByte with 32-bit
        // elements.
        Monster = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Reward = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
}
