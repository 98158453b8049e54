/*
 * Holds one row of the recharge table: the channel, the price, the diamond amounts, the loot ids
 * and the store product id, read after the DescObject base fields. The fetcher can only be
 * assigned once. GetProduceIDList collects every product id from the fetcher's recharge list and
 * then adds the monthly recharge's id, so that a store can be queried with the whole set.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

//充值常量表
public class CRecharge : DescObject {
    static ICRechargeFetcher mFetcher;

    public static ICRechargeFetcher RechargeFetcher 
    {
        get 
        {
            return mFetcher;
        }
        set
        {
            // Only the first non-null assignment is kept, and later assignments are ignored.
            if (mFetcher == null)
            {
                mFetcher = value;
            }
        }
    }

    public enum RechargeType
    {
        /// <summary>
        /// Read as one byte in Serialize. Values outside 0–2 are not rejected by the cast.
        /// </summary>
        None,
        Normal,
        Month,
    }
    /// <summary>
    /// 渠道号
    /// </summary>
    public int Channel {
        get;
        private set;
    }
    /// <summary>
    /// 价格单位元
    /// </summary>
    public int Price {
        get;
        private set;
    }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon {
        get;
        private set;
    }

    public RechargeType Type
    {
        get;
        private set;
    }
    /// <summary>
    /// ios苹果充值产品id
    /// </summary>
    public string ProductID
    {
        get;
        private set;
    }

    /// <summary>
    /// 基础仙石
    /// </summary>
    public int Diamond {
        get;
        private set;
    }

    /// <summary>
    /// 加值仙石
    /// </summary>
    public int DiamondAdd {
        get;
        private set;
    }

    /// <summary>
    /// 可额外获得双倍仙石(限首次充值)
    /// </summary>
    public int DiamondDouble
    {
        get;
        private set;
    }

    /// <summary>
    /// 月卡标记
    /// </summary>
    public int Order
    {
        get;
        private set;
    }

    /// <summary>
    /// 额外首次充值掉落
    /// </summary>
    public int FirstLoot
    {
        get;
        private set;
    }
    /// <summary>
    /// 非首次充值掉落
    /// </summary>
    public int CommonLoot
    {
        get;
        private set;
    }

    public override void Serialize(BinaryReader ios) {
        base.Serialize(ios);
        // Type, Order and Channel each take one byte, so each lies in 0–255. Price is a signed
        // 16-bit value, so its maximum is 32767.
        Type = (RechargeType)ios.ReadByte();
        Order = ios.ReadByte();
        Channel = ios.ReadByte();
        Price = ios.ReadInt16();
        // The five 32-bit values come in the order base, bonus, double, first loot, common loot.
        // The icon and product id strings follow.
        Diamond = ios.ReadInt32();
        DiamondAdd = ios.ReadInt32();
        DiamondDouble = ios.ReadInt32();
        FirstLoot = ios.ReadInt32();
        CommonLoot = ios.ReadInt32();
        Icon= NetUtils.ReadUTF(ios);
        ProductID = NetUtils.ReadUTF(ios);
    }
    public static List<string> GetProduceIDList(int platform)
    {
        // mFetcher and RechargeFetcher refer to the same field here, so the fetcher must be
        // assigned before this is called.
        var list = mFetcher.GetCRechargesByNoCopy();
        var ret = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            ret.Add(list[i].ProductID);
        }

        // The monthly recharge row must exist, because its ProductID is read directly. Its id is
        // appended after all ids from the list, in list order.
        ret.Add(RechargeFetcher.GetMonthRechargeByNoCopy().ProductID);
        return ret;
    }
}
