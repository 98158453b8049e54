/*
 * Wraps an error status record that carries only the base fields, with a static fetcher that can
 * be set only once.
 */
using System.IO;

public class CErrorStatus : DescObject
{
    private static ICErrorStatusFetcher mFetcher;

    public static ICErrorStatusFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            if (CErrorStatus.mFetcher == null)
            {
                CErrorStatus.mFetcher = value;
            }
        }
    }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
    }
}
