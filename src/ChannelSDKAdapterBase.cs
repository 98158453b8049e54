/// <summary>
/// Abstract contract for a channel SDK adapter: each subclass implements startup, the login window
/// flow, player data reporting, logout, exit, product purchase and the handlers for login and pay
/// results.
/// </summary>
public abstract class ChannelSDKAdapterBase : ChannelSDKListener
{
    public const string SDKGameobjectName = "MyActivitySdkHelper";

    public abstract void Init();
    public abstract void WhenOpenLoginWindow();
    public abstract void Login(string loginType);
    public abstract void SetPlayerData(GamePlayer player, SetPlayerDataScene scene);

    public abstract void Logout();
    public abstract void Exit();

    public abstract void BuyProduct(SDKPayData payData);

    public abstract void LoginResult(SDKTypeEvent evt);
    public abstract void PayResult(SDKTypeEvent evt);
}
