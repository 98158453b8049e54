/// <summary>
/// Holds one travel-event record: the DescObject base fields followed by an icon string read from
/// the stream.
/// </summary>
public class CTravelEvent : DescObject
{
    public CTravelEvent()
    {
    }

    private static ICTravelEventFetcher mFetcher;
    public static ICTravelEventFetcher Fetcher
    {
        get { return mFetcher; }
        set { mFetcher = value; }
    }

    public string Icon { get; private set; }

    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Icon = NetUtils.ReadUTF(ios);
    }
}
