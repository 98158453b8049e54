/*
 * Decodes binary messages into typed objects. Each nested sealed class derives from Packet,
 * reports a fixed NetCode and fills its public fields in ReadFrom by pulling values off a
 * BinaryReader in one strict order. Fields carry no tags or lengths, so each read must match the
 * sender's layout byte for byte; one reordered or resized read shifts every value after it.
 * Repeated data arrives as a count (usually one unsigned byte, sometimes an Int16) followed by
 * that many entries. Larger parts are handed to the ReadFrom of accessor and item types, or looked
 * up in configuration through the Fetcher objects. The WriteTo overrides write nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;

/**
 * 服务器发给客户端的快照数据的包.
 */
public class SnapshotPacket
{
	/**
	 * 同步时间，把服务器时间同步到客户端
	 */
	public sealed class SnapshotTime : Packet
	{
		/// <summary>
		/// BinaryReader fills this from eight little-endian bytes. The int literal in the
		/// initializer only widens to long, a pattern repeated for the long fields throughout this
		/// file.
		/// </summary>
		public long time = (int)0;
		public SnapshotTime()
		{
		}
		/// <summary>
		/// NetCode is a constant per class. The codes in this file are all distinct and range from
		/// 0 to 72, but they do not follow declaration order; SnapshotInventory is 3, while
		/// SnapshotPlayerAttribute, declared before it, is 4.
		/// </summary>
		public override Int16 NetCode
		{
			get { return 0; }
		}

