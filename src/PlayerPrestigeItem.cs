/*
 * Holds one pair of prestige level and experience, either read from a stream or created at the
 * configured start level with zero experience.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 玩家声望类型
/// </summary>
public class PlayerPrestigeItem
{
    public int Lv;//声望等级
    public int Exp;//声望经验

    public void ReadFrom(BinaryReader ios) {
        // The level is stored in the stream as a 16-bit value.
        Lv = ios.ReadInt16();
        Exp = ios.ReadInt32();
    }

    public static PlayerPrestigeItem InitStartPrestige() {
        PlayerPrestigeItem item = new PlayerPrestigeItem();
        item.Lv = GameConstUtils.num_start_prestige_level;
        item.Exp = 0;
        return item;
    }
}
