/*
 * Holds the player's store state. ReadFrom rebuilds the daily and history lists from a binary
 * stream in one call; MysteryStore is not read there.
 */
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 存储用户信息
/// </summary>
public class StoreAccessor
{
	/// <summary>
	/// The next refresh time.下次5点刷新时间
	/// </summary>
	public long NextRefreshTime = 0;
	/// <summary>
	/// 每日商店列表
	/// </summary>
	public Dictionary<int, int> EveryDayList = new Dictionary<int, int>();
	/// <summary>
	/// 历史商品列表
	/// </summary>
	public Dictionary<int, int> HistoryList = new Dictionary<int, int>();
    /// <summary>
    /// 神密商店数据
    /// </summary>
    public MysteryStore MysteryStore = new MysteryStore();

	public void ReadFrom(BinaryReader ios)
	{
		this.NextRefreshTime = ios.ReadInt64();
		// Each list is replaced rather than merged. It is stored as a byte count, then pairs of an
		// Int32 store id and a byte quantity. A repeated id makes Dictionary.Add throw
		// ArgumentException.
		EveryDayList = new Dictionary<int, int>();
		int count = ios.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int cStoreId = ios.ReadInt32();
			int num = ios.ReadByte();
			EveryDayList.Add(cStoreId, num);
		}
		
		HistoryList = new Dictionary<int, int>();
		count = ios.ReadByte();
		for (int i = 0; i < count; i++)
		{
			int cStoreId = ios.ReadInt32();
			int num = ios.ReadByte();
			HistoryList.Add(cStoreId, num);
		}
	}
}