		/// <summary>
		/// Consumes exactly eight bytes. If fewer remain, ReadInt64 throws EndOfStreamException and
		/// time keeps its earlier value.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		time = ios.ReadInt64();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotPlayer : Packet
	{
		public int Idx = (int)0;
        public string Name;
        /// <summary>
        /// MobileMonth, WorldSec, IconList and LoginToken are not assigned by ReadFrom. After a
        /// read they still hold their initial values: 0 for the ints and null for the list and the
        /// string.
        /// </summary>
        public int MobileMonth = (int)0;
		public int Potential = (int)0;
		public int WorldSec = (int)0;
		public int Diamond = (int)0;
		public int Gold = (int)0;
		public long BirthTime = (int)0;
		public List<int> IconList;
		public long GuideStep = (int)0;
		public long ServerStartTime = (int)0;
		public int RechargeFlag = (int)0;
		public int FirstChargeState = (int)0;
		public int BookEvent = (int)0;
		public string LoginToken;
		public int MedalIdx = (int)0;
		public TBigInteger MedalBinary;
		public TBigInteger DecorateBinary;
		public TBigInteger EquipedDecorateBinary;
		public SnapshotPlayer()
		{
		}
		public override Int16 NetCode
		{
			get { return 1; }
		}

		/// <summary>
		/// The wire order differs from the field order: server start time first, then index, name
		/// and so on. Fixed-width parts add up to 8+4+1+2+4*5+8+8 = 51 bytes, and four UTF strings
		/// (name and three big numbers) are read in between through NetUtils.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		ServerStartTime = ios.ReadInt64();
		Idx = ios.ReadInt32();
		Name = NetUtils.ReadUTF(ios);
		// One unsigned byte, so the state can only be 0 to 255 even though the field is an int.
		FirstChargeState = ios.ReadByte();
		// A signed Int16 widened to int, so the two wire bytes FF FF arrive as -1, not 65535.
		RechargeFlag = ios.ReadInt16();
		Gold = ios.ReadInt32();
		Potential = ios.ReadInt32();
		Diamond = ios.ReadInt32();
		MedalIdx = ios.ReadInt32();
		BookEvent = ios.ReadInt32();
		BirthTime = ios.ReadInt64();
		GuideStep = ios.ReadInt64();
		// Each of the three big values travels as text and is turned into a TBigInteger with radix
		// 10. Medal, decoration and equipped decoration strings come in that order.
		MedalBinary = new TBigInteger(NetUtils.ReadUTF(ios), 10);
		DecorateBinary = new TBigInteger(NetUtils.ReadUTF(ios), 10);
		EquipedDecorateBinary = new TBigInteger(NetUtils.ReadUTF(ios), 10);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 进入挂机界面的快照
	 */
	public sealed class SnapshotEnterBotting : Packet
	{
		public bool IsHaveNewMail;
		public long ServerTime = (int)0;
		public int CurServerId = (int)0;
		public DevelopAccessor DevelopAccessor;
		public FoodProduceAccessor FoodProduceAccessor;
		public int OffsetHourToUtc;
		public AchieveAccessor AchieveAccessor;
		public TrainAccessor TrainAccessor;
		public long MysteryStoreNextFreshTime = (int)0;
		public SnapshotEnterBotting()
		{
		}
		public override Int16 NetCode
		{
			get { return 2; }
		}

		/// <summary>
		/// Builds the whole state for this packet in one pass. Each accessor is created fresh and
		/// then reads its own block, so the order of the calls below is the wire order and cannot
		/// change unless the sender changes with it.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		IsHaveNewMail = ios.ReadBoolean();
		// ReadSByte yields -128 to 127, so a negative hour offset survives. For example, the byte
		// FB gives -5, where an unsigned read would give 251.
		OffsetHourToUtc = ios.ReadSByte();
		CurServerId = ios.ReadInt32();
		ServerTime = ios.ReadInt64();
		DevelopAccessor = new DevelopAccessor();
		DevelopAccessor.ReadFrom(ios);
		// The career-transfer block follows directly after the develop block on the wire. It is
		// read into a new CareerTransfer that is stored on the DevelopAccessor just filled.
		DevelopAccessor.CareerTransfer = new CareerTransfer();
		DevelopAccessor.CareerTransfer.ReadFrom(ios);
		FoodProduceAccessor = new FoodProduceAccessor();
		FoodProduceAccessor.ReadFrom(ios);
		AchieveAccessor = new AchieveAccessor();
		AchieveAccessor.ReadFrom(ios);
		TrainAccessor = new TrainAccessor();
		// Uses ReadFromWork, the same entry point SnapshotWork calls, rather than ReadFrom.
		TrainAccessor.ReadFromWork(ios);
		// Read last, after every accessor has consumed its bytes.
		MysteryStoreNextFreshTime = ios.ReadInt64();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 玩家属性分组列表
	 */
	public sealed class SnapshotPlayerAttribute : Packet
	{
		public PlayerAttribute Type = (PlayerAttribute)0;
		public int[] Attributes;
		public SnapshotPlayerAttribute()
		{
		}
		public override Int16 NetCode
		{
			get { return 4; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Type is one byte cast straight to the enum with no range check. A byte that matches no
		// named member still yields a PlayerAttribute value.
		Type = (PlayerAttribute) ios.ReadByte();
		// The count is an unsigned byte, so at most 255 values follow. For count 3 the packet body
		// is 1 + 1 + 3*4 = 14 bytes. A count of 0 gives an empty array, not null.
		int num1 = (int) ios.ReadByte();
		Attributes = new int[num1];
		for (int index = 0; index < num1; ++index)
		Attributes[index] = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 玩家属性分组列表（64位）
	 */
	public sealed class SnapshotPlayerAttributeLong : Packet
	{
		public PlayerAttribute Type = (PlayerAttribute)0;
		public long[] Attributes;
		public SnapshotPlayerAttributeLong()
		{
		}
		public override Int16 NetCode
		{
			get { return 5; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same layout as SnapshotPlayerAttribute, but each value takes eight bytes. For count 3
		// the body is 1 + 1 + 3*8 = 26 bytes.
		Type = (PlayerAttribute) ios.ReadByte();
		int num1 = (int) ios.ReadByte();
		Attributes = new long[num1];
		for (int index = 0; index < num1; ++index)
		Attributes[index] = ios.ReadInt64();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 服务器发送客户端最新的物品数据
	 */
	public sealed class SnapshotInventory : Packet
	{
		public FoodFruitsInfo[] FoodFruitInventory;
		public ItemInfo[] ItemInventory;
		public FoodInfo[] FoodInventory;
		public Dictionary<int, HeroItem> HeroInventory;
		public SnapshotInventory()
		{
		}
		public override Int16 NetCode
		{
			get { return 3; }
		}

		/// <summary>
		/// Reads four sections in a fixed order: foods, heroes, food fruits, then items, each
		/// prefixed by a signed Int16 count. When an id has no configuration entry, the id is
		/// logged and its array slot stays null. Its amount is still consumed, so later entries
		/// stay aligned.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		// A negative count makes the array allocation throw OverflowException. Zero gives an empty
		// array.
		int num1 = (int) ios.ReadInt16();
		FoodInventory = new FoodInfo[num1];
		for (int index = 0; index < num1; ++index)
		{
		int key = ios.ReadInt32();
		int num2 = ios.ReadInt32();
		// Each food entry takes eight bytes (Int32 id, Int32 amount), whether or not the lookup
		// succeeds.
		CFood cfoodByNoCopy = CFood.Fetcher.GetCFoodByNoCopy(key);
		if (cfoodByNoCopy != null)
		{
		FoodInfo foodInfo = new FoodInfo(cfoodByNoCopy);
		foodInfo.CurNum = num2;
		// The array index equals the wire position. If the ids read are 5, 999 and 7 and 999 has
		// no configuration, index 1 stays null while indexes 0 and 2 hold foods.
		FoodInventory[index] = foodInfo;
		}
		else
		TDebug.LogError(key);
		}
		// Heroes go into a dictionary keyed by the first Int32 of each entry. A repeated key
		// replaces the earlier hero through the indexer. A negative count skips the loop instead
		// of throwing, unlike the array sections.
		int capacity1 = (int) ios.ReadInt16();
		HeroItem heroItem = (HeroItem) null;
		CHero cheroNoCopy = (CHero) null;
		HeroInventory = new Dictionary<int, HeroItem>();
		for (int index = 0; index < capacity1; ++index)
		{
		int key = ios.ReadInt32();
		int cheroIdx;
		// A hero index of 0 or less marks an empty slot. No hero body follows on the wire, and a
		// placeholder built on a blank CHero is stored under the key.
		if ((cheroIdx = ios.ReadInt32()) > 0)
		{
		cheroNoCopy = CHero.Fetcher.GetCHeroNoCopy(cheroIdx);
		if (cheroNoCopy != null)
		heroItem = new HeroItem(cheroNoCopy);
		else
		{
		// If the configuration is missing, a placeholder is still built and ReadForm still runs.
		// The hero body is on the wire, and skipping it would misplace every later byte.
		heroItem = new HeroItem(new CHero());
		TDebug.LogErrorFormat("同步hero错误，hero配置错误，idx:{0}", (object) cheroIdx);
		}
		heroItem.ReadForm(ios);
		HeroInventory[key] = heroItem;
		}
		else
		HeroInventory[key] = new HeroItem(new CHero());
		}
		int num3 = (int) ios.ReadInt16();
		FoodFruitInventory = new FoodFruitsInfo[num3];
		for (int index = 0; index < num3; ++index)
		{
		// Food fruits follow the same eight-byte id and amount layout as foods, with the same null
		// slot for an unknown id.
		int key = ios.ReadInt32();
		int num2 = ios.ReadInt32();
		CFoodFruit cfoodFruitNoCopy = CFoodFruit.Fetcher.GetCFoodFruitNoCopy(key);
		if (cfoodFruitNoCopy != null)
		{
		FoodFruitsInfo foodFruitsInfo = new FoodFruitsInfo(cfoodFruitNoCopy);
		foodFruitsInfo.CurNum = num2;
		FoodFruitInventory[index] = foodFruitsInfo;
		}
		else
		TDebug.LogError(key);
		}
		int num4 = (int) ios.ReadInt16();
		ItemInventory = new ItemInfo[num4];
		for (int index = 0; index < num4; ++index)
		{
		int key = ios.ReadInt32();
		int num2 = ios.ReadInt32();
		CItem citemByNoCopy = CItem.Fetcher.GetCItemByNoCopy(key);
		if (citemByNoCopy != null)
		{
		ItemInfo itemInfo = new ItemInfo(citemByNoCopy);
		// The Int32 amount widens to long for ItemInfo.CurNum. Foods and fruits store their
		// amounts as int.
		itemInfo.CurNum = (long) num2;
		ItemInventory[index] = itemInfo;
		}
		else
		TDebug.LogError(key);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 添加英雄
	 */
	public sealed class SnapshotAddHero : Packet
	{
		/// <summary>
		/// Created with the instance and reused across reads, so it is never null.
		/// </summary>
		public Dictionary<int, HeroItem> HeroDict = new Dictionary<int, HeroItem>();
		public SnapshotAddHero()
		{
		}
		public override Int16 NetCode
		{
			get { return 11; }
		}

		/// <summary>
		/// Each hero uses the same encoding as the hero section of SnapshotInventory, but the count
		/// is a single byte (0 to 255). HeroDict is cleared first, so no entries from an earlier
		/// read remain.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		HeroDict.Clear();
		int num1 = (int) ios.ReadByte();
		HeroItem heroItem = (HeroItem) null;
		CHero cheroNoCopy = (CHero) null;
		for (int index = 0; index < num1; ++index)
		{
		int key = ios.ReadInt32();
		int cheroIdx;
		if ((cheroIdx = ios.ReadInt32()) > 0)
		{
		cheroNoCopy = CHero.Fetcher.GetCHeroNoCopy(cheroIdx);
		if (cheroNoCopy != null)
		heroItem = new HeroItem(cheroNoCopy);
		else
		{
		heroItem = new HeroItem(new CHero());
		TDebug.LogErrorFormat("SnapshotAddHero错误，hero配置错误，idx:{0}", (object) cheroIdx);
		}
		heroItem.ReadForm(ios);
		// For a filled slot, a repeated key replaces the earlier hero. The empty-slot branch below
		// uses Add, which throws ArgumentException if the key is already present.
		if (HeroDict.ContainsKey(key))
		HeroDict[key] = heroItem;
		else
		HeroDict.Add(key, heroItem);
		}
		else
		HeroDict.Add(key, new HeroItem(new CHero()));
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * SnapshotDevelop
	 */
	public sealed class SnapshotDevelop : Packet
	{
		public DevelopAccessor DevelopAccessor;
		public SnapshotDevelop()
		{
		}
		public override Int16 NetCode
		{
			get { return 12; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A new accessor on every read, so nothing from an earlier packet carries over. The byte
		// layout belongs entirely to DevelopAccessor.ReadFrom.
		DevelopAccessor = new DevelopAccessor();
		DevelopAccessor.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * SnapshotHeroItem
	 */
	public sealed class SnapshotHeroItem : Packet
	{
		public HeroItem.HeroItemPartEnum PartEnum = (HeroItem.HeroItemPartEnum)0;
		public int HeroPos = (int)0;
		public int Level = (int)0;
		public int Exp = (int)0;
		public int TrainNum = (int)0;
		public Dictionary<PromType, int> PromDic = new Dictionary<PromType, int>();
		public List<int> AtkSpellList = new List<int>();
		public List<int> PassiveSpellList = new List<int>();
		public List<int> PassiveTalentList = new List<int>();
		public List<int> ParamList = new List<int>();
		public SnapshotHeroItem()
		{
		}
		public override Int16 NetCode
		{
			get { return 13; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// HeroPos comes first as a signed Int16, then the one-byte part selector.
		HeroPos = ios.ReadInt16();
		PartEnum = (HeroItem.HeroItemPartEnum) ios.ReadByte();
		// The part byte decides which block follows. Only LevelUp, Spell and AfterTrain carry
		// a body.
		if (PartEnum == HeroItem.HeroItemPartEnum.LevelUp)
		{
		// Level is one unsigned byte (0 to 255). Exp is a signed Int16 widened to int.
		Level = (int) ios.ReadByte();
		Exp = (int) ios.ReadInt16();
		// Bonuses arrive as a count byte, then pairs of a type byte and an Int32 value. A later
		// duplicate type overwrites the earlier one. With count 2 this block takes 1 + 2*5 = 11
		// bytes.
		int num = (int) ios.ReadByte();
		PromDic = new Dictionary<PromType, int>();
		for (int index = 0; index < num; ++index)
		{
		PromType key = (PromType) ios.ReadByte();
		int val = ios.ReadInt32();
		if (PromDic.ContainsKey(key))
		PromDic[key] = val;
		else
		PromDic.Add(key, val);
		}
		// Every part that has a body ends with ParamList, read by NetUtils with a one-byte count.
		ParamList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		}
		else if (PartEnum == HeroItem.HeroItemPartEnum.Spell)
		{
		// Four lists in a fixed order: attack spells, passive spells, passive talents, then
		// params.
		AtkSpellList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		PassiveSpellList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		PassiveTalentList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		ParamList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		}
		else
		{
		// For any other part the read stops with no further bytes taken. All body fields keep
		// their values from construction or from an earlier ReadFrom on this instance.
		if (PartEnum != HeroItem.HeroItemPartEnum.AfterTrain)
		return;
		// The AfterTrain body matches the LevelUp one, except that a single train count byte takes
		// the place of Level and Exp.
		TrainNum = (int) ios.ReadByte();
		int num = (int) ios.ReadByte();
		PromDic = new Dictionary<PromType, int>();
		for (int index = 0; index < num; ++index)
		{
		PromType key = (PromType) ios.ReadByte();
		int val = ios.ReadInt32();
		if (PromDic.ContainsKey(key))
		PromDic[key] = val;
		else
		PromDic.Add(key, val);
		}
		ParamList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * SnapshotCareerTransfer
	 */
	public sealed class SnapshotCareerTransfer : Packet
	{
		public int CurEvent = (int)0;
		public int Step = (int)0;
		public int HeroPos = (int)0;
		public int[] Nature;
		public Dictionary<PromType, int> PromDic;
		public int AchieveTransferNum = (int)0;
		public SnapshotCareerTransfer()
		{
		}
		public override Int16 NetCode
		{
			get { return 14; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A fixed head of 4 + 1 + 2 bytes (event, step, hero position) comes before the
		// variable-length parts.
		CurEvent = ios.ReadInt32();
		Step = (int) ios.ReadByte();
		HeroPos = (int) ios.ReadInt16();
		// Nature is read with IntSizeEnum.Byte, and the bonus map is read by
		// NetUtilsLogic.ReadPromDic. Both must be fully consumed before the trailing Int32.
		Nature = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Byte);
		PromDic = NetUtilsLogic.ReadPromDic(ios);
		AchieveTransferNum = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 添加物品
	 */
	public sealed class SnapshotAddItem : Packet
	{
		public CLoot.LootType LootType = (CLoot.LootType)0;
		public bool IsAll;
		public List<SnapshotItem> ItemList;
		public SnapshotAddItem()
		{
		}
		public override Int16 NetCode
		{
			get { return 8; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The flag is read before the loot type. The loot type is then passed to
		// SnapshotItem.ReadList, which uses it to parse the entries.
		IsAll = ios.ReadBoolean();
		LootType = (CLoot.LootType) ios.ReadByte();
		ItemList = SnapshotItem.ReadList(LootType, ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 种植格子变化
	 */
	public sealed class SnapshotFoodPlantChange : Packet
	{
		public CFoodSeed.PlantEnum PlantType = (CFoodSeed.PlantEnum)0;
		public Dictionary<int, FoodPlantGrid> PlantGridDic = new Dictionary<int, FoodPlantGrid>();
		public List<int> DelList = new List<int>();
		public SnapshotFoodPlantChange()
		{
		}
		public override Int16 NetCode
		{
			get { return 9; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Grid keys and removed grid indexes are single unsigned bytes, so they range from 0 to
		// 255.
		PlantType = (CFoodSeed.PlantEnum) ios.ReadByte();
		PlantGridDic = new Dictionary<int, FoodPlantGrid>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		FoodPlantGrid foodPlantGrid = new FoodPlantGrid();
		foodPlantGrid.ReadFrom(ios);
		// Add throws ArgumentException if one packet repeats a grid key.
		PlantGridDic.Add(key, foodPlantGrid);
		}
		// The change map and DelList are both replaced on every read, not merged with earlier
		// contents.
		DelList = new List<int>();
		int num2 = (int) ios.ReadByte();
		for (int index = 0; index < num2; ++index)
		DelList.Add((int) ios.ReadByte());
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 修改用户名
	 */
	public sealed class SnapshotPlayerName : Packet
	{
		public string Name;
		public SnapshotPlayerName()
		{
		}
		public override Int16 NetCode
		{
			get { return 16; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Only a UTF string, read through NetUtils.
		Name = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 冒险
	 */
	public sealed class SnapshotTravel : Packet
	{
		public bool OnlyHeroList;
		public int TravelStamina = (int)0;
		public long TravelLastStaminaTime = (int)0;
		public int MaxTeamLevel = (int)0;
		public int HistoryTeamLv = (int)0;
		public List<HeroPosItemWithHp> HeroTravelList = new List<HeroPosItemWithHp>();
		public Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int> ConditionMap = new Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int>();
		public TravelProgressInfo ProgressInfo = new TravelProgressInfo();
		public SnapshotTravel()
		{
		}
		public override Int16 NetCode
		{
			get { return 10; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The leading flag picks between a short form with only the hero list and a full form with
		// everything else. Fields of the form not sent keep their previous values.
		OnlyHeroList = ios.ReadBoolean();
		if (OnlyHeroList)
		{
		HeroTravelList = HeroPosItemWithHp.ReadFromList(ios, IntSizeEnum.Byte);
		}
		else
		{
		TravelStamina = ios.ReadInt32();
		TravelLastStaminaTime = ios.ReadInt64();
		int num1 = (int) ios.ReadByte();
		ConditionMap = new Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int>();
		// C# evaluates arguments left to right, so the key byte is read before its Int32 value.
		// Add throws on a repeated condition.
		for (int index = 0; index < num1; ++index)
		ConditionMap.Add((CTeamLevelUp.TeamLevelConditionEnum) (int) ios.ReadByte(), ios.ReadInt32());
		ProgressInfo = new TravelProgressInfo();
		// The progress block sits between the condition map and the two level bytes, so it must
		// consume exactly its own bytes.
		ProgressInfo.ReadFrom(ios);
		// Team levels are single unsigned bytes, so both top out at 255.
		MaxTeamLevel = (int) ios.ReadByte();
		HistoryTeamLv = (int) ios.ReadByte();
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * SnapshotMail
	 */
	public sealed class SnapshotMail : Packet
	{
		public List<int> RemoveMailList = new List<int>();
		public List<MailItem> MailList = new List<MailItem>();
		public SnapshotMail()
		{
		}
		public override Int16 NetCode
		{
			get { return 19; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Removed mail ids come before the mail entries. Each entry is read by MailItem.Serialize,
		// which here acts as the reader.
		RemoveMailList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		MailList = new List<MailItem>();
		int num = (int) ios.ReadByte();
		for (int index = 0; index < num; ++index)
		{
		MailItem mailItem = new MailItem();
		mailItem.Serialize(ios);
		MailList.Add(mailItem);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * SnapshotMailDetial
	 */
	public sealed class SnapshotMailDetial : Packet
	{
		public MailItem MailItem = new MailItem();
		public SnapshotMailDetial()
		{
		}
		public override Int16 NetCode
		{
			get { return 20; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Uses SerializeDetail rather than Serialize, the method SnapshotMail calls for its list
		// entries.
		MailItem = new MailItem();
		MailItem.SerializeDetail(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotBanner : Packet
	{
		public int RepeatNum = (int)0;
		public string Context;
		public int MinOffsetTime = (int)0;
        public SnapshotBanner()
		{
		}
		public override Int16 NetCode
		{
			get { return 70; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Three reads in this order: an Int32 repeat count, a UTF string, then an Int32 offset.
		RepeatNum = ios.ReadInt32();
		Context = NetUtils.ReadUTF(ios);
		MinOffsetTime = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotReconnect : Packet
	{
		public long Exp;
		public int Gold;
		public int Potential;
        public int Level;
        public SnapshotReconnect()
		{
		}
		public override Int16 NetCode
		{
			get { return 71; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Reads 2 + 4 + 4 + 8 = 18 bytes in all. Level is a signed Int16 widened to int, and Exp
		// is the only eight-byte field.
		Level = (int) ios.ReadInt16();
		Gold = ios.ReadInt32();
		Potential = ios.ReadInt32();
		Exp = ios.ReadInt64();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotLoginWait : Packet
	{
		public int LastIndex;
		public int MaxIndex;
		public SnapshotLoginWait()
		{
		}
		public override Int16 NetCode
		{
			get { return 69; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Two Int32 values, eight bytes in all.
		LastIndex = ios.ReadInt32();
		MaxIndex = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	//获得战利品
	public sealed class SnapshotGetLoot : Packet
	{
		public int ObjId;
		public CLoot.LootActionType ActionType = (CLoot.LootActionType)0;
		public GoodsDrop[] GoodsList;
		public SnapshotGetLoot()
		{
		}
		public override Int16 NetCode
		{
			get { return 72; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The action type byte precedes the object id. GoodsDrop.SerializeArray then reads the
		// rest of the packet.
		ActionType = (CLoot.LootActionType) ios.ReadByte();
		ObjId = ios.ReadInt32();
		GoodsList = GoodsDrop.SerializeArray(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 战报
	 */
	public sealed class SnapshotBattleLog : Packet
	{
		public BattleRecordStr Record;
		public SnapshotBattleLog()
		{
		}
		public override Int16 NetCode
		{
			get { return 6; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Passes RecordType.OnlyAction and this class's NetCode (6) to BattleRecordStr.ReadFrom.
		Record = new BattleRecordStr();
		Record.ReadFrom(ios, BattleRecordStr.RecordType.OnlyAction, NetCode);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 战报
	 */
	public sealed class SnapshotBattleResult : Packet
	{
		public BattleRecordStr Record;
		public SnapshotBattleResult()
		{
		}
		public override Int16 NetCode
		{
			get { return 7; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same reader as SnapshotBattleLog, but with RecordType.ContainEnd and NetCode 7.
		Record = new BattleRecordStr();
		Record.ReadFrom(ios, BattleRecordStr.RecordType.ContainEnd, NetCode);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 更改英雄名字
	 */
	public sealed class SnapshotHeroName : Packet
	{
		public int HeroPos = (int)0;
		public string HeroName;
		public SnapshotHeroName()
		{
		}
		public override Int16 NetCode
		{
			get { return 15; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// HeroPos is a signed Int16, the same width SnapshotHeroItem uses.
		HeroPos = ios.ReadInt16();
		HeroName = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 书中内功系统
	 */
	public sealed class SnapshotBookCareer : Packet
	{
		public bool IsInit;
		public Dictionary<int, TBigInteger> BookCareerDic;
		public SnapshotBookCareer()
		{
		}
		public override Int16 NetCode
		{
			get { return 17; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// IsInit is read and stored first. Entries follow as a byte key and a decimal string
		// turned into a TBigInteger with radix 10. A repeated key overwrites the earlier value.
		IsInit = ios.ReadBoolean();
		int num1 = (int) ios.ReadByte();
		BookCareerDic = new Dictionary<int, TBigInteger>();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		string str = NetUtils.ReadUTF(ios);
		BookCareerDic[key] = new TBigInteger(str, 10);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 法术书回收
	 */
	public sealed class SnapshotSpellBookRecover : Packet
	{
		public SpellBookRecover SpellBookRecover = new SpellBookRecover();
		public SnapshotSpellBookRecover()
		{
		}
		public override Int16 NetCode
		{
			get { return 56; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A fresh SpellBookRecover replaces the one created with the instance, so nothing from an
		// earlier read is kept.
		SpellBookRecover = new SpellBookRecover();
		SpellBookRecover.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 神秘商店
	 */
	public sealed class SnapshotMysteryStore : Packet
	{
		public MysteryStore MysteryStore = new MysteryStore();
		public SnapshotMysteryStore()
		{
		}
		public override Int16 NetCode
		{
			get { return 57; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same pattern: a new MysteryStore reads its own block.
		MysteryStore = new MysteryStore();
		MysteryStore.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 解锁书中事件
	 */
	public sealed class SnapshotUnlockBookEvent : Packet
	{
		public string BookEventBinary;
		public SnapshotUnlockBookEvent()
		{
		}
		public override Int16 NetCode
		{
			get { return 58; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Stored as raw text; unlike the TBigInteger fields of SnapshotPlayer, no parsing happens
		// here.
		BookEventBinary = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 勋章
	 */
	public sealed class SnapshotMedalBinary : Packet
	{
		public string MedalString;
		public SnapshotMedalBinary()
		{
		}
		public override Int16 NetCode
		{
			get { return 61; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Kept as an unparsed string, like BookEventBinary.
		MedalString = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 装饰
	 */
	public sealed class SnapshotDecorateBinary : Packet
	{
		public string DecorateString;
		public string EquipDecorateString;
		public SnapshotDecorateBinary()
		{
		}
		public override Int16 NetCode
		{
			get { return 67; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Two strings in fixed order: the decoration set, then the equipped decoration set.
		DecorateString = NetUtils.ReadUTF(ios);
		EquipDecorateString = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 巅峰赛，页面战斗进度
	 */
	public sealed class SnapshotRaceList : Packet
	{
		public RaceProgressAccessor accessor = new RaceProgressAccessor();
		public SnapshotRaceList()
		{
		}
		public override Int16 NetCode
		{
			get { return 62; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A new RaceProgressAccessor replaces the one created with the instance before reading.
		accessor = new RaceProgressAccessor();
		accessor.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 融合
	 */
	public sealed class SnapshotMixAccessor : Packet
	{
		public MixAccessor accessor = new MixAccessor();
		public SnapshotMixAccessor()
		{
		}
		public override Int16 NetCode
		{
			get { return 63; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A new MixAccessor for each read; the layout belongs to MixAccessor.ReadFrom.
		accessor = new MixAccessor();
		accessor.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 成就
	 */
	public sealed class SnapshotAchieve : Packet
	{
		public AchieveAccessor AchieveAccessor;
		public SnapshotAchieve()
		{
		}
		public override Int16 NetCode
		{
			get { return 64; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		AchieveAccessor = new AchieveAccessor();
		AchieveAccessor.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 成就work
	 */
	public sealed class SnapshotAchieveSimple : Packet
	{
		public int Point;
		public int AchievementId;
		public PlayerAchieveItem AchieveItem;
		public SnapshotAchieveSimple()
		{
		}
		public override Int16 NetCode
		{
			get { return 65; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Point and AchievementId are always read.
		Point = ios.ReadInt32();
		AchievementId = ios.ReadInt32();
		// AchieveItem is created even when no body follows, so it is never null after a read. It
		// is filled only when the id is above 0.
		AchieveItem = new PlayerAchieveItem();
		if (AchievementId <= 0)
		return;
		AchieveItem.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 后台，上一届信息
	 */
	public sealed class SnapshotRaceHistory : Packet
	{
		public Dictionary<int, RaceHistoryItem> RaceHistoryDic = new Dictionary<int, RaceHistoryItem>();
		public List<int> RaceHistoryRewarded = new List<int>();
		public SnapshotRaceHistory()
		{
		}
		public override Int16 NetCode
		{
			get { return 66; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Each history entry is an Int32 key followed by a RaceHistoryItem body. Add throws on a
		// repeated key. The rewarded id list comes after all entries.
		RaceHistoryDic = new Dictionary<int, RaceHistoryItem>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = ios.ReadInt32();
		RaceHistoryItem raceHistoryItem = new RaceHistoryItem();
		raceHistoryItem.ReadFrom(ios);
		RaceHistoryDic.Add(key, raceHistoryItem);
		}
		RaceHistoryRewarded = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 后台，上一届信息
	 */
	public sealed class SnapshotRaceHistoryRewarded : Packet
	{
		public List<int> RaceHistoryRewarded = new List<int>();
		public SnapshotRaceHistoryRewarded()
		{
		}
		public override Int16 NetCode
		{
			get { return 68; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The same byte-counted Int32 list that closes SnapshotRaceHistory, sent alone.
		RaceHistoryRewarded = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 后台，竞猜信息
	 */
	public sealed class SnapshotRaceGuess : Packet
	{
		public int AchieveGuessWin = (int)0;
		public RaceGuessAccessor RaceGuessAccessor = new RaceGuessAccessor();
		public SnapshotRaceGuess()
		{
		}
		public override Int16 NetCode
		{
			get { return 59; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The accessor block comes first and the Int32 win count last, so the accessor must
		// consume exactly its own bytes.
		RaceGuessAccessor = new RaceGuessAccessor();
		RaceGuessAccessor.ReadFrom(ios);
		AchieveGuessWin = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 后台，竞猜信息
	 */
	public sealed class SnapshotRaceGuessSelfChange : Packet
	{
		public int LastGold = (int)0;
		public int LastDiamond = (int)0;
		public int TotalGold = (int)0;
		public int TotalDiamond = (int)0;
		public Dictionary<string, int> GuessInfo = new Dictionary<string, int>();
		public SnapshotRaceGuessSelfChange()
		{
		}
		public override Int16 NetCode
		{
			get { return 60; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Four Int32 totals (16 bytes) precede the guess map.
		LastGold = ios.ReadInt32();
		LastDiamond = ios.ReadInt32();
		TotalGold = ios.ReadInt32();
		TotalDiamond = ios.ReadInt32();
		int num1 = (int) ios.ReadByte();
		GuessInfo = new Dictionary<string, int>();
		for (int index = 0; index < num1; ++index)
		{
		// Guess entries are keyed by a UTF string. The indexer keeps the last value for a repeated
		// key.
		string key = NetUtils.ReadUTF(ios);
		int num2 = ios.ReadInt32();
		GuessInfo[key] = num2;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 杯赛
	 */
	public sealed class SnapshotCupRace : Packet
	{
		public int CupRaceSort = (int)0;
		public CupRaceStage CurStage = (CupRaceStage)0;
		public long PointStageCompeteEndTime = (int)0;
		public long PointStageEndTime = (int)0;
		public long KnockoutCompeteEndTime = (int)0;
		public long KnockoutEndTime = (int)0;
		public long NextFreshTime = (int)0;
		public List<int> CurLoopId = new List<int>();
		public List<int> NextLoopId = new List<int>();
		public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
		public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>();
		public SnapshotCupRace()
		{
		}
		public override Int16 NetCode
		{
			get { return 28; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A signed Int16 sort, then a stage byte, then five Int64 times. NextFreshTime is read
		// first, though it is declared last of the times.
		CupRaceSort = (int) ios.ReadInt16();
		CurStage = (CupRaceStage) ios.ReadByte();
		NextFreshTime = ios.ReadInt64();
		PointStageCompeteEndTime = ios.ReadInt64();
		PointStageEndTime = ios.ReadInt64();
		KnockoutCompeteEndTime = ios.ReadInt64();
		KnockoutEndTime = ios.ReadInt64();
		CurLoopId = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		NextLoopId = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		// Each position map is a byte position key with an Int32 value. The same layout recurs in
		// SnapshotCupRacePosMap, SnapshotDoubleRaceFormat and the flagged part of
		// SnapshotDoubleRace.
		EquipHeroPosDic = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		EquipHeroPosDic[key] = num2;
		}
		ReserveHeroPosDic = new Dictionary<int, int>();
		int num3 = (int) ios.ReadByte();
		for (int index = 0; index < num3; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		ReserveHeroPosDic[key] = num2;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛 积分
	 */
	public sealed class SnapshotCupRacePointStage : Packet
	{
		public int CupRaceSort;
		public CupRacePointStageInfo PointStageInfo;
		public SnapshotCupRacePointStage()
		{
		}
		public override Int16 NetCode
		{
			get { return 29; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The Int16 sort precedes the stage body, which CupRacePointStageInfo reads.
		CupRaceSort = (int) ios.ReadInt16();
		PointStageInfo = new CupRacePointStageInfo();
		PointStageInfo.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛  十六进级 对战列表 信息
	 */
	public sealed class SnapshotCupRaceKnockoutStage : Packet
	{
		public int CupRaceSort;
		public CupRaceKnockoutInfo CupRaceKnockoutInfo;
		public SnapshotCupRaceKnockoutStage()
		{
		}
		public override Int16 NetCode
		{
			get { return 30; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same head as the point stage packet, with a CupRaceKnockoutInfo body.
		CupRaceSort = (int) ios.ReadInt16();
		CupRaceKnockoutInfo = new CupRaceKnockoutInfo();
		CupRaceKnockoutInfo.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛  十六进级 对战列表 分组
	 */
	public sealed class SnapshotCupraceKonockoutGroup : Packet
	{
		public int CupRaceSort;
		public int GroupKey;
		public CupRaceBattleGroup BattleGroup;
		public SnapshotCupraceKonockoutGroup()
		{
		}
		public override Int16 NetCode
		{
			get { return 31; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Two signed Int16 values, sort and then group key, precede the group body.
		CupRaceSort = (int) ios.ReadInt16();
		GroupKey = (int) ios.ReadInt16();
		BattleGroup = new CupRaceBattleGroup();
		BattleGroup.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛  十六进级 对战列表 对战信息
	 */
	public sealed class SnapshotCupRaceKnockoutBattle : Packet
	{
		public int CupRaceSort;
		public int GroupKey;
		public List<CupRaceBattleItem> BattleItemList;
		public SnapshotCupRaceKnockoutBattle()
		{
		}
		public override Int16 NetCode
		{
			get { return 32; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		CupRaceSort = (int) ios.ReadInt16();
		GroupKey = (int) ios.ReadInt16();
		// At most 255 battle items, each read by CupRaceBattleItem.ReadFrom.
		int num = (int) ios.ReadByte();
		BattleItemList = new List<CupRaceBattleItem>();
		for (int index = 0; index < num; ++index)
		{
		CupRaceBattleItem cupRaceBattleItem = new CupRaceBattleItem();
		cupRaceBattleItem.ReadFrom(ios);
		BattleItemList.Add(cupRaceBattleItem);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛 跨服杯赛参赛卡组
	 */
	public sealed class SnapshotCupRacePosMap : Packet
	{
		public int CupRaceSort;
		public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
		public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>();
		public SnapshotCupRacePosMap()
		{
		}
		public override Int16 NetCode
		{
			get { return 33; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		CupRaceSort = (int) ios.ReadInt16();
		EquipHeroPosDic = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		EquipHeroPosDic[key] = num2;
		}
		ReserveHeroPosDic = new Dictionary<int, int>();
		int num3 = (int) ios.ReadByte();
		for (int index = 0; index < num3; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		ReserveHeroPosDic[key] = num2;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛 排行榜 赛
	 */
	public sealed class SnapshotCupRaceRank : Packet
	{
		public int CupRaceSort = (int)0;
		/// <summary>
		/// PlayerRankList stays null until the first ReadFrom, unlike the collections initialized
		/// in their declarations.
		/// </summary>
		public List<RankPlayerItemWinFailNum> PlayerRankList;
		public int SelfRank = (int)0;
		public SnapshotCupRaceRank()
		{
		}
		public override Int16 NetCode
		{
			get { return 34; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		CupRaceSort = (int) ios.ReadInt16();
		int num = (int) ios.ReadByte();
		PlayerRankList = new List<RankPlayerItemWinFailNum>();
		for (int index = 0; index < num; ++index)
		{
		RankPlayerItemWinFailNum withFailNum = new RankPlayerItemWinFailNum();
		// Each entry is read with ReadPlayerFrom. SnapshotGradeRaceRank picks between this and
		// ReadNpcFrom.
		withFailNum.ReadPlayerFrom(ios);
		PlayerRankList.Add(withFailNum);
		}
		// SelfRank follows the list, so every entry must be consumed before it can be read.
		SelfRank = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 跨服杯赛 排行榜 冠军
	 */
	public sealed class SnapshotCupRaceChampionList : Packet
	{
		public int CupRaceSort = (int)0;
		public int ChampionCount = (int)0;
		public List<RaceChampionItem> ChampionList;
		public SnapshotCupRaceChampionList()
		{
		}
		public override Int16 NetCode
		{
			get { return 35; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		CupRaceSort = (int) ios.ReadInt16();
		// ChampionCount is read separately from the list count byte. The code does not compare
		// them; only the byte decides how many entries are read.
		ChampionCount = (int) ios.ReadInt16();
		int num = (int) ios.ReadByte();
		ChampionList = new List<RaceChampionItem>();
		for (int index = 0; index < num; ++index)
		{
		RaceChampionItem raceChampionItem = new RaceChampionItem();
		raceChampionItem.ReadFrom(ios);
		ChampionList.Add(raceChampionItem);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 初级巅峰赛 角色信息
	 */
	public sealed class SnapshotJuniorRaceSelf : Packet
	{
		public JuniorRaceStage JuniorRaceStage = (JuniorRaceStage)0;
		public int ChallengeNum = (int)0;
		public int WinNum = (int)0;
		public int FailNum = (int)0;
		public int Point = (int)0;
		public bool PkNpcSuccess;
		public int PkNpcSelfRank = (int)0;
		public int PkPlayerSelfRank = (int)0;
		public string EnemyName;
		public int NpcIdx = (int)0;
		public SnapshotJuniorRaceSelf()
		{
		}
		public override Int16 NetCode
		{
			get { return 22; }
		}

		/// <summary>
		/// A shared head, then a branch on the stage. The PkNpc stage reads the NPC rank and NPC
		/// index; any other stage reads the player rank and enemy name. Fields of the branch not
		/// taken keep their earlier values.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		JuniorRaceStage = (JuniorRaceStage) ios.ReadByte();
		ChallengeNum = (int) ios.ReadByte();
		PkNpcSuccess = ios.ReadBoolean();
		WinNum = (int) ios.ReadInt16();
		FailNum = (int) ios.ReadInt16();
		Point = (int) ios.ReadInt16();
		if (JuniorRaceStage == JuniorRaceStage.PkNpc)
		{
		PkNpcSelfRank = ios.ReadInt32();
		NpcIdx = ios.ReadInt32();
		}
		else
		{
		PkPlayerSelfRank = ios.ReadInt32();
		EnemyName = NetUtils.ReadUTF(ios);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 更新初级巅峰赛信息
	 */
	public sealed class SnapshotJuniorRace : Packet
	{
		public JuniorRaceStage JuniorRaceStage = (JuniorRaceStage)0;
		public int ChallengeNum = (int)0;
		public int WinNum = (int)0;
		public int FailNum = (int)0;
		public int Point = (int)0;
		public int PkNpcSelfRank = (int)0;
		public int PkPlayerSelfRank = (int)0;
		public string EnemyName;
		public int NpcIdx = (int)0;
		public long PkNpcStartTime = (int)0;
		public long PkNpcEndTime = (int)0;
		public long PkPlayerStartTime = (int)0;
		public long PkPlayerEndTime = (int)0;
		public long JuniorRaceEndTime = (int)0;
		public RaceStageStep PkPlayerStep = (RaceStageStep)0;
		public bool PkNpcSuccess;
		public Dictionary<int, int> GradeRaceFormat = new Dictionary<int, int>();
		public SnapshotJuniorRace()
		{
		}
		public override Int16 NetCode
		{
			get { return 21; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Extends the SnapshotJuniorRaceSelf layout with the step byte, five Int64 times and the
		// formation map, ahead of the same head and stage branch.
		JuniorRaceStage = (JuniorRaceStage) ios.ReadByte();
		PkPlayerStep = (RaceStageStep) ios.ReadByte();
		PkNpcStartTime = ios.ReadInt64();
		PkNpcEndTime = ios.ReadInt64();
		PkPlayerStartTime = ios.ReadInt64();
		PkPlayerEndTime = ios.ReadInt64();
		JuniorRaceEndTime = ios.ReadInt64();
		GradeRaceFormat = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		// Formation keys are single bytes and values Int32. A repeated key keeps the last value.
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		GradeRaceFormat[key] = num2;
		}
		ChallengeNum = (int) ios.ReadByte();
		PkNpcSuccess = ios.ReadBoolean();
		WinNum = (int) ios.ReadInt16();
		FailNum = (int) ios.ReadInt16();
		Point = (int) ios.ReadInt16();
		if (JuniorRaceStage == JuniorRaceStage.PkNpc)
		{
		PkNpcSelfRank = ios.ReadInt32();
		NpcIdx = ios.ReadInt32();
		}
		else
		{
		PkPlayerSelfRank = ios.ReadInt32();
		EnemyName = NetUtils.ReadUTF(ios);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 更新初级巅峰赛 编队信息
	 */
	public sealed class SnapshotGradeRaceFormat : Packet
	{
		public Dictionary<int, int> GradeRaceFormat = new Dictionary<int, int>();
		public SnapshotGradeRaceFormat()
		{
		}
		public override Int16 NetCode
		{
			get { return 23; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same byte-key, Int32-value map as in SnapshotJuniorRace, sent alone.
		GradeRaceFormat = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		GradeRaceFormat[key] = num2;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 更新初级巅峰赛 排行榜
	 */
	public sealed class SnapshotGradeRaceRank : Packet
	{
		public bool IsGradeRace;
		public JuniorRaceStage JuniorRaceStage = (JuniorRaceStage)0;
		public List<RankPlayerItemWinFailNum> PlayerRankList;
		public int SelfRank = (int)0;
		public SnapshotGradeRaceRank()
		{
		}
		public override Int16 NetCode
		{
			get { return 24; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		IsGradeRace = ios.ReadBoolean();
		JuniorRaceStage = (JuniorRaceStage) ios.ReadByte();
		// The stage is read before SelfRank. It decides, for the whole list, whether each entry is
		// parsed by ReadNpcFrom (PkNpc) or ReadPlayerFrom.
		bool flag = JuniorRaceStage == JuniorRaceStage.PkNpc;
		SelfRank = ios.ReadInt32();
		PlayerRankList = new List<RankPlayerItemWinFailNum>();
		int num = (int) ios.ReadByte();
		for (int index = 0; index < num; ++index)
		{
		RankPlayerItemWinFailNum withFailNum = new RankPlayerItemWinFailNum();
		if (flag)
		withFailNum.ReadNpcFrom(ios);
		else
		withFailNum.ReadPlayerFrom(ios);
		PlayerRankList.Add(withFailNum);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 简洁战斗信息
	 */
	public sealed class SnapshotBattleSimpleProcess : Packet
	{
		public List<SimpleBattleData> BattleDataList;
		public SnapshotBattleSimpleProcess()
		{
		}
		public override Int16 NetCode
		{
			get { return 25; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The list is rebuilt on each read: a count byte, then SimpleBattleData bodies.
		BattleDataList = new List<SimpleBattleData>();
		int num = (int) ios.ReadByte();
		for (int index = 0; index < num; ++index)
		{
		SimpleBattleData simpleBattleData = new SimpleBattleData();
		simpleBattleData.ReadFrom(ios);
		BattleDataList.Add(simpleBattleData);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 更新个人晋级赛信息
	 */
	public sealed class SnapshotGradeRace : Packet
	{
		public int FreshDay = (int)0;
		public int ChallengeNum = (int)0;
		public int WinNum = (int)0;
		public int FailNum = (int)0;
		public int Point = (int)0;
		public long NextRefreshTime = (int)0;
		public int SelfRank = (int)0;
		public string EnemyName;
		public long CompetedEndTime = (int)0;
		public long EndTime = (int)0;
		public int CurGrade = (int)0;
		public int GroupIndex = (int)0;
		public int RankToChampion = (int)0;
		public RaceStageStep GradeRaceStep = (RaceStageStep)0;
		public Dictionary<int, int> GradeRaceFormat = new Dictionary<int, int>();
		public SnapshotGradeRace()
		{
		}
		public override Int16 NetCode
		{
			get { return 26; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Widths are mixed. FreshDay, RankToChampion, the step, CurGrade and ChallengeNum are
		// single bytes; GroupIndex, Point, WinNum and FailNum are Int16.
		FreshDay = (int) ios.ReadByte();
		RankToChampion = (int) ios.ReadByte();
		GradeRaceStep = (RaceStageStep) ios.ReadByte();
		NextRefreshTime = ios.ReadInt64();
		CompetedEndTime = ios.ReadInt64();
		EndTime = ios.ReadInt64();
		GradeRaceFormat = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		GradeRaceFormat[key] = num2;
		}
		CurGrade = (int) ios.ReadByte();
		GroupIndex = (int) ios.ReadInt16();
		ChallengeNum = (int) ios.ReadByte();
		Point = (int) ios.ReadInt16();
		WinNum = (int) ios.ReadInt16();
		FailNum = (int) ios.ReadInt16();
		// SelfRank is a signed byte here, so the byte FF reads as -1. SnapshotGradeRaceSelf reads
		// its SelfRank unsigned, so the same byte gives 255 there.
		SelfRank = (int) ios.ReadSByte();
		EnemyName = NetUtils.ReadUTF(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	/**
	 * 更新个人晋级赛信息
	 */
	public sealed class SnapshotGradeRaceSelf : Packet
	{
		public int AchieveGradeRaceWin = (int)0;
		public int ChallengeNum = (int)0;
		public int WinNum = (int)0;
		public int FailNum = (int)0;
		public int Point = (int)0;
		public int SelfRank = (int)0;
		public string EnemyName;
		public bool ContainEnemyName;
		public SnapshotGradeRaceSelf()
		{
		}
		public override Int16 NetCode
		{
			get { return 27; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// The order differs from SnapshotGradeRace: Point comes before WinNum and FailNum.
		ChallengeNum = (int) ios.ReadByte();
		Point = (int) ios.ReadInt16();
		WinNum = (int) ios.ReadInt16();
		FailNum = (int) ios.ReadInt16();
		SelfRank = (int) ios.ReadByte();
		ContainEnemyName = ios.ReadBoolean();
		// When the flag is false, no string follows and EnemyName keeps its earlier value. The
		// trailing Int32 is read either way.
		if (ContainEnemyName)
		EnemyName = NetUtils.ReadUTF(ios);
		AchieveGradeRaceWin = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRace : Packet
	{
		public int DoubleRaceSort = (int)0;
		public int Session = (int)0;
		public bool IsAssemHeroGroup;
		public DoubleRaceStage DoubleRaceStage = (DoubleRaceStage)0;
		public int Pos = (int)0;
		public long GroupRaceEndTime = (int)0;
		public long KnockoutEndTime = (int)0;
		public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
		public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>();
		public List<PlayerItem> KnockoutPlayerList = new List<PlayerItem>();
		public SnapshotDoubleRace()
		{
		}
		public override Int16 NetCode
		{
			get { return 36; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A signed Int16 sort, a stage byte, an Int16 session, two Int64 end times and an Int16
		// position, 1 + 2 + 2 + 16 + 2 + 2... read in that order before the flag.
		DoubleRaceSort = (int) ios.ReadInt16();
		DoubleRaceStage = (DoubleRaceStage) ios.ReadByte();
		Session = (int) ios.ReadInt16();
		GroupRaceEndTime = ios.ReadInt64();
		KnockoutEndTime = ios.ReadInt64();
		Pos = (int) ios.ReadInt16();
		// Both maps are replaced before the flag is read. When IsAssemHeroGroup is false, they end
		// up empty rather than holding older entries.
		EquipHeroPosDic = new Dictionary<int, int>();
		ReserveHeroPosDic = new Dictionary<int, int>();
		IsAssemHeroGroup = ios.ReadBoolean();
		if (IsAssemHeroGroup)
		{
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		EquipHeroPosDic[key] = num2;
		}
		int num3 = (int) ios.ReadByte();
		for (int index = 0; index < num3; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		ReserveHeroPosDic[key] = num2;
		}
		}
		KnockoutPlayerList = new List<PlayerItem>();
		// The knockout list is read regardless of the flag, each entry through
		// PlayerItem.ReadFromBase.
		int num4 = (int) ios.ReadByte();
		for (int index = 0; index < num4; ++index)
		{
		PlayerItem playerItem = new PlayerItem();
		playerItem.ReadFromBase(ios);
		KnockoutPlayerList.Add(playerItem);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRaceGroup : Packet
	{
		public int DoubleRaceSort = (int)0;
		public long NextBattleTime = (int)0;
		public int GroupRaceRound = (int)0;
		public int TeamIndex = (int)0;
		public List<RankPlayerItemWinFailNum> PlayerList = new List<RankPlayerItemWinFailNum>();
		public Dictionary<int, int> ResultDic = new Dictionary<int, int>();
		public SnapshotDoubleRaceGroup()
		{
		}
		public override Int16 NetCode
		{
			get { return 37; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		DoubleRaceSort = (int) ios.ReadInt16();
		GroupRaceRound = (int) ios.ReadByte();
		NextBattleTime = ios.ReadInt64();
		TeamIndex = (int) ios.ReadByte();
		PlayerList = new List<RankPlayerItemWinFailNum>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		RankPlayerItemWinFailNum withFailNum = new RankPlayerItemWinFailNum();
		// Players use ReadDoubleRacePlayerForm, a third RankPlayerItemWinFailNum reader besides
		// the NPC and player ones.
		withFailNum.ReadDoubleRacePlayerForm(ios);
		PlayerList.Add(withFailNum);
		}
		int num2 = (int) ios.ReadByte();
		ResultDic = new Dictionary<int, int>();
		for (int index = 0; index < num2; ++index)
		{
		// Each result maps an Int16 key to one unsigned byte. A repeated key keeps the last value.
		int num3 = (int) ios.ReadInt16();
		int num4 = (int) ios.ReadByte();
		ResultDic[num3] = num4;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRaceFormat : Packet
	{
		public int DoubleRaceSort = (int)0;
		public Dictionary<int, int> EquipHeroPosDic = new Dictionary<int, int>();
		public Dictionary<int, int> ReserveHeroPosDic = new Dictionary<int, int>();
		public SnapshotDoubleRaceFormat()
		{
		}
		public override Int16 NetCode
		{
			get { return 41; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same two-map layout as SnapshotCupRacePosMap, preceded by the double race sort.
		DoubleRaceSort = (int) ios.ReadInt16();
		EquipHeroPosDic = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		EquipHeroPosDic[key] = num2;
		}
		ReserveHeroPosDic = new Dictionary<int, int>();
		int num3 = (int) ios.ReadByte();
		for (int index = 0; index < num3; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		ReserveHeroPosDic[key] = num2;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRaceChampion : Packet
	{
		public int DoubleRaceSort = (int)0;
		public int ChampionCount = (int)0;
		public List<RaceChampionItem> ChampionList = new List<RaceChampionItem>();
		public SnapshotDoubleRaceChampion()
		{
		}
		public override Int16 NetCode
		{
			get { return 42; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Like SnapshotCupRaceChampionList: the list length comes from the count byte, not from
		// ChampionCount.
		DoubleRaceSort = (int) ios.ReadInt16();
		ChampionCount = (int) ios.ReadInt16();
		int num = (int) ios.ReadByte();
		ChampionList = new List<RaceChampionItem>();
		for (int index = 0; index < num; ++index)
		{
		RaceChampionItem raceChampionItem = new RaceChampionItem();
		raceChampionItem.ReadFrom(ios);
		ChampionList.Add(raceChampionItem);
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRaceGroupBattle : Packet
	{
		public int DoubleRaceSort = (int)0;
		public int TeamIndex = (int)0;
		public Dictionary<int, DoubleRaceResultInfo> ResultDic = new Dictionary<int, DoubleRaceResultInfo>();
		public SnapshotDoubleRaceGroupBattle()
		{
		}
		public override Int16 NetCode
		{
			get { return 38; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		DoubleRaceSort = (int) ios.ReadInt16();
		TeamIndex = (int) ios.ReadByte();
		int num = (int) ios.ReadByte();
		ResultDic = new Dictionary<int, DoubleRaceResultInfo>();
		for (int index = 0; index < num; ++index)
		{
		// Results are keyed by a signed Int16 and read as DoubleRaceResultInfo bodies. The indexer
		// keeps the last body for a repeated key.
		int key = (int) ios.ReadInt16();
		DoubleRaceResultInfo doubleRaceResultInfo = new DoubleRaceResultInfo();
		doubleRaceResultInfo.ReadFrom(ios);
		ResultDic[key] = doubleRaceResultInfo;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRaceKnockoutBattle : Packet
	{
		public int DoubleRaceSort = (int)0;
		public int RoundIndex = (int)0;
		public Dictionary<int, DoubleRaceResultInfo> ResultDic = new Dictionary<int, DoubleRaceResultInfo>();
		public SnapshotDoubleRaceKnockoutBattle()
		{
		}
		public override Int16 NetCode
		{
			get { return 40; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same layout as SnapshotDoubleRaceGroupBattle, with a round index byte in place of the
		// team index.
		DoubleRaceSort = (int) ios.ReadInt16();
		RoundIndex = (int) ios.ReadByte();
		int num = (int) ios.ReadByte();
		ResultDic = new Dictionary<int, DoubleRaceResultInfo>();
		for (int index = 0; index < num; ++index)
		{
		int key = (int) ios.ReadInt16();
		DoubleRaceResultInfo doubleRaceResultInfo = new DoubleRaceResultInfo();
		doubleRaceResultInfo.ReadFrom(ios);
		ResultDic[key] = doubleRaceResultInfo;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDoubleRaceKnockoutRound : Packet
	{
		public int DoubleRaceSort = (int)0;
		public long NextBattleTime = (int)0;
		public int CurRound = (int)0;
		public int Round = (int)0;
		public bool HaveChampionInfo;
		public RaceChampionItem ChampionItem;
		public List<int> WinnerList = new List<int>();
		public List<int> FailList = new List<int>();
		public List<int> FinalWinnerList = new List<int>();
		public SnapshotDoubleRaceKnockoutRound()
		{
		}
		public override Int16 NetCode
		{
			get { return 39; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		DoubleRaceSort = (int) ios.ReadInt16();
		CurRound = (int) ios.ReadByte();
		NextBattleTime = ios.ReadInt64();
		Round = (int) ios.ReadByte();
		// Three id lists, each a one-byte count of Int32 values, come before the champion flag.
		WinnerList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		FailList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		FinalWinnerList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		HaveChampionInfo = ios.ReadBoolean();
		// Without champion info the read stops here. ChampionItem keeps its earlier value, which
		// is null on a new instance.
		if (!HaveChampionInfo)
			return;
		ChampionItem = new RaceChampionItem();
		ChampionItem.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDevelopRace : Packet
	{
		public DevelopRaceAccessor DevelopRaceAccessor;
		public SnapshotDevelopRace()
		{
		}
		public override Int16 NetCode
		{
			get { return 43; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		DevelopRaceAccessor = new DevelopRaceAccessor();
		DevelopRaceAccessor.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDevelopRaceFormat : Packet
	{
		public Dictionary<int, int> DevelopRaceFormat = new Dictionary<int, int>();
		public SnapshotDevelopRaceFormat()
		{
		}
		public override Int16 NetCode
		{
			get { return 44; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same byte-key, Int32-value formation map used by the grade race packets.
		DevelopRaceFormat = new Dictionary<int, int>();
		int num1 = (int) ios.ReadByte();
		for (int index = 0; index < num1; ++index)
		{
		int key = (int) ios.ReadByte();
		int num2 = ios.ReadInt32();
		DevelopRaceFormat[key] = num2;
		}
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotDevelopRaceSelf : Packet
	{
		public int ChallengeNum = (int)0;
		public int PointKey = (int)0;
		public List<int> NpcList = new List<int>();
		public SnapshotDevelopRaceSelf()
		{
		}
		public override Int16 NetCode
		{
			get { return 45; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// ChallengeNum is a single byte, PointKey an Int32, and NpcList a byte-counted Int32 list.
		ChallengeNum = (int) ios.ReadByte();
		PointKey = ios.ReadInt32();
		NpcList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Int32);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotTeamLevelUp : Packet
	{
		public int MaxTeamLevel = (int)0;
		public int HistoryTeamLv = (int)0;
		public Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int> ConditionDic = new Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int>();
		public SnapshotTeamLevelUp()
		{
		}
		public override Int16 NetCode
		{
			get { return 46; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Same condition map layout as the full form of SnapshotTravel, but stored through the
		// indexer, so a repeated condition overwrites instead of throwing.
		int num1 = (int) ios.ReadByte();
		ConditionDic = new Dictionary<CTeamLevelUp.TeamLevelConditionEnum, int>();
		for (int index = 0; index < num1; ++index)
		{
		CTeamLevelUp.TeamLevelConditionEnum key = (CTeamLevelUp.TeamLevelConditionEnum) ios.ReadByte();
		int num2 = ios.ReadInt32();
		ConditionDic[key] = num2;
		}
		MaxTeamLevel = (int) ios.ReadByte();
		HistoryTeamLv = (int) ios.ReadByte();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotWork : Packet
	{
		public TrainAccessor MyTrainAccessor;
		public SnapshotWork()
		{
		}
		public override Int16 NetCode
		{
			get { return 47; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// ReadFromWork, the same call SnapshotEnterBotting makes for its TrainAccessor.
		MyTrainAccessor = new TrainAccessor();
		MyTrainAccessor.ReadFromWork(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}

	public sealed class SnapshotWorkFinish : Packet
	{
		public int FinishWorkId;
		public long TotalWorkTime;
		public int AchieveWorkTime;
		public Dictionary<int, long> WorkUnlock = new Dictionary<int, long>();
		public SnapshotWorkFinish()
		{
		}
		public override Int16 NetCode
		{
			get { return 48; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		FinishWorkId = ios.ReadInt32();
		TotalWorkTime = ios.ReadInt64();
		WorkUnlock = new Dictionary<int, long>();
		int num = (int)ios.ReadByte();
		for (int i = 0; i < num; ++i)
		{
		// The byte key widens to int for the dictionary, and it is read before its Int64 value
		// because arguments are evaluated left to right. Add throws if a key repeats.
		WorkUnlock.Add(ios.ReadByte(), ios.ReadInt64());
		}
		// AchieveWorkTime trails the unlock map, so the map must be fully consumed first.
		AchieveWorkTime = ios.ReadInt32();
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotPrestige : Packet
	{
		public PrestigeAccessor MyPrestigeAccessor;
		public SnapshotPrestige()
		{
		}
		public override Int16 NetCode
		{
			get { return 51; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		MyPrestigeAccessor = new PrestigeAccessor();
		MyPrestigeAccessor.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotPrestigeQuest : Packet
	{
		public PrestigeQuestProgress PrestigeQuestProgress;
		public SnapshotPrestigeQuest()
		{
		}
		public override Int16 NetCode
		{
			get { return 52; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		PrestigeQuestProgress = new PrestigeQuestProgress();
		PrestigeQuestProgress.ReadFrom(ios);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}

	public sealed class SnapshotTrainLevel : Packet
	{
		public bool isAll;
		public Dictionary<CTrain.TrainEnum, PlayerTrainElem> trainDic = new Dictionary<CTrain.TrainEnum, PlayerTrainElem>();
		public SnapshotTrainLevel()
		{
		}
		public override Int16 NetCode
		{
			get { return 49; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// Every entry decoded here gets IsUnlock set to true. Each is keyed by the Type of its own
		// CTrain, so PlayerTrainElem.ReadFrom has to set CTrain before the lookup. A repeated type
		// keeps the later element.
		isAll = ios.ReadBoolean();
		trainDic = new Dictionary<CTrain.TrainEnum, PlayerTrainElem>();
		int num = (int) ios.ReadByte();
		for (int i = 0; i < num; i++)
		{
			PlayerTrainElem playerTrainElem = new PlayerTrainElem();
			playerTrainElem.ReadFrom(ios);
			playerTrainElem.IsUnlock = true;
			trainDic[playerTrainElem.CTrain.Type] = playerTrainElem;
		}
	}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
	public sealed class SnapshotUnlockEventBook : Packet
	{
		public SnapshotUnlockEventBook()
		{
		}
		public override Int16 NetCode
		{
			get { return 50; }
		}

		/// <summary>
		/// Reads no bytes; the packet carries nothing beyond its NetCode here.
		/// </summary>
		public override void ReadFrom(BinaryReader ios)
		{
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}

		public sealed class SnapshotExpedition : Packet
	{
		public ExpeditionAccessor ExpeditionAccessor;
		public SnapshotExpedition()
		{
		}
		public override Int16 NetCode
		{
			get { return 53; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
		// A new ExpeditionAccessor reads its own block first.
		ExpeditionAccessor = new ExpeditionAccessor();
		ExpeditionAccessor.ReadFrom(ios);
			List<int> additionCareerList = new List<int>();
			// The addition career list follows the accessor's bytes on the wire and is read with
			// IntSizeEnum.Byte. It is then stored on the accessor as AdditionCareerList.
			additionCareerList = NetUtils.ReadListSizeByte(ios, IntSizeEnum.Byte);
			ExpeditionAccessor.AdditionCareerList = additionCareerList;
	}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}

	public sealed class SnapshotExpeditionFormat : Packet
	{
		/// <summary>
		/// Starts as an empty array, so the field is never null even before a read.
		/// </summary>
		public int[] EquipHeros = new int[0];
		public SnapshotExpeditionFormat()
		{
		}
		public override Int16 NetCode
		{
			get { return 54; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
			// The IntSizeEnum argument passed to NetUtils differs per array in this file: SByte
			// here, Byte in SnapshotCareerTransfer, Int16 and Int32 in SnapshotExpeditionStep. It
			// must stay in step with the sender.
			EquipHeros = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.SByte);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}

	public sealed class SnapshotExpeditionStep : Packet
	{
		public int ExpeditionProgress;
		public Dictionary<int, HeroPosItemWithHp> HeroDic = new Dictionary<int, HeroPosItemWithHp>();
		public int[] NpcHp = new int[0];
		public int[] NpcList = new int[0];
		public SnapshotExpeditionStep()
		{
		}
		public override Int16 NetCode
		{
			get { return 55; }
		}

		public override void ReadFrom(BinaryReader ios)
		{
			// Progress, the hero count and each hero position are single unsigned bytes.
			ExpeditionProgress = ios.ReadByte();
			HeroDic = new Dictionary<int, HeroPosItemWithHp>();
			int len = ios.ReadByte();
			HeroPosItemWithHp hero = null;
			for(int i = 0; i < len; i++)
			{
				int pos = ios.ReadByte();
				hero = new HeroPosItemWithHp();
				// Each hero is read with IntSizeEnum.Int32, while SnapshotTravel passes Byte to
				// its hero list reader. Add then throws if a position repeats.
				hero.ReadFrom(ios, IntSizeEnum.Int32);
				HeroDic.Add(pos, hero);
			}
			// The two NPC arrays come last: health with IntSizeEnum.Int16, then the list with
			// IntSizeEnum.Int32.
			NpcHp = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int16);
			NpcList = NetUtils.ReadArraySizeByte(ios, IntSizeEnum.Int32);
		}

		public override void WriteTo(BinaryWriter ios)
		{
		}
	}
}
