/// <summary>
/// Payment channel of an order, written and read as one byte.
/// </summary>
public enum PurchaserChannel : byte
{
    AppStore = 0,
    AndroidAliPay,
    AndroidWeChatPay,
    AndroidYingYongBao_QQ,
    AndroidYingYongBao_WX,
}
