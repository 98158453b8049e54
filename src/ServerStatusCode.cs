/// <summary>
/// Status ids that the server returns as errCode and the client shows through MessageBox; the
/// text of each is the CErrorStatus row with the same Idx. Ids are 9300 + a two-digit group
/// (01 global, 02 login, 03 lobby, 04 hero) + a four-digit number; Window_CreatName also shows
/// 930040002 (a name with characters that are not allowed) as a literal.
/// </summary>
public static class ServerStatusCode
{
    public const int GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU = 930010001;
    public const int GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU = 930010002;
    public const int GLOBAL_WARN_CODE_JIN_BI_BU_ZU = 930010003;
    public const int GLOBAL_WARN_CODE_QIAN_NENG_BU_ZU = 930010004;
    public const int GLOBAL_WARN_CODE_MEI_YOU_XIN_XI = 930010005;

    public const int LOGIN_WARN_PASSPORT_USERNAME_FORMAT_ERROR = 930020001;
    public const int LOGIN_WARN_PASSPORT_PASSWD_FORMAT_ERROR = 930020002;
    public const int LOGIN_WARN_PASSPORT_TOKEN_HAS_EXPIRED = 930020003;

    public const int LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU = 930030001;
    public const int LOBBY_WARN_YOU_ZHENG_ZAI_JIN_XING = 930030002;
    public const int LOBBY_WARN_JIN_RI_CI_SHU_YONG_WAN = 930030003;
    public const int LOBBY_WARN_EXPEDITION_IS_FRESH = 930030004;

    public const int HERO_WARN_MING_ZI_GUO_CHANG = 930040001;
    public const int HERO_WARN_ZHEN_RONG_REN_SHU_BU_ZU = 930040003;
    public const int HERO_WARN_HUO_QU_SHI_BAI = 930040004;
    public const int HERO_WARN_YING_XIONG_DENG_JI_SHANG_XIAN = 930040005;
    public const int HERO_WARN_XIAN_ZHUAN_ZHI = 930040006;
    public const int HERO_WARN_NO_DEVELOPED_HERO = 930040007;
    public const int HERO_WARN_YI_DAO_TUAN_DUI_DENG_JI = 930040008;
    public const int HERO_WARN_REN_SHU_BU_ZU = 930040009;
}
