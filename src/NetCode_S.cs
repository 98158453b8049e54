/// <summary>
/// Codes of the older NetPacket replies (server to client). Each value is the NetCode of the S2C_
/// class of the same name, since GameClient dispatches on it.
/// </summary>
public enum NetCode_S
{
    PassportVerity = 1,
    PassportLogin = 2,
    ResetPassword = 7,
    AdsPlayVetify = 112,
    AdsPlaySuccess = 113,
    LoginFormPassport = 169,
    AccountForget = 170,
    SmsVerifyPassport = 171,
    PassportResetPasswd = 173,
    BindPassportMobile = 174,
    PassportBind = 175,
    PlatformLogin = 233,
}
