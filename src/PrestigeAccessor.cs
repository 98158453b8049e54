/*
 * Keeps the player's prestige entries keyed by prestige type. They are filled from a stream and
 * updated locally, and any lookup for a type with no entry falls back to the configured start
 * level.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 声望数据管理
/// </summary>
public class PrestigeAccessor
{
    public bool IsInit = false;//是否初始化 
    public Dictionary<int, PlayerPrestigeItem> PrestigeDict = new Dictionary<int, PlayerPrestigeItem>();//玩家声望系统

    public void ReadFrom(BinaryReader ios)
    {
        // Replaces the whole dictionary. The data is a count byte followed by (type byte, item)
        // entries, and a repeated type keeps the last item.
        PrestigeDict = new Dictionary<int, PlayerPrestigeItem>();
        int length = ios.ReadByte();
        for (int i = 0; i < length; i++)
        {
            PlayerPrestigeItem prestige = new PlayerPrestigeItem();
            int type = ios.ReadByte();
            prestige.ReadFrom(ios);  
            PrestigeDict[type] = prestige;
        }
    }
    //设置声望
    public void SetPrestige(int prestigeType,int level,int exp)
    {
        PlayerPrestigeItem item = null;
        // An existing item is updated in place, so references to it held elsewhere see the new
        // values. An item is created only when the type is missing.
        PrestigeDict.TryGetValue(prestigeType, out item);
        if (item == null)
        {
            item = new PlayerPrestigeItem();
        }
        item.Lv = level;
        item.Exp = exp;
        PrestigeDict[prestigeType] = item;
    }
    // 获取声望
    public PlayerPrestigeItem GetPrestige(int prestigeType)
    {
        PlayerPrestigeItem prestigeItem;
        PrestigeDict.TryGetValue(prestigeType, out prestigeItem);
        if (prestigeItem == null)
        {
            // A fresh default is returned on every call and is never stored, so changes made to it
            // are not kept.
            prestigeItem = PlayerPrestigeItem.InitStartPrestige();
        }
        return prestigeItem;
    }
    // 获取声望等级
    public int GetPrestigeLevel(int prestigeType)
    {
        PlayerPrestigeItem prestigeItem;
        PrestigeDict.TryGetValue(prestigeType, out prestigeItem);
        if (prestigeItem == null)
        {
            // This gives the same level as InitStartPrestige without creating an item.
            return GameConstUtils.num_start_prestige_level;
        }
        return prestigeItem.Lv;
    }
}
