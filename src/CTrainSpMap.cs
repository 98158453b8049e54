/*
 * Holds one group training map row read from a binary stream after the base fields, with member
 * ids and starting member ids, plus a static fetcher slot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// ID
/// 类型
/// 成员
/// 奖励
/// 训练图片
/// 需求前置地图
/// 开局队员
/// </summary>
public class CTrainSpMap : DescObject
{
    #region Serializable
    public int Type { get; private set; }
    public int[] Member { get; private set; }
    public int RewardSp { get; private set; }
    public int Reward { get; private set; }
    public string Pic { get; private set; }
    public int NeedMap { get; private set; }
    public List<int> StartMember { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Type comes from one byte, then Reward, NeedMap and RewardSp follow as four-byte integers
        // in that order, which differs from their declaration order.
        Type = ios.ReadByte();
        Reward = ios.ReadInt32();
        NeedMap = ios.ReadInt32();
        RewardSp = ios.ReadInt32();
        Pic = NetUtils.ReadUTF(ios);
        Member = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        // StartMember is read into a List rather than an array, so its entries can be added or
        // removed even though the property setter is private.
        StartMember = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
    }
    #endregion

    #region Public
    static ICTrainSpMapFetcher mFetcher = null;

    public static ICTrainSpMapFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    #endregion
}
