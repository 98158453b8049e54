/*
 * Holds an opponent's display data read from a stream: VIP flag, title icon, name, and a list of
 * hero ids.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 战斗中对手玩家数据 
/// 2015.11.12 大改
/// </summary>
public class RaceOtherPlayer
{
    /// <summary>
    /// 拉取时间,情报拉取间隔
    /// </summary>
    public long NextPullTime;
    //-------------------------玩家数据-----------------------
    public bool IsVip;//玩家VIP
    public int TitleIconIdx; // 玩家称号 
    public string Name;// 玩家昵称
    public List<int> CareerBookList;//玩家门人图鉴，1btye表示数量，N个4btye表示英雄ID取的前6个
    /// <summary>
    /// Fields are read in declaration order. NextPullTime is not part of the stream, and ReadFrom
    /// leaves it unchanged.
    /// </summary>
    public void ReadFrom(BinaryReader ios) {
        IsVip = ios.ReadBoolean();
        TitleIconIdx = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
        CareerBookList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
    }


}
