/*
 * Posts a session check to a remote account service from a MonoBehaviour coroutine and logs the
 * reply. LoginFromUC builds a UcLoginData object holding a seconds timestamp, session id, game id
 * and signature, serialises it with LitJson and sends it as a raw JSON POST body. IHttpsWebRequest
 * waits for the response, parses a status-200 body into HttpsOutData and disposes the request. The
 * stored coroutine lets a new login cancel the previous one, and the two CreatRequest helpers
 * build form-style POST requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;


public class SdkServerUtils : MonoBehaviour
{
    public enum SmsType
    {
        None = 0,
        BindPhone = 1,
        ResetPassword = 2,
        ForgetAccount = 3,
        ForgetPassport = 4,
        UnBindPhone = 5,
    }

    //超时时间
    public static int mTimeOutSecond = 20;       //此时间太小会引起上层误认为请求结果可能没发出

    public class UcData
    {
        public string sid = string.Empty;
        public UcData(string id)
        {
            sid = id;
        }
    }

    public class UcGame
    {
        public int gameId;
        public UcGame(int id)
        {
            gameId = id;
        }
    }

    public class UcLoginData
    {
        public int id;                 //时间戳
        public UcData data;
        public UcGame game;
        public string sign;
    }



    /// <summary>
    /// Holds the running request coroutine so that a new LoginFromUC can stop the previous one
    /// before starting.
    /// </summary>
    private IEnumerator mHttpsRequestEnumerator;        //发送请求协同程序响应

    public SdkServerUtils() { }

    public void LoginFromUC()
    {
        string url = "https://sdk.9game.cn/cp/account.verifySession";
        string cookie = string.Empty;

        int gameID = 0;   //游戏ID
        string token = "YOUR_SESSION_TOKEN";
        string apiKey = "YOUR_API_KEY";   //游戏签名密钥

        // The id is the current millisecond timestamp cut to whole seconds, and sign is
        // TUtils.MDEncode of "sid=" followed by the token and then the key, with no separator
        // between them.
        UcLoginData postData = new UcLoginData
        {
            id = (int)(AppTimer.CurTimeStampMsSecond / 1000),
            data = new UcData(token),
            game = new UcGame(gameID),
            sign = TUtils.MDEncode(string.Format("sid={0}{1}", token, apiKey))
        };
        string json = JsonMapper.ToJson(postData);

        // Stops any earlier request coroutine so that at most one runs.
        if (mHttpsRequestEnumerator != null)
        {
            StopCoroutine(mHttpsRequestEnumerator);
            mHttpsRequestEnumerator = null;
        }

        Debug.LogFormat("{0}=====", url);
        UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        request.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes(json));
        request.timeout = mTimeOutSecond;
        // This header declares the raw body as JSON.
        request.SetRequestHeader("content-type", "application/json");
        var data = new WWWForm();
        request.downloadHandler = new DownloadHandlerBuffer();
        mHttpsRequestEnumerator = IHttpsWebRequest(url, cookie, request);
        StartCoroutine(mHttpsRequestEnumerator);

    }

    /// <summary>
    /// OnGUI runs on every GUI event, so each click of this button starts a new login request and
    /// cancels the previous one.
    /// </summary>
    private void OnGUI()
    {
        if (GUILayout.Button("aaaaaaa"))
        {
            LoginFromUC();
        }
    }


    //获取一个new UnityWebRequest request，并进行相应设置
    //url：接口
    //timeOut：设置超时时间，秒
    //postData：提交的数据
    private UnityWebRequest CreatRequest(string url, int timeOut, string cookie, string postData)
    {
        // Builds a form-encoded POST with the raw string as its body and the cookie passed as a
        // header.
        UnityWebRequest www = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST);
        www.timeout = timeOut;
        www.SetRequestHeader("content-type", "application/x-www-form-urlencoded");
        www.SetRequestHeader("cookie", cookie);
        byte[] postBytes = System.Text.Encoding.UTF8.GetBytes(postData);
        www.uploadHandler = new UploadHandlerRaw(postBytes);
        www.downloadHandler = new DownloadHandlerBuffer();
        return www;
    }

    private UnityWebRequest CreatRequest(string url, int timeOut, string cookie, Dictionary<string, string> fromFields)
    {
        // UnityWebRequest.Post encodes the fields as the body, after which the timeout and a
        // buffering download handler are set.
        UnityWebRequest www = UnityWebRequest.Post(url, fromFields);
        www.timeout = timeOut;
        www.SetRequestHeader("content-type", "application/json");
        var data = new WWWForm();
        www.downloadHandler = new DownloadHandlerBuffer();
        return www;
    }

    //请求https api接口的协同程序
    //把返回信息输出在Console的log上
    //可以对返回的数据Json化处理，处理方法参照代码
    private IEnumerator IHttpsWebRequest(string url, string cookie, UnityWebRequest www)
    {
        // Resumes once the request has finished, whether it succeeded or not.
        yield return www.SendWebRequest();
        HttpsOutData data = new HttpsOutData();
        // A network error keeps the error text, a 200 reply is replaced by its parsed body with
        // any parse failure stored as the message, and any other status leaves data at its
        // defaults.
        if (www.isNetworkError)
        {
            data.wwwErr = www.error;
            Debug.Log(www.error);
        }
        else if (www.responseCode == 200)
        {
            try
            {
                Debug.Log(www.downloadHandler.text);
                data = JsonMapper.ToObject<HttpsOutData>(www.downloadHandler.text);
            }
            catch (System.Exception ex)
            {
                data.wwwErr = ex.Message;
            }
        }

        // Disposed on every path, releasing the request's native resources.
        www.Dispose();
    }
}
