/*
 * Holds one row of the recruit-pool table. It holds whether a draw consumes items, a description
 * and a background picture name, and a species array with a matching weight array, all read after
 * the DescObject base fields. The Fetcher can be replaced at any time.
 */
using UnityEngine;
using System.IO;

//招募池 常量表
public class CRecruitMap : DescObject {
    static ICRecruitMapFetcher mFetcher;

    public static ICRecruitMapFetcher Fetcher
    {
        get 
        {
            return mFetcher;
        }

        set
        {
            mFetcher = value;
        }
    }

    /// <summary>
    /// 招募池说明
    /// </summary>
    public string Desc {
        get;
        private set;
    }
    /// <summary>
    /// 种族分布
    /// </summary>
    public int[] Species
    {
        get;
        private set;
    }
    /// <summary>
    /// 种族加权
    /// </summary>
    public int[] Weight
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否消耗道具,true消耗
    /// </summary>
    public bool Consume {
        get;
        private set;
    }

    /// <summary>
    /// 卡池背景图
    /// </summary>
    public string Pic{
        get;private set;
    }


    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Consume is a single boolean byte, and it comes before the two strings.
        Consume = ios.ReadBoolean();
        Desc = NetUtils.ReadUTF(ios);
        Pic = NetUtils.ReadUTF(ios);
        // Species is read with Byte width and Weight with Int32 width. No check is made that the
        // two arrays have the same length.
        Species = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        Weight = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }
}
