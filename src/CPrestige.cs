/*
 * Holds one row of the prestige (mastery) table: the owning sect, the mastery type, the level, the
 * cumulative experience and the display strings. GetKey packs a type and level into one integer.
 * GetCurLevelExp uses the replaceable Fetcher to turn cumulative LevelExp values into the
 * experience needed for a single level.
 */
using UnityEngine;
using System.IO;

//门派常量表
public class CPrestige : DescObject {
    static ICPrestigeFetcher mPrestigeFetcher;

    public static ICPrestigeFetcher Fetcher
    {
        get
        {
            return mPrestigeFetcher;
        }
        set
        {
            mPrestigeFetcher = value;
        }
    }


    /// <summary>
    /// 精通类型
    /// </summary>
    public int Type {
        get;
        private set;
    }
    /// <summary>
    /// 精通等级
    /// </summary>
    public int Level{
        get;
        private set;
    }
    /// <summary>
    /// 精通等级名称
    /// </summary>
    public string LevelName {
        get;
        private set;
    }
    /// <summary>
    /// 晋级精通值
    /// </summary>
    public int LevelExp {
        get;
        private set;
    }
    /// <summary>
    /// 下一个精通等级
    /// </summary>
    public int Next {
        get;
        private set;
    }
    /// <summary>
    /// 等级描述
    /// </summary>
    public string Desc {
        get;
        private set;
    }

    /// <summary>
    /// 精通图标
    /// </summary>
    public string Icon {
        get;
        private set;
    }

    /// <summary>
    /// 属于哪个门派
    /// </summary>
    public int Belong {
        get;
        private set;
    }

    /// <summary>
    /// 属于哪个门派
    /// </summary>
    public string BelongName {
        get;
        private set;
    }

    public static int GetKey(int prestigeType, int level) {
        // Example: type 2, level 15 gives 2015. Levels must stay below 1000 for keys not to
        // collide.
        return prestigeType * 1000 + level;
    }

    /// <summary>
    /// 返回精通升级当前需要的经验
    /// </summary>
    public static int GetCurLevelExp(int prestigeType, int level) {
        //以1级开始,选择第1级防止溢出
        if (level <= GameConstUtils.num_start_prestige_level) {
            // At or below the start level there is no earlier row to subtract, so the row's own
            // LevelExp is returned as it is. A missing row gives 0.
            var cp = Fetcher.GetCPrestigeNoCopy(prestigeType, level);
            if (cp != null) {
                return cp.LevelExp;
            }
            return 0;
        } else {
            var c1 = Fetcher.GetCPrestigeNoCopy(prestigeType, level);
            var c2 = Fetcher.GetCPrestigeNoCopy(prestigeType, level - 1);
            if (c1 == null || c2 == null)
                return 0;
            // Higher levels return the difference between consecutive cumulative values. For
            // example, level 3 with LevelExp 500 and level 2 with 300 gives 200. If either row is
            // missing, the result is 0.
            return c1.LevelExp - c2.LevelExp;
        }

    }

    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Belong and Type each take one byte and Level takes two. Next and LevelExp are 32-bit,
        // and the four strings follow. This order must match the stream.
        Belong = ios.ReadByte();
        Type = ios.ReadByte();
        Level = ios.ReadInt16();
        Next = ios.ReadInt32();
        LevelExp = ios.ReadInt32();
        LevelName = NetUtils.ReadUTF(ios);
        BelongName = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
        Icon = NetUtils.ReadUTF(ios);
    }
}
