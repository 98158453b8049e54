/*
 * Holds one loot table entry read from binary config and hands out copies of its drop list.
 * Serialize reads the base fields first and then the drops. The static helpers look entries up
 * through the shared Fetcher, which must be assigned before any GetGoodsDropList call. They copy
 * each drop, so callers can edit the result without changing the loaded table. EnsureGetGoodsDrop
 * only runs the callback at once.
 */
using System;
using System.Collections.Generic;
using System.IO;

//掉落常量表
public class CLoot : DescObject
{
    /// <summary>
    /// 掉落物品类型,网络上按一个byte传输;GoodsDrop.GetKey要求取值小于100
    /// </summary>
    public enum LootType : byte
    {
        None = 0,
        Money = 1,      //财富,GoodsIdx为GamePlayer.WealthType
        Item = 2,
        Food = 3,
        FoodSeed = 4,
        FoodFruit = 5,
        SpellBook = 6,
    }

    public enum LootActionType : byte
    {
        None = 0,
    }

    /// <summary>
    /// Shared lookup assigned from outside; GetGoodsDropList dereferences it with no null check.
    /// </summary>
    static ICLootFetcher mFetcher;

    public static ICLootFetcher Fetcher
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

    List<GoodsDrop> mDrops = new List<GoodsDrop>();

    public override void Serialize(BinaryReader ios)
    {
        base.Serialize(ios);
        // Replaces the whole list after the base fields are read, so the read order follows the
        // stream layout.
        mDrops = GoodsDrop.SerializeList(ios);
    }

    /// <summary>
    /// 返回配置里的掉落列表本身(NoCopy)
    /// </summary>
    public List<GoodsDrop> GetLootDrops()
    {
        return mDrops;
    }

    /// <summary>
    /// 掉落包的物品副本,调用者可修改;找不到掉落包时为空表
    /// </summary>
    public static List<GoodsDrop> GetGoodsDropList(int lootIdx)
    {
        var r = new List<GoodsDrop>();
        CLoot loot = Fetcher.GetCLootByNoCopy(lootIdx);
        if (loot != null)
        {
            foreach (var drop in loot.mDrops)
            {
                // A new GoodsDrop built from the three fields, so edits to r leave the table's
                // entry untouched.
                r.Add(new GoodsDrop(drop.GoodsIdx, drop.Amount, drop.MyType));
            }
        }
        return r;
    }

    public static List<GoodsDrop> GetGoodsDropList(int[] lootIdxs)
    {
        var r = new List<GoodsDrop>();
        for (int i = 0; i < lootIdxs.Length; i++)
        {
            // An index with no entry adds nothing; for {3, 3} the drops of entry 3 appear twice,
            // in order.
            r.AddRange(GetGoodsDropList(lootIdxs[i]));
        }
        return r;
    }

    /// <summary>
    /// 使用打开掉落包的道具前调用;掉落包都在本地配置表里,无需先向服务器取,直接执行act
    /// </summary>
    public static void EnsureGetGoodsDrop(Action act, List<int> lootIdxs)
    {
        // lootIdxs is not read; act runs synchronously before this returns.
        act();
    }
}
