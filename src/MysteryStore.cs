using System.Collections.Generic;
using System.IO;

/// <summary>
/// 神密商店数据
/// </summary>
public class MysteryStore
{
	/// <summary>
	/// 下一次刷新商店时间
	/// </summary>
	public long NextFreshTime;
	/// <summary>
	/// 购买状态
	/// </summary>
	public int BuyStatus;
	/// <summary>
	/// 刷新次数
	/// </summary>
	public int FreshNum;

    public bool IsInit = false;

	/// <summary>
	/// 商品id
	/// </summary>
	public Dictionary<int, int> CommodityDic = new Dictionary<int, int>();

    public MysteryStore()
    {
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="ios"></param>
    public void ReadFrom(BinaryReader ios)
    {
        FreshNum = ios.ReadInt16();
        BuyStatus = ios.ReadInt32();
        NextFreshTime = ios.ReadInt64();

        int count = ios.ReadByte();
        // A new dictionary is built each time, so old entries never carry over; a duplicate
        // position key makes Add throw.
        CommodityDic = new Dictionary<int, int>();
        for (int i = 0; i < count; i++)
        {
            int key = ios.ReadByte();
            int value = ios.ReadInt32();
            CommodityDic.Add(key, value);
        }
    }
    /// <summary>
    /// 该位置数据是否已经购买
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool GetIsGoodsPurchased(int pos)
    {
        // The minus binds tighter than the shift, so this is 1 << (8 - pos); pos 1 tests bit 7
        // (128) and pos 8 tests bit 0 (1).
        int value = 1 << 8 - pos;
        return (value & BuyStatus) > 0;
    }
    /// <summary>
    /// 返回商品id
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetCommodityIdx(int pos)
    {
        if (!CommodityDic.ContainsKey(pos))
        {
            return -1;
        }
        return CommodityDic[pos];
    }
    /// <summary>
    /// 下一次刷新时间是否已经到达
    /// </summary>
    /// <returns></returns>
    public bool IsNextFreshTimeArrive()
    {
        // The comparison is strict, so it is true only once the current millisecond time passes
        // the refresh time.
        return AppTimer.CurTimeStampMsSecond > NextFreshTime;
    } 
}
