/************************************************************
功能:	充值信息数据		
************************************************************/

/// <summary>
/// 充值信息
/// </summary>
public class SDKPayData
{
    /// <summary>
    /// 充值金额
    /// </summary>
    public int Price;

    public int ProductId;

    /// <summary>
    /// These "Unknown" defaults never survive construction, because the only constructor overwrites
    /// every field, null arguments included.
    /// </summary>
    public string ProductName = "Unknown";

    /// <summary>
    /// Converted to decimal text when BuyProduct serializes it.
    /// </summary>
    public int RoleId;

    public string RoleName = "Unknown";

    public int ZoneId;

    public string ChannelUserName = "Unknown";

    public string ProductDesc = "Unknown";

    /// <summary>
    /// BuyProduct sends this under the key "attach".
    /// </summary>
    public string OrderInfo = "Unknown";

    /// <summary>
    /// Empty by default; BuyProduct sends OrderIdx and CallbackUrl as given, empty or not.
    /// </summary>
    public string OrderIdx = string.Empty;

    public string CallbackUrl = string.Empty;

    /// <summary>
    /// PayBalance, IsRealPrice and ZoneId are stored but are not written into the JSON that
    /// BuyProduct sends.
    /// </summary>
    public int PayBalance;

    public bool IsRealPrice;

    /// <summary>
    /// 充值信息
    /// </summary>
    /// <param name="price">充值金额</param>
    /// <param name="productName">商品名字</param>
    /// <param name="productId">商品Id</param>
    /// <param name="roleId">角色Id</param>
    /// <param name="zoneId">服务器Id</param>
    /// <param name="roleName">角色名字</param>
    /// <param name="channelUserName">渠道用户名字</param>
    /// <param name="productDesc">商品描述</param>
    /// <param name="orderInfo">订单信息</param>
    /// <param name="orderIdx">订单号</param>
    /// <param name="callbackUrl">回调Url</param>
    public SDKPayData(int price, string productName, int productId,
                      int roleId, int zoneId, string roleName,
                      string channelUserName, string productDesc, string orderInfo, string orderIdx, string callbackUrl, int payBalance, bool isRealPrice)
    {
        // Plain field copy with no checks, so nulls or negative amounts pass straight through to
        // BuyProduct.
        Price = price;
        ProductName = productName;
        ProductId = productId;
        RoleId = roleId;
        ZoneId = zoneId;
        RoleName = roleName;
        ChannelUserName = channelUserName;
        ProductDesc = productDesc;
        OrderInfo = orderInfo;
        OrderIdx = orderIdx;
        CallbackUrl = callbackUrl;
        PayBalance = payBalance;
        IsRealPrice = isRealPrice;
    }
}
