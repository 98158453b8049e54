/*
 * Holds one row of the sect quest table. It holds the owning prestige, the target prestige and
 * team levels, the difficulty, the reward, map and battle ids, and dialogue arrays, all read after
 * the DescObject base fields. GetName looks a quest up through the replaceable Fetcher and returns
 * its localized name, or a generic unknown text when no row exists.
 */
using System.IO;

//门派任务
public class CPrestigeQuest : DescObject {

    /// <summary>
    /// 前端用于类别区分
    /// </summary>
    public enum PrestigeQuestEnum {
        /// <summary>
        /// Stored as one byte in the stream. Any byte other than 0–2 still casts to this enum
        /// without an error.
        /// </summary>
        None,
        Once,             //只能做一次
        Repeat            //多次可做	        
    }

    /// <summary>
    /// 门派任务接口
    /// </summary>
    static ICPrestigeQuestFetcher mPrestigeQuestFetcher;

    public static ICPrestigeQuestFetcher Fetcher
    {
        get
        {
            return mPrestigeQuestFetcher;
        }
        set
        {
            mPrestigeQuestFetcher = value;
        }
    }



    /// <summary>
    /// 精通类
    /// </summary>
    public PrestigeQuestEnum Type {
        get;
        private set;
    }    
    /// <summary>
    /// 所属精通id,对应cprestige 
    /// </summary>
    public int Prestige {
        get;
        private set;
    }
    /// <summary>
    /// 目标精通等级
    /// </summary>
    public int PrestigeLevel {
        get;
        private set;
    }
    /// <summary>
    /// 目标团队等级
    /// </summary>
    public int TeamLevel {
        get;
        private set;
    }

    /// <summary>
    /// 任务概述
    /// </summary>
    public string Desc {
        get;
        private set;
    }

    /// <summary>
    ///  道具收集-显示
    /// </summary>
    public int Difficulty {
        get;
        private set;
    }

    /// <summary>
    /// 任务奖励
    /// </summary>
    public int Reward {
        get;
        private set;
    }

    /// <summary>
    /// 地图剧情对话
    /// </summary>
    public string[] Dialog {
        get;
        private set;
    }
    public int[] DialogHero {
        get;
        private set;
    }
    public int[] DialogPos {
        get;
        private set;
    }

    public int Map {
        get;
        private set;
    }
    public int BattleSetting {
        get;
        private set;
    }
    public int Sort {
        get;
        private set;
    }


    public string Author {
        get;
        private set;
    }


    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // The three byte fields come first and the three 16-bit fields next. BattleSetting, Map
        // and Reward are 32-bit. Desc and Author are strings.
        Prestige = (int)ios.ReadByte();
        Difficulty = (int)ios.ReadByte();
        Type = (PrestigeQuestEnum)ios.ReadByte();
        Sort = ios.ReadInt16();
        TeamLevel = ios.ReadInt16();
        PrestigeLevel = ios.ReadInt16();
        BattleSetting = ios.ReadInt32();
        Map = ios.ReadInt32();
        Reward = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
        Author= NetUtils.ReadUTF(ios);
        // DialogPos is read with Byte width and DialogHero with Int32 width. Dialog is a string
        // array read last. The order of the reads must match the stream.
        DialogPos = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        DialogHero = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
        Dialog = NetUtils.ReadStrArray(ios);
      
    }

    /// <summary>
    /// 获取门派任务名称
    /// </summary>
    public static string GetName(int questId) {
        // Fetcher must already be assigned. A missing quest gives LangMgr.GetUnknown() rather than
        // null.
        var pq = Fetcher.GetCPrestigeQuestNoCopy(questId);
        if(pq==null)
        {
            return LangMgr.GetUnknown();
        }
        // Name comes from the DescObject base and is passed through LangMgr as a text key, not
        // shown raw.
        return LangMgr.GetText(pq.Name);
    }

}
