/// <summary>
/// Unity IAP 购买回执(JSON), 其中字段转发给服务器验证
/// </summary>
public class PurcharseReceipt
{
    public string Store;
    public string TransactionID;
    public string Payload;
}
