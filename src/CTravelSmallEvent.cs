/// <summary>
/// Holds one small travel event read from a binary stream: an effect kind from TravelEffectEnum, an
/// Int32 parameter and a description. Param carries the number that goes with that kind.
/// </summary>
public class CTravelSmallEvent : DescObject
{
    public enum TravelEffectEnum : int
    {
        None = 0,
        Nothing = 1,    // 干白工
        Battle = 2, // 战斗
        ChangeProgress = 3, // 改变评分
        ChangeHp = 4,   // 改变体力
        RebirthHp = 5,  // 重生剩余hp
    }

    public CTravelSmallEvent()
    {
    }

    private static ICTravelSmallEventFetcher mFetcher;
    public static ICTravelSmallEventFetcher Fetcher
    {
        get { return mFetcher; }
        set { mFetcher = value; }
    }

    public string Desc { get; private set; }

    public CTravelSmallEvent.TravelEffectEnum Type { get; private set; }

    public int Param { get; private set; }

    /// <summary>
    /// Type is one unsigned byte cast to the enum with no range check. The order must match the
    /// writer.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (CTravelSmallEvent.TravelEffectEnum)ios.ReadByte();
        Param = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
    }
}
