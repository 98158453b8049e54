/*
 * Holds one row of the medal table, filled by Serialize after the DescObject base fields. The
 * static helper GetMedalSprite goes through the replaceable Fetcher to find a medal by index, then
 * takes the sprite named by its Pic from the common UI atlas.
 */
using UnityEngine;
using System.IO;

//勋章常量表
public class CMedal : DescObject {

    static ICMedalFetcher mFetcher;

    public static ICMedalFetcher Fetcher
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
    /// 勋章图标
    /// </summary>
    public string Pic {
        get;
        private set;
    }
    /// <summary>
    /// 排序
    /// </summary>
    public int Sort {
        get;
        private set;
    }
    /// <summary>
    /// 达成条件
    /// </summary>
    public string Desc {
        get;
        private set;
    }
    /// <summary>
    /// 达成条件
    /// </summary>
    public string Source {
        get;
        private set;
    }

    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Sort comes first as a 16-bit value. Pic, Source and Desc then follow in that order,
        // which is not the order they are declared in.
        Sort = ios.ReadInt16();
        Pic= NetUtils.ReadUTF(ios);
        Source = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
    }

    public static Sprite GetMedalSprite(int medalIdx)
    {
        // Fetcher must already be assigned, because it is dereferenced directly. A medal index
        // with no row gives a null sprite instead of an atlas lookup.
        var cm = Fetcher.GetCMedalNoCopy(medalIdx);
        if (cm != null) {
            return UIRootMgr.Instance.CommonAtlas.GetSprite(cm.Pic);
        }
        return null;
    }
}
