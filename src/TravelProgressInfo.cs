/*
 * Holds the state of one travel run. ReadFrom refills it from a binary stream in a fixed order:
 * progress and team level as bytes, the travel index as Int32, then the hero list, current event
 * ids and dropped goods.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TravelProgressInfo
{
    public int CurTravelIdx;
    public int TravelTeamLevel;
    public int TravelProgress;
    public List<HeroPosItemWithHp> HeroList = new List<HeroPosItemWithHp>();
    public List<int> CurEventList = new List<int>();
    public List<GoodsDrop> GoodsList = new List<GoodsDrop>();
    public List<int> FinishSmallEventList = new List<int>();

    public void ReadFrom(BinaryReader ios)
    {
        TravelProgress = ios.ReadByte();
        TravelTeamLevel = ios.ReadByte();
        CurTravelIdx = ios.ReadInt32();
        // The hero list uses a byte-sized count, and the event list is byte-counted Int32 ids.
        HeroList = HeroPosItemWithHp.ReadFromList(ios,IntSizeEnum.Byte);
        CurEventList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
        GoodsList = GoodsDrop.SerializeList(ios);
    }
}
