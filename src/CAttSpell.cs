using System.IO;
using System;
/// <summary>
/// 巫术属性
/// </summary>
public class CAttSpell : DescObject
{
	private static ICAttSpellFetcher mFetcher;

	public CAttSpell()
	{

	}

	/// <value>The fetcher.</value>
	public static ICAttSpellFetcher Fetcher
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
	/// 描述(属性)
	/// </summary>
	/// <value>The desc.</value>
	public string Desc
	{
		get;
		private set;
	}
	/// <summary>
	/// 图标
	/// </summary>
	/// <value>The icon.</value>
	public string Icon
	{
		get;
		private set;
	}
	/// <summary>
	/// 品质
	/// </summary>
    /// <value>The quality.</value>
	public int Quality
	{
		get;
		private set;
	}
	/// <summary>
	/// 属性
	/// </summary>
	/// <value>The type of the base att.</value>
	public PromType[] BaseAttType
	{
		get;
		private set;
	}
	/// <summary>
	/// 值类型
	/// </summary>
	/// <value>The type of the value.</value>
	public int[] ValueType
	{
		get;
		private set;
	}
	/// <summary>
	/// 属性值
	/// </summary>
	/// <value>The base att value.</value>
	public int[] BaseAttVal
	{
		get;
		private set;
	}
	/// <summary>
	/// 有该属性的书
	/// </summary>
	public int SpellBook
	{
		get;
		private set;
	}

	/// <summary>
	/// Each array has its own byte count, so the three arrays may differ in length; code that pairs
	/// them by index must check this.
	/// </summary>
	public override void Serialize(BinaryReader ios)
	{
		base.Serialize(ios);
		Quality = ios.ReadByte();
        SpellBook = ios.ReadInt32();
        Desc = NetUtils.ReadUTF(ios);
		Icon = NetUtils.ReadUTF(ios);

		// At most 255 entries; the bytes are cast to PromType without checking the range.
		int count = ios.ReadByte();
		BaseAttType = new PromType[count];
		for (int i = 0; i < count; i++)
		{
			BaseAttType [i] = (PromType)ios.ReadByte();
		}

		count = ios.ReadByte();
		ValueType = new int[count];
		for (int i = 0; i < count; i++)
		{
			ValueType [i] = ios.ReadByte();
		}

		count = ios.ReadByte();
		BaseAttVal = new int[count];
		for (int i = 0; i < count; i++)
		{
			BaseAttVal [i] = ios.ReadInt32();
		}
	}

    /// <summary>
    /// 通过巫术书ID得到该书对应的属性
    /// </summary>
    /// <param name="spellBookId"></param>
    /// <returns></returns>
    public static CAttSpell GetAttSpellNoCopyBySpellBook(int spellBookId)
    {
        CSpellBook tCSpellBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(spellBookId);
        if (tCSpellBook.Type == CSpellBook.SpellBookEnum.Talent)
        {
            CAttSpell tCAttSpell = CAttSpell.Fetcher.GetCAttSpellNoCopy(tCSpellBook.Spell);
            return tCAttSpell;
        }
        return null;
    }
}
