/*
 * Holds one map row read from a binary stream and turns its Terrain strings into a dictionary of
 * terrain items keyed by slot index. Serialize must run first so that Terrain is filled before
 * GetTerrainItemDic reads it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CMapData : DescObject
{

    public enum MapType
    {
        None = 0,
        SingleMap = 1,  //单城镇的地图
    }

    #region Serializable
    public string Desc { get; private set; }
    public MapType Type { get; private set; }
    public string[] Terrain { get; private set; }
    public int MapID { get; private set; }
    public int[] Ending { get; private set; }
    public int NextMap { get; private set; }
    public string Pic { get; private set; }
    public int[] HeroAdd { get; private set; }
    public int[] CareerAdd { get; private set; }
    public int MaxLevel { get; private set; }
    public CDevelopRace.DevelopEnum RaceType { get; private set; }

    public string[] Dialog { get; private set; }
    
    public int[] DialogHero { get; private set; }
    public int[] DialogPos { get; private set; }
    
    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Type and RaceType each come from a single byte and are cast without range checks, and
        // MaxLevel is a 16-bit value.
        Type = (MapType)ios.ReadByte();
        RaceType = (CDevelopRace.DevelopEnum)ios.ReadByte();
        MaxLevel = ios.ReadInt16();
        MapID = ios.ReadInt32();
        NextMap = ios.ReadInt32();
        Pic = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        CareerAdd = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Ending = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        HeroAdd = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Terrain = NetUtils.ReadStrArray(ios);
       
        // DialogPos is read with IntSizeEnum.Byte where the other int arrays use Int32, so its
        // element layout in the stream differs.
        DialogPos = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        DialogHero = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Dialog = NetUtils.ReadStrArray(ios);
    }

    /// <summary>
    /// Each non-empty entry is split on commas: the first part is parsed as the status and the
    /// second is taken as the name, so 1,Forest at index 3 gives Pos 3, Status 1 and Name Forest.
    /// Entries with fewer than two parts are skipped, parts past the second are ignored, and a
    /// non-numeric first part makes int.Parse throw.
    /// </summary>
    public Dictionary<int, MapTerrainItem> GetTerrainItemDic()
    {
        var dic = new Dictionary<int, MapTerrainItem>();
        
        for(int i = 0; i < Terrain.Length; i++)
        {
            if(Terrain[i] != string.Empty)
            {
                string[] splites = Terrain[i].Split(',');
                if(splites.Length >= 2)
                {
                    MapTerrainItem item = new MapTerrainItem() { Pos = i, Status = int.Parse(splites[0]), Name = splites[1] };
                    dic.Add(i, item);
                }
            }
            
        }
        return dic;
    }
    #endregion

    #region Public
    static ICMapDataFetcher mFetcher = null;
    public static ICMapDataFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    #endregion
}
