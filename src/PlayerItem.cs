using System.IO;
using UnityEngine;

/// <summary>
/// 玩家数据  （用于玩家竞技场）
/// </summary>
public class PlayerItem
{
    //-----------------------基本信息------------------------
    public int Idx;//玩家id
    public string Name;//玩家昵称
    public int TitleIconIdx; // 玩家称号 
    public bool IsVip; // 玩家vip 
    public void ReadFrom(BinaryReader ios)
    {
    }
    /// <summary>
    /// Reads only Idx and name; TitleIconIdx and IsVip keep their default values.
    /// </summary>
    public void ReadFromBase(BinaryReader ios)
    {
        Idx = ios.ReadInt32();
        Name = NetUtils.ReadUTF(ios);
    }
}
