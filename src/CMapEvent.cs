/*
 * Holds one map event row (its type, loot id and description) read from a binary stream after the
 * base fields, plus a static fetcher slot.
 */
using System;
using System.IO;
using UnityEngine;

public class CMapEvent : DescObject
{
    
    public enum MapEventType
    {
        None = 0,   //描述地点，攻略
        BranchTask = 1, //分支任务
        JudgeEvent = 2, //决策事件
        End = 3,
        Reset = 4,  //重置
    }
    #region Serializable
    public MapEventType Type { get; private set; }
    public string Desc { get; private set; }
    public int LootID { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // The type comes from one byte and is cast without checking it against MapEventType.
        Type = (MapEventType)ios.ReadByte();
        LootID = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);

    }
    #endregion

    #region Public
    static ICMapEventFetcher mFetcher = null;
    public static ICMapEventFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }
    #endregion
}
