/// <summary>
/// Codes of the older NetPacket requests (client to server). Each value is the NetCode of the
/// C2S_ class of the same name.
/// </summary>
public enum NetCode_C
{
    VerifyToken = 1,
    LoginFormPassport = 3,
    ResetPassword = 8,
    EnterGame = 11,
    AdsPlayVetify = 80,
    AdsPlaySuccess = 81,
    PassportResetPasswd = 111,
    SmsVerifyPassport = 112,
    BindPassportMobile = 113,
    PassportBind = 114,
    AccountForget = 116,
    PlatformLogin = 153,
}
