/// <summary>
/// Holds one spell record read from a binary stream. Serialize lets DescObject read its own fields
/// first, then reads the spell fields in a fixed order. Static helpers build sprite names from a
/// quality or type number. GetSpellName looks up a name through the shared fetcher and sends ids at
/// or above the sub-spell start to CSubSpell.
/// </summary>
public class CSpell : DescObject
{
    public CSpell()
    {
    }

    static private ICSpellFetcher mSpellFetcher;
    /// <summary>
    /// The setter stores a value only while no fetcher is held, so the first non-null assignment
    /// sticks and later assignments are ignored.
    /// </summary>
    static public ICSpellFetcher Fetcher
    {
        get { return mSpellFetcher; }
        set
        {
            if (mSpellFetcher == null)
            {
                mSpellFetcher = value;
            }
        }
    }

    public SpellTypeEnum Type { get; private set; }

    public int Cd { get; private set; }

    public int SpellBook { get; private set; }

    public string Icon { get; private set; }

    public string Desc { get; private set; }

    public int Quality { get; private set; }

    public int[] damageEffect { get; private set; }

    public int[] weatherEffect { get; private set; }

    public int[] attEffect { get; private set; }

    /// <summary>
    /// Each get builds a new one-element array, so a caller that changes the result does not affect
    /// other callers.
    /// </summary>
    public string[] AttackEffect
    {
        get
        {
            return new string[] { "normalAtkEf" };
        }
    }
    public string[] GethitEffect
    {
        get
        {
            return new string[] { "normalDefEf" };
        }
    }
    public string[] AttackAction
    {
        get
        {
            return new string[] { "normalAtkAct" };
        }
    }
    public string[] GethitAction
    {
        get
        {
            return new string[] { "normalDefAct" };
        }
    }
    public float GethitEffectDelay
    {
        get
        {
            return 0.5f;
        }
    }
    /// <summary>
    /// The reads must follow the writer's field order exactly. Quality comes from one unsigned byte
    /// (0–255), and Cd comes from a signed Int16.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (SpellTypeEnum)ios.ReadByte();
        Quality = ios.ReadByte();
        Cd = ios.ReadInt16();
        SpellBook = ios.ReadInt32();
        // The three effect arrays are read through NetUtils with Byte, Byte and Int16 element
        // sizes, in this order.
        weatherEffect = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        attEffect = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
        damageEffect = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
        Icon = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// For example, quality 3 gives "btn_jinengkuang_3". The number is inserted as is, with no
    /// range check.
    /// </summary>
    public static string GetSpellFrameByQuality(int quality)
    {
        return string.Format("btn_jinengkuang_{0}", quality);
    }
    public static string GetAddSpellImgByQuality(int quality)
    {
        return string.Format("btn_addspell_{0}", quality);
    }
    public static string GetWeatherIcon(int type)
    {
        return string.Format("icon_weather_{0}", type);
    }
    public static string GetSpellAttrIcon(int type)
    {
        return string.Format("icon_spellAttr_{0}", type);
    }

    /// <summary>
    /// Fetcher must already be set. An id at or above id_subspell_start is resolved by CSubSpell,
    /// and any other unknown id returns an empty string.
    /// </summary>
    public static string GetSpellName(int spellId)
    {
        if (spellId >= GameConstUtils.id_subspell_start)
        {
            return CSubSpell.GetSubSpellName(spellId);
        }
        CSpell cache = CSpell.Fetcher.GetCSpellNoCopy(spellId);
        if (cache == null)
        {
            return string.Empty;
        }
        return cache.Name;
    }
}
