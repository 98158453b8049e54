/*
 * Holds one tower climbing row read from a binary stream after the base fields, plus a static
 * fetcher slot shared by all instances.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致，这是英雄爬塔 </summary>
public class CTower : DescObject
{
    #region Serializable
    public int Level { get; private set; }
    public int Exp { get; private set; }
    public int Gold { get; private set; }
    public string Pic { get; private set; }
    public int[] FloorNum { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        Gold = ios.ReadInt32();
        Exp = ios.ReadInt32();
        // Level is only 16 bits in the stream, and FloorNum is read with IntSizeEnum.Byte unlike
        // the Int32 arrays elsewhere.
        Level = ios.ReadInt16();
        Pic = NetUtils.ReadUTF(ios);
        FloorNum = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
    }
    #endregion

    #region Public
    static ICTowerFetcher mFetcher = null;

    public static ICTowerFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    #endregion
}
