/*
 * Reads lists of goods entries from a binary stream, parsing every entry in a list with the one
 * loot type given for the whole list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 商品数据
/// </summary>
public class SnapshotItem
{
    /// <summary>
    /// 当前位置
    /// </summary>
    public int Pos;
    /// <summary>
    /// GoodsIdx/FoodSeedIdx/FoodFruitIdx/BookIdx/WorkIdx/SpellIdx
    /// </summary>
    public int GoodsIdx;
    /// <summary>
    /// 数量/转职次数
    /// </summary>
    public int Num;

    public SnapshotItem()
    {

    }

	/// <summary>
	/// Item, Food, FoodSeed, FoodFruit and SpellBook all use the same layout: an Int32 index, then
	/// an Int32 count. Any other loot type reads nothing and leaves GoodsIdx and Num at 0.
	/// </summary>
	public void readFrom(CLoot.LootType lootType, BinaryReader ios)
	{
		if(lootType == CLoot.LootType.Item)
		{
			GoodsIdx = ios.ReadInt32();
			Num = ios.ReadInt32();
		}
		else if(lootType == CLoot.LootType.Food)
		{
			GoodsIdx = ios.ReadInt32();
			Num = ios.ReadInt32();
		}
		else if(lootType == CLoot.LootType.FoodSeed)
		{
			GoodsIdx = ios.ReadInt32();
			Num = ios.ReadInt32();
		}
		else if(lootType == CLoot.LootType.FoodFruit)
		{
			GoodsIdx = ios.ReadInt32();
			Num = ios.ReadInt32();
		}
		else if(lootType == CLoot.LootType.SpellBook)
		{
			GoodsIdx = ios.ReadInt32();
			Num = ios.ReadInt32();
		}
	}

    public static List<SnapshotItem> ReadList(CLoot.LootType lootType, BinaryReader ios)
    {
        List<SnapshotItem> list = new List<SnapshotItem>();
        {
            // The count is an Int16; zero or a negative value yields an empty list.
            int count = ios.ReadInt16();
            SnapshotItem item = null;
            for (int i = 0; i < count; i++)
            {
                item = new SnapshotItem();
                item.readFrom(lootType, ios);
                list.Add(item);
            }
        }
        return list;
    }
}
