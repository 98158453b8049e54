/*
 * Decodes a compact player record: the base fields, then sect, level and a birth value that can
 * also carry an age.
 */
using System.IO;
using UnityEngine;

public class NetMiniPlayer : DescObject
{
    public short Level; //玩家等级
    public int Age; // 玩家年龄
    public int SectId;// 玩家门派

    public long BirthTime; //出生时间 版本变化 年龄改为日期 

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        SectId = ios.ReadByte();
        Level = ios.ReadInt16();
        BirthTime = 0;
        Age = 0;
        BirthTime = ios.ReadInt64();
        // A value below 1000000 is treated as an age, so 25 gives Age 25. Larger values leave Age
        // at 0.
        if (BirthTime < 1000000)
        {
            Age = (int)BirthTime;
        }
    }
}
