/*
 * Stores one category of inventory as a dictionary from integer key to DescObject, with the
 * category fixed at construction. AddGoods overwrites any entry under the same key, and
 * GetGoodsByKey returns null for absent keys. GetInventoryCount counts slots only for the Items
 * category, splitting each item's amount by its max stack; other categories return the entry
 * count. GetInventoryAllNoCopy hands out the live dictionary, so callers' changes affect the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//道具列表
public class InventoryMap
{
    public enum InventoryType
    {
        Heros,
        Foods,
        FoodFruits,
        FoodSeeds,
        Items,
        SpellBooks,
    } 

    #region
    private Dictionary<int, DescObject> mAllInventory;
    private InventoryType mType;
    #endregion

    #region ClassFun
    public InventoryMap(InventoryType type)
    {
        mType = type;
        mAllInventory = new Dictionary<int, DescObject>();
    }

    #endregion

    #region Funs
    public DescObject GetGoodsByKey(int key)
    {
        DescObject goods = null;
        if (mAllInventory.TryGetValue(key, out goods))
        {
            return goods;
        }
        return null;
    }
    public bool RemoveGoodsByKey(int key)
    {
        return mAllInventory.Remove(key);
    }
    public void AddGoods(int key, DescObject newGoods)
    {
        mAllInventory[key] = newGoods;
    }
    public int IsUsedLength()
    {
        int num = 0;
        // Looks entries up by the keys 0 through Count-1 and counts those that are not null.
        for (int i = 0; i < mAllInventory.Count; i++)
        {
            if (mAllInventory[i] != null)
                num++;
        }

        return num;
    }
    public int GetInventoryLength()
    {
        return mAllInventory.Count;
    }
    public Dictionary<int, DescObject> GetInventoryAllNoCopy()
    {
        return mAllInventory;
    }

    /// <summary>
    /// 道具按道具组道具计算数量
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetInventoryCount(ItemInventoryType type = ItemInventoryType.None)
    {
        if (mType == InventoryType.Items)
        {
            int count = 0;
            // Walks the keys 0 through Count-1 like IsUsedLength, skipping null entries.
            for (int i = 0; i < mAllInventory.Count; i++)
            {
                if (mAllInventory[i] == null)
                    continue;

                ItemInfo itemInfo = mAllInventory[i] as ItemInfo;
                // With no filter, only Stuff items are counted. The Sundry filter counts Drug and
                // Sundry items. Other filter values count nothing.
                if (type == ItemInventoryType.None)
                {
                    if (itemInfo.CItem.Type == CItem.ItemType.Stuff)
                    {
                        // An amount that fits in one stack counts as 1 slot. Larger amounts take
                        // ceil(CurNum / maxStack) slots; for example, 25 with a max stack of 10
                        // takes 3.
                        if (itemInfo.CItem.GetMaxStack() >= itemInfo.CurNum)
                        {
                            count++;
                        }
                        else
                        {
                            count += Mathf.CeilToInt((float)itemInfo.CurNum / (float)itemInfo.CItem.GetMaxStack());
                        }
                    }
                }
                else if (type == ItemInventoryType.Sundry)
                {
                    if (itemInfo.CItem.Type == CItem.ItemType.Drug ||
                        itemInfo.CItem.Type == CItem.ItemType.Sundry)
                    {
                        if (itemInfo.CItem.GetMaxStack() >= itemInfo.CurNum)
                        {
                            count++;
                        }
                        else
                        {
                            count += Mathf.CeilToInt((float)itemInfo.CurNum / (float)itemInfo.CItem.GetMaxStack());
                        }
                    }
                }
            }
            return count;
        }
        else
        {
            return GetInventoryLength();
        }
    }

    #endregion
}
