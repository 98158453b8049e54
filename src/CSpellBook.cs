/// <summary>
/// Holds one spell-book record read from a binary stream after the DescObject base fields. Type
/// tells the book kind, Spell and MutexId hold linked ids, and a static helper builds a frame
/// sprite name from a quality number.
/// </summary>
public class CSpellBook : DescObject
{

    public enum SpellBookEnum
    {
        None = 0,   // 无
        Talent = 1, // 天赋技能
        Passive = 2,    // 被动技能
    }

    public CSpellBook()
    {
    }

    private static ICSpellBookFetcher mFetcher;
    /// <summary>
    /// This setter, unlike the one in CSpell, replaces the fetcher on every assignment, null
    /// included.
    /// </summary>
    public static ICSpellBookFetcher Fetcher
    {
        get { return mFetcher; }
        set { mFetcher = value; }
    }

    public CSpellBook.SpellBookEnum Type { get; private set; }

    public string Icon { get; private set; }

    public string Desc { get; private set; }

    public int Quality { get; private set; }

    public int MutexId { get; private set; }

    public int Sort { get; private set; }

    public int Spell { get; private set; }

    public int Probability { get; private set; }

    public int Sell { get; private set; }

    /// <summary>
    /// The read order (Sort, Spell, Sell, Probability, MutexId) differs from the declaration order
    /// and must match the writer.
    /// </summary>
    public override void Serialize(System.IO.BinaryReader ios)
    {
        base.Serialize(ios);
        Type = (CSpellBook.SpellBookEnum)ios.ReadByte();
        Quality = ios.ReadByte();
        Sort = ios.ReadInt32();
        Spell = ios.ReadInt32();
        Sell = ios.ReadInt32();
        Probability = ios.ReadInt32();
        MutexId = ios.ReadInt32();
        Icon = NetUtils.ReadUTF(ios);
        Desc = NetUtils.ReadUTF(ios);
    }

    /// <summary>
    /// For example, quality 2 gives "btn_touxiangkuang_2".
    /// </summary>
    public static string GetFrameByQuality(int quality)
    {
        return string.Format("btn_touxiangkuang_{0}", quality);
    }
}
