/// <summary>
/// Holds one sub-spell record: its effect, targeting, weather, attribute-bonus and hit-presentation
/// data, read from a binary stream after the DescObject base fields. A copy constructor duplicates
/// a record field by field. GetSubSpellName resolves a name through the shared fetcher, and
/// CSpell.GetSpellName sends high ids here.
/// </summary>
public class CSubSpell : DescObject
{

    public CSubSpell()
    {
    }

    /// <summary>
    /// The array properties are copied by reference, so the copy and origin share GethitEffect,
    /// GethitValue, AddAttribute and AddValue.
    /// </summary>
    public CSubSpell(CSubSpell origin)
        : base(origin)
    {
        Display = origin.Display;
        EffectType = origin.EffectType;
        GethitEffect = origin.GethitEffect;
        GethitValue = origin.GethitValue;
        EffectMisc = origin.EffectMisc;
        TargetSelect = origin.TargetSelect;
        WeatherEffect = origin.WeatherEffect;
        PromType = origin.PromType;
        EffectRound = origin.EffectRound;
        TargetCamp = origin.TargetCamp;
        PromMisc = origin.PromMisc;
        Duration = origin.Duration;
        PromValue = origin.PromValue;
        AddAttribute = origin.AddAttribute;
        AddValue = origin.AddValue;
    }

    private static ICSubSpellFetcher mSubSpellFetcher;
    /// <summary>
    /// Only the first non-null fetcher assigned is kept. Later assignments are ignored.
    /// </summary>
    static public ICSubSpellFetcher Fetcher
    {
        get { return mSubSpellFetcher; }
        set
        {
            if (mSubSpellFetcher == null)
            {
                mSubSpellFetcher = value;
            }
        }
    }

    public bool Display { get; private set; }

    public EffectTypeEnum EffectType { get; private set; }

    public EffectMiscTypeEnum EffectMisc { get; private set; }

    public SpellObjective TargetSelect { get; private set; }

    public SpellWeatherEnum WeatherEffect { get; private set; }

    public SpellAttributeEnum PromType { get; private set; }

    public string[] GethitEffect { get; private set; }

    public string[] GethitValue { get; private set; }

    public int EffectRound { get; private set; }

    public int TargetCamp { get; private set; }

    public int PromMisc { get; private set; }

    public int Duration { get; private set; }

    public int PromValue { get; private set; }

    public SpellAttributeEnum[] AddAttribute { get; private set; }

    public int[] AddValue { get; private set; }

    /// <summary>
    /// Each action and effect getter returns a fresh fixed one-element array. GethitEffect is the
    /// only one loaded from data.
    /// </summary>
    public string[] AttackEffect
    {
        get
        {
            return new string[] { "normalAtkEf" };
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
    /// <summary>
    /// Every single-byte field here is read unsigned (0–255). Duration is a signed Int16 and
    /// PromValue is an Int32. The order must match the writer.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Display = ios.ReadBoolean();
        EffectType = (EffectTypeEnum)ios.ReadByte();
        EffectMisc = (EffectMiscTypeEnum)ios.ReadByte();
        EffectRound = ios.ReadByte();
        TargetCamp = ios.ReadByte();
        TargetSelect = (SpellObjective)ios.ReadByte();
        WeatherEffect = (SpellWeatherEnum)ios.ReadByte();
        PromType = (SpellAttributeEnum)ios.ReadByte();
        PromMisc = ios.ReadByte();
        Duration = ios.ReadInt16();
        PromValue = ios.ReadInt32();
        GethitEffect = NetUtils.ReadStrArray(ios);
        GethitValue = NetUtils.ReadStrArray(ios);
        // One count byte (0–255) is followed by that many bytes, each cast to SpellAttributeEnum
        // with no range check.
        int cnt = ios.ReadByte();
        AddAttribute = new SpellAttributeEnum[cnt];
        for (int i = 0; i < cnt; i++)
        {
            AddAttribute[i] = (SpellAttributeEnum)ios.ReadByte();
        }
        // AddValue has its own length prefix and is read separately from AddAttribute.
        AddValue = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
    }

    /// <summary>
    /// Fetcher must be set. If the id has no record, the result is an empty string.
    /// </summary>
    public static string GetSubSpellName(int spellId)
    {
        CSubSpell cache = CSubSpell.Fetcher.GetSubSpellNoCopy(spellId);
        if (cache == null)
        {
            return string.Empty;
        }
        return cache.Name;
    }
}
