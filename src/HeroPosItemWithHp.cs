/*
 * Decodes a player's heroes, each with a position and health, from a binary stream. ReadFromList
 * reads a one-byte count and then reads that many entries through ReadFrom.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
/// <summary>
/// 玩家英雄 带位置 生命
/// </summary>
public class HeroPosItemWithHp {
    public int Index; // 英雄位置
    public int Hp; // 英雄生命
    /// <summary>
    /// Health is read first as a 16-bit value. The width of the position depends on sizeEnum, and
    /// any other enum value reads nothing and leaves Index at 0.
    /// </summary>
    public void ReadFrom(BinaryReader ios, IntSizeEnum sizeEnum) {
        Hp = ios.ReadInt16();
        if (sizeEnum == IntSizeEnum.Byte)
        {
            Index = ios.ReadByte();
        }
        else if (sizeEnum == IntSizeEnum.Int32)
        {
            Index = ios.ReadInt32();
        }
    }
    public static List<HeroPosItemWithHp> ReadFromList(BinaryReader ios, IntSizeEnum sizeEnum)
    {
        List<HeroPosItemWithHp> heroList = new List<HeroPosItemWithHp>();
        // The count is a single byte, so a list holds at most 255 heroes.
        int len = ios.ReadByte();
        for (int i = 0; i < len; i++)
        {
            HeroPosItemWithHp hitem = new HeroPosItemWithHp();
            hitem.ReadFrom(ios, sizeEnum);
            heroList.Add(hitem);
        }
        return heroList;
    }
}
