/*
 * Sends account-related POST requests for login, region info, token checks, registration, password
 * reset, SMS codes, phone binding and identity checks to paths under ServerInfo.HttpsHost. Each
 * public method builds a dictionary of form fields and passes it to StartHttpsCoroutine, which
 * runs IHttpsWebRequest as a coroutine on this component. Only one request runs at a time, because
 * starting another stops the one in flight. Replies are mapped from JSON into HttpsOutData with
 * LitJson, and failures are reported through its wwwErr field.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

public class LoadDataFromHTTPS : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so Instance stays null until a component of this type has awoken. A later
    /// instance replaces an earlier one.
    /// </summary>
    private static LoadDataFromHTTPS mInstance = null;
    public static LoadDataFromHTTPS Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake() { mInstance = this; }

    /// <summary>
    /// This timeout in seconds is applied to every request in IHttpsWebRequest. Because it is
    /// static, a change affects all later requests.
    /// </summary>
    public static int mTimeOutSecond = 20;

    /// <summary>
    /// Holds the coroutine of the current request so that StartHttpsCoroutine can stop it when a
    /// new one begins.
    /// </summary>
    private IEnumerator mHttpsRequestEnumerator;

    public void HttpsLogin(string appName, string account, string password, int regionId, int serverId, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/Login";
        string cookie = string.Empty;
        // The appName argument is discarded and replaced by the converted Application.productName,
        // so callers cannot choose the value sent.
        appName = TUtility.StringToUnicode(Application.productName);
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"userName", account},
            {"passWord", password},
            {"appName", appName},
            {"regionId", regionId.ToString()},
            {"serverId", serverId.ToString()}
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    public void HttpsRegionInfo(string appName, Action<object> callBack)
    {
        // As in HttpsLogin, the passed appName is overwritten by the converted product name.
        appName = TUtility.StringToUnicode(Application.productName);
        string url = $"{ServerInfo.HttpsHost}/RegionInfo";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"appName",appName }
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    public void HttpsVerifyToken(int regionId, string token, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/VerifyToken";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"regionId", regionId.ToString()},
            {"token", token},
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    public void HttpsRegister(string account, string password, PlatformType platformType, string channel, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/RegisterPassport";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"userName",account },
            {"passWord",password },
            {"ordinal",((int)platformType).ToString() },
            {"channel",channel }
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    /// <summary>
    /// 重置密码
    /// </summary>
    public void HttpsResetPassword(string account, string password, string phoneCode, int smsOrder, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/ResetPassword";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"userName",account },
            {"passwd",password },
            {"verifyCode",phoneCode },
            {"sentSeq",smsOrder.ToString()}
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    /// <summary>
    /// 向短信平台请求短信验证码(修改手机号,申请短信验证码)
    /// </summary>
    public void HttpsSMSVerifyCode(string phoneNum, string passport, SmsType type, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/SMSVerifyCode";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"mobilePhone",phoneNum},
            {"smsType",((int)type).ToString()},
            {"passport",passport},
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    /// <summary>
    /// 忘记账号(快速注册，验证码登陆时)
    /// </summary>
    public void HttpsPassportForget(string phoneNum, string phoneCode, int smsOrder, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/PassportForget";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"mobile",phoneNum},
            {"verifyCode",phoneCode},
            {"sentSeq",smsOrder.ToString() }
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    /// <summary>
    ///  绑定手机号
    /// </summary>
    public void HttpsBindPassport(string account, string phoneNum, string phoneCode, int smsOrder, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/BindPassport";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"userName",account},
            {"mobile",phoneNum},
            {"verifyCode",phoneCode },
            {"sentSeq",smsOrder.ToString() }
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    /// <summary>
    /// 解绑手机号
    /// </summary>
    public void HttpsUnBindPassport(string account, string phoneNum, string phoneCode, int smsOrder, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/UnBindPassport";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"userName",account},
            {"mobile",phoneNum},
            {"verifyCode",phoneCode },
            {"sentSeq",smsOrder.ToString()}
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    /// <summary>
    /// 实名认证
    /// </summary>
    public void Identify(string appId, string appKey, string openId, string name, string id, Action<object> callBack)
    {
        string url = $"{ServerInfo.HttpsHost}/Identify";
        string cookie = string.Empty;
        Dictionary<string, string> fromFields = new Dictionary<string, string>()
        {
            {"appId",appId},
            {"appKey",appKey},
            {"openId",openId},
            {"name",name},
            {"id",id}
        };
        StartHttpsCoroutine(url, cookie, fromFields, callBack);
    }

    #region 基本https方法
    /// <summary>
    /// Builds a POST whose body is postData encoded as UTF-8. The caller must already have
    /// form-encoded the text to match the content-type header.
    /// </summary>
    UnityWebRequest CreatRequest(string url, int timeOut, string cookie, string postData)
    {
        UnityWebRequest w = new UnityWebRequest(url, "POST");
        // The timeout is in seconds, and 0 means the request never times out.
        w.timeout = timeOut;
        w.SetRequestHeader("content-type", "application/x-www-form-urlencoded");
        w.SetRequestHeader("cookie", cookie);
        byte[] data = System.Text.Encoding.UTF8.GetBytes(postData);
        w.uploadHandler = new UploadHandlerRaw(data);
        w.downloadHandler = new DownloadHandlerBuffer();
        return w;
    }
    UnityWebRequest CreatRequest(string url, int timeOut, string cookie, Dictionary<string, string> fromFields)
    {
        // UnityWebRequest.Post form-encodes fromFields into the body. The headers below then set
        // the content type and a cookie, which every caller here passes as an empty string.
        UnityWebRequest w = UnityWebRequest.Post(url, fromFields);
        w.timeout = timeOut;
        w.SetRequestHeader("content-type", "application/x-www-form-urlencoded");
        w.SetRequestHeader("cookie", cookie);
        w.downloadHandler = new DownloadHandlerBuffer();
        return w;
    }

    void StartHttpsCoroutine(string url, string cookie, Dictionary<string, string> formFields, Action<object> callBack)
    {
        // The stopped coroutine never calls its callback. A caller waiting for an earlier reply
        // therefore gets nothing if a second request starts first.
        if(mHttpsRequestEnumerator != null)
        {
            StopCoroutine(mHttpsRequestEnumerator);
            mHttpsRequestEnumerator = null;
        }
        mHttpsRequestEnumerator = IHttpsWebRequest(url, cookie, formFields, callBack);
        StartCoroutine(mHttpsRequestEnumerator);
    }

    /// <summary>
    /// Waits for the request to finish, then builds one HttpsOutData and passes it to callBack
    /// exactly once before disposing the request.
    /// </summary>
    IEnumerator IHttpsWebRequest(string url, string cookie, Dictionary<string, string> formFields, Action<object> callBack)
    {
        UnityWebRequest www = CreatRequest(url, mTimeOutSecond, cookie, formFields);
        yield return www.SendWebRequest();
        HttpsOutData data = new HttpsOutData();
        // Only transport failures take this branch. An HTTP error status such as 404 or 500 skips
        // both branches, so the callback gets a new HttpsOutData on which wwwErr is not set here.
        if (www.isNetworkError)
        {
            data.wwwErr = www.error;
        }
        else if (www.responseCode == 200)
        {
            try
            {
                // On success the parsed object replaces the fresh instance created above.
                data = JsonMapper.ToObject<HttpsOutData>(www.downloadHandler.text);
            }
            catch (Exception ex)
            {
                // A JSON failure keeps the fresh instance and records only the exception message.
                data.wwwErr = ex.Message;
            }
        }
        // callBack is invoked without a null check, so every caller must supply one.
        callBack(data);
        www.Dispose();
    }
    #endregion

    /// <summary>
    /// HttpsSMSVerifyCode sends this integer as smsType, with None as 0 up to UnBindPhone as 5. The
    /// aliases Bind and Unbind reuse 1 and 5, so they send the same codes.
    /// </summary>
    public enum SmsType
    {
        None,
        BindPhone,              //绑定手机号
        ResetPassword,          //忘记密码
        ForgetAccount,          //忘记账号
        ForgetPassport,         //验证码登陆没有注册过
        UnBindPhone,            //解绑手机号
        Bind = BindPhone,
        Unbind = UnBindPhone
    }
}
