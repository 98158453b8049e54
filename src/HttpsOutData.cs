using LitJson;

/// <summary>
/// 登录服(HTTP)的回复 {errCode, errMsg, body};wwwErr 为传输错误,由客户端填写
/// </summary>
public class HttpsOutData
{
    public string wwwErr;
    public int errCode;
    public string errMsg;
    public JsonData body;
}
