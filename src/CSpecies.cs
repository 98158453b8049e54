/*
 * Holds one row of the species table: type, description texts, base hero, talent, passive spells,
 * attribute points and five float attribute bonuses, read after the DescObject base fields. The
 * Fetcher can only be assigned once. The static helpers look a species up by type through the
 * Fetcher and fall back to a fixed text or an empty string when no row exists.
 */
using UnityEngine;
using System.IO;

//种族常量表
public class CSpecies : DescObject {
    static ICSpeciesFetcher mFetcher;

    public static ICSpeciesFetcher Fetcher
    {
        get
        {
            return mFetcher;
        }
        set
        {
            // Only the first non-null assignment takes effect, and later ones are ignored.
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }

	//种族类型
    public int Type {
        get;
        private set;
    }
    //种族描述
    public string Desc {
        get;
        private set;
    }
    //种族基础战力（属性倾向）
    public int BasicHero {
        get;
        private set;
    }

    //被动伙伴技能集合
    public int[] PassiveSpell {
        get;
        private set;
    }

    //种族天赋
    public int SpeciesTalent {
        get;
        private set;
    }

    //生涯资源展示顺序
    public int CareerSort {
        get;
        private set;
    }

    //武发加成
    public float StrAdd {
        get;
        private set;
    }
    //心发加成
    public float BrainsAdd {
        get;
        private set;
    }
    //技发加成
    public float AgiAdd {
        get;
        private set;
    }
    //韧性加成
    public float ConAdd {
        get;
        private set;
    }
    //活力加成
    public float VitAdd {
        get;
        private set;
    }

    /// <summary>
    /// 文字颜色
    /// </summary>
    public string Color
    {
        get;
        private set;
    }

    /// <summary>
    /// 解锁描述
    /// </summary>
    public string UnlockDesc
    {
        get;
        private set;
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    public string ObtainDesc
    {
        get;
        private set;
    }
    /// <summary>
    /// 属性加点
    /// </summary>
    public int Point
    {
        get;
        private set;
    }

    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Type is one byte and CareerSort two. BasicHero, SpeciesTalent and Point are 32-bit.
        Type = ios.ReadByte();
        CareerSort = ios.ReadInt16();        
        BasicHero = ios.ReadInt32();
        SpeciesTalent = ios.ReadInt32();
        Point = ios.ReadInt32();
        // The five bonuses are 4-byte floats read in the order Str, Brains, Agi, Con, Vit.
        // Swapping any two would silently mix up the attributes.
        StrAdd = ios.ReadSingle();
        BrainsAdd = ios.ReadSingle();
        AgiAdd = ios.ReadSingle();
        ConAdd = ios.ReadSingle();
        VitAdd = ios.ReadSingle();
        Desc = NetUtils.ReadUTF(ios);
        UnlockDesc = NetUtils.ReadUTF(ios);
        ObtainDesc = NetUtils.ReadUTF(ios);
        // PassiveSpell is an Int32-width array and is read last, after the three strings.
        PassiveSpell = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// 获取种族名称
    /// </summary>
    public static string GetSpeciesName(int type) {
        var cs = Fetcher.GetCSpeciesByNoCopy(type);
        if (cs == null) {
            // A missing species returns this fixed literal, and Name is returned without going
            // through LangMgr.
            return "未知种族";
        } else {
            return cs.Name;
        }
    }

    /// <summary>
    /// 获取种族解锁描述
    /// </summary>
    public static string GetSpeciesUnlockDesc(int type)
    {

        var cs = Fetcher.GetCSpeciesByNoCopy(type);
        if (cs == null)
        {
            // A missing species gives an empty string, not null, so callers can display the result
            // directly.
            return string.Empty;
        }

        return cs.UnlockDesc;

    }

    public static string GetSpeciesObtainDesc(int type)
    {
        var cs = Fetcher.GetCSpeciesByNoCopy(type);
        if (cs == null)
        {
            // Like the unlock text, a missing species gives an empty string.
            return string.Empty;
        }

        return cs.ObtainDesc;
    }

    public static string GetSpeciesPic(int num)
    {
        // No lookup is made. For example, num 3 gives "head3".
        return string.Format("head{0}", num);
    }
}
