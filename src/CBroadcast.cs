/*
 * Holds one guild broadcast record read from a binary stream, plus a static fetcher slot shared by
 * all instances. Serialize lets the base class read its part first, then reads the fields below in
 * stream order.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary> 不与Excel表结构一致,这是公会广播 </summary>
public class CBroadcast : DescObject
{
    /// <summary> 广播等级 </summary>
    public enum PriorityEnum
    {
        Primary = 0,    // 来自管理层之外的玩家正常广播&大都护或皇帝拍卖结果
        Senior = 1,    // 来自管理层的广播
        GM = 2,
    }

    # region Serializable

    public string Describe { get; private set; }
    public bool Priority { get; private set; }
    public int Round { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Field order must match the stream; Round comes from a single unsigned byte, so it ranges
        // 0 to 255.
        Priority = ios.ReadBoolean();
        Round = ios.ReadByte();
        Describe = NetUtils.ReadUTF(ios);
    }

    #endregion

    # region Public

    static ICBroadcastFetcher mFetcher = null;

    public static ICBroadcastFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }

    #endregion
}
