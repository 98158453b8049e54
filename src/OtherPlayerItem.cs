/*
 * Reads a minimal player record in a fixed stream order: VIP flag, title icon, player index, then
 * name.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 简易玩家数据
/// </summary>
public class OtherPlayerItem
{
    public int PlayerIdx;//玩家Idx
    public bool IsVip;//玩家vip
    public int TitleIconIdx; // 玩家称号
    public string Name;// 玩家明称
    public void ReadFrom(BinaryReader ios)
    {
        IsVip = ios.ReadBoolean();
        TitleIconIdx = ios.ReadInt32();
        PlayerIdx = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
    }
}
