/*
 * Represents a dropped item as a loot type, an index and an amount. It can be read from a stream
 * singly, as an array or as a list, each collection having a one-byte count prefix. GetKey packs
 * the index and type into one long. CreateWealth builds a Money drop whose index holds the wealth
 * type.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


//drop物品,跟loot_goods相似只是只存一个编号
public class GoodsDrop {
    public int GoodsIdx;
    public int Amount;
    public CLoot.LootType MyType;


    public GoodsDrop() { }
    /// <summary>
    /// Sets all three fields at once. The parameterless constructor leaves them at their defaults
    /// until Serialize fills them.
    /// </summary>
    public GoodsDrop(int goodsIdx, int amount, CLoot.LootType ty) {
        GoodsIdx = goodsIdx;
        Amount = amount;
        MyType = ty;
    }

    /// <summary>
    /// 物品索引ID
    /// </summary>
    public long GetKey() {
        // The 100L makes the multiplication use long arithmetic, so a large GoodsIdx does not
        // overflow int. For example, index 12 with type value 3 gives 1203. Keys are distinct only
        // while type values are below 100.
        return GoodsIdx * 100L + (int)MyType;
    }

    /// <summary>
    /// 反序列化
    /// </summary>
    public void Serialize(BinaryReader ios) {
        // The type byte comes first, then the index and the amount as 32-bit values.
        MyType = (CLoot.LootType)ios.ReadByte();
        GoodsIdx = ios.ReadInt32();
        Amount = ios.ReadInt32();
    }
    public static GoodsDrop[] SerializeArray(BinaryReader ios) {
        // The count is a single byte, so an array holds at most 255 drops, and a count of 0 gives
        // an empty array.
        int size = (int)ios.ReadByte();
        var a = new GoodsDrop[size];
        for (int i = 0; i < size; i++) {
            GoodsDrop tv = new GoodsDrop();
            tv.Serialize(ios);
            a[i] = tv;
        }
        return a;
    }
    public static List<GoodsDrop> SerializeList(BinaryReader ios) {
        // Same format as SerializeArray, but the drops are added to a list.
        int size = (int)ios.ReadByte();
        var a = new List<GoodsDrop>();
        for (int i = 0; i < size; i++) {
            GoodsDrop tv = new GoodsDrop();
            tv.Serialize(ios);
            a.Add(tv);
        }
        return a;
    }

    /// <summary>
    /// 获取物品名称和数量
    /// </summary>
    public string GetString() {
        // For example, a name of "Sword" with Amount 2 gives "Sword×2".
        return string.Format("{0}×{1}", TUtility.TryGetLootGoodsName(MyType, GoodsIdx), Amount);
    }

    public static string GetFrameByQuality(int quality) {
        // For example, quality 2 gives "btn_touxiangkuang_2".
        return string.Format("btn_touxiangkuang_{0}", quality);
    }


    public static GoodsDrop CreateWealth(GamePlayer.WealthType ty, int num) {
        // The wealth type's numeric value is stored in GoodsIdx under LootType.Money, so GetKey
        // and name lookups treat it as a goods index.
        return new GoodsDrop() { Amount = num, MyType = CLoot.LootType.Money, GoodsIdx = (int)ty };
    }
}
