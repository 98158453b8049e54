/*
 * Holds one group training member node read from a binary stream and links nodes together through
 * NextMember ids. GetChildMembers resolves those ids through the static Fetcher, so Fetcher must
 * be assigned before that method is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// ID
/// 概述
/// 胜利描述
/// 战斗ID
/// 可接取的后续任务
/// 坐标
/// </summary>
public class CTrainSpMember : DescObject
{
    #region Serializable
    public string Desc { get; private set; }
    public string WinDesc { get; private set; }
    public int BattleID { get; private set; }
    public int[] NextMember { get; private set; }
    public int[] Position { get; private set; }

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // BattleID comes first, then both texts, then the Position and NextMember arrays, and this
        // order must match the stream.
        BattleID = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
        WinDesc = NetUtils.ReadUTF(ios);
        Position = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        NextMember = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
    #endregion

    #region Public
    static ICTrainSpMemberFetcher mFetcher = null;

    public static ICTrainSpMemberFetcher Fetcher { get { return mFetcher; } set { mFetcher = value; } }

    /// <summary>
    /// Keeps NextMember order and drops any id the fetcher returns null for, so the list can be
    /// shorter than NextMember. An empty NextMember gives an empty list.
    /// </summary>
    public List<CTrainSpMember> GetChildMembers()
    {
        List<CTrainSpMember> tempList = new List<CTrainSpMember>();
        for(int i = 0; i < NextMember.Length; i++)
        {
            var member = Fetcher.GetCTrainSpMemberNoCopy(NextMember[i]);
            if(member != null)
            {
                tempList.Add(member);
            }
        }
        return tempList;
    }
    #endregion
}
