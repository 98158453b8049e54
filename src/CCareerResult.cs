/*
 * Holds a career result record whose win and lose texts can be filled in with a hero name; its
 * static fetcher can be set only once.
 */
using System;
using System.IO;

public class CCareerResult : DescObject
{
    private static ICCareerResultFetcher mFetcher;

    public static ICCareerResultFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            if (CCareerResult.mFetcher == null)
            {
                CCareerResult.mFetcher = value;
            }
        }
    }

    private string WinDesc;
    private string LoseDesc;

    public int Quality { get; private set; }
    public int[] Type { get; private set; }
    public int[] TypeMisc { get; private set; }
    public int NextEvent { get; private set; }
    public int NextProp { get; private set; }
    public int[] NatureType { get; private set; }
    public int[] NatureValue { get; private set; }
    public PromType[] PromType { get; private set; }
    public int[] WinPromMax { get; private set; }
    public int[] WinPromMin { get; private set; }
    public int[] LosePromMax { get; private set; }
    public int[] LosePromMin { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Only Quality (one byte) and the two description strings are read, in this order, after
        // the base fields.
        Quality = ios.ReadByte();
        WinDesc = NetUtils.ReadUTF(ios);
        LoseDesc = NetUtils.ReadUTF(ios);
    }

    public string GetWinDesc(string heroName)
    {
        // Each "&" in the stored text is replaced by heroName; GetLoseDesc does the same for the
        // losing text.
        return WinDesc.Replace("&", heroName);
    }


    public string GetLoseDesc(string heroName)
    {
        return LoseDesc.Replace("&", heroName);
    }
}
