// Stand-in for the game's login server: the HTTP endpoints that LoadDataFromHTTPS posts to (form
// fields in, JSON {errCode, errMsg, body} out), with the passport accounts and tokens in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class LoginServer
{
    // status ids sent as errCode; the client shows the CErrorStatus row of the same id
    public const int TOKEN_HAS_EXPIRED = 930020003;
    public const int NAME_TAKEN = 930020004;
    public const int WRONG_PASSWORD = 930020005;

    private HttpListener mListener = new HttpListener();
    private int mGamePort;
    private int mSmsSeq;
    private Dictionary<string, ServerAccount> mAccounts = new Dictionary<string, ServerAccount>();
    private Dictionary<string, ServerAccount> mTokens = new Dictionary<string, ServerAccount>();

    public LoginServer(int httpPort, int gamePort)
    {
        mListener.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        mGamePort = gamePort;
    }

    public void Start()
    {
        mListener.Start();
        Thread thread = new Thread(Loop);
        thread.IsBackground = true;
        thread.Start();
    }

    public void Stop()
    {
        mListener.Close();
    }

    public ServerAccount GetAccountByToken(string token)
    {
        lock (mAccounts)
        {
            ServerAccount account;
            mTokens.TryGetValue(token ?? string.Empty, out account);
            return account;
        }
    }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = mListener.GetContext(); }
            catch (Exception) { return; }
            try { Handle(context); }
            catch (Exception e) { Console.WriteLine("http: " + e.Message); }
            context.Response.Close();
        }
    }

    void Handle(HttpListenerContext context)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        foreach (string pair in text.Split('&'))
        {
            int eq = pair.IndexOf('=');
            if (eq > 0) form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        Func<string, string> field = key => form.ContainsKey(key) ? form[key] : string.Empty;
        string path = context.Request.Url.AbsolutePath;
        Console.WriteLine("http " + path + " " + field("userName"));

        int errCode = 0;
        string errMsg = string.Empty;
        JsonObject body = new JsonObject();
        ServerAccount account;
        lock (mAccounts)
        {
            switch (path)
            {
                case "/RegionInfo":
                    body["regionInfo"] = new JsonArray(new JsonObject { ["serverId"] = 1, ["name"] = "Local", ["status"] = 1, ["regionId"] = 1 });
                    break;
                case "/RegisterPassport":
                    if (mAccounts.ContainsKey(field("userName")))
                    {
                        errCode = NAME_TAKEN;
                        errMsg = "account name taken";
                        break;
                    }
                    account = new ServerAccount();
                    account.Name = field("userName");
                    account.Password = field("passWord");
                    account.Idx = mAccounts.Count + 1;
                    mAccounts.Add(account.Name, account);
                    break;
                case "/Login":
                    if (!mAccounts.TryGetValue(field("userName"), out account) || account.Password != field("passWord"))
                    {
                        errCode = WRONG_PASSWORD;
                        errMsg = "wrong account or password";
                        break;
                    }
                    // a new login gives a new token; the old one expires
                    if (account.Token != null) mTokens.Remove(account.Token);
                    account.Token = Guid.NewGuid().ToString("N");
                    mTokens.Add(account.Token, account);
                    body = LoginBody(account);
                    break;
                case "/VerifyToken":
                    if (!mTokens.TryGetValue(field("token"), out account))
                    {
                        errCode = TOKEN_HAS_EXPIRED;
                        errMsg = "token expired";
                        break;
                    }
                    body = LoginBody(account);
                    break;
                // No message is sent and no code is kept: sentSeq only counts the requests, and
                // neither /ResetPassword nor /BindPassport below checks a code.
                case "/SMSVerifyCode":
                    body["sentSeq"] = ++mSmsSeq;
                    break;
                case "/ResetPassword":
                    if (!mAccounts.TryGetValue(field("userName"), out account))
                    {
                        errCode = WRONG_PASSWORD;
                        errMsg = "no such account";
                        break;
                    }
                    account.Password = field("passwd");
                    break;
                case "/BindPassport":
                case "/UnBindPassport":
                    if (mAccounts.TryGetValue(field("userName"), out account)) account.Phone = path == "/BindPassport" ? field("mobile") : null;
                    break;
                case "/Identify":
                    // identification: the stand-in checks no identity, so what is sent passes
                    break;
                case "/PassportForget":
                    // the accounts bound to this phone
                    JsonArray names = new JsonArray();
                    foreach (ServerAccount a in mAccounts.Values) if (a.Phone != null && a.Phone == field("mobile")) names.Add(a.Name);
                    body["AccountList"] = names;
                    break;
                default:
                    context.Response.StatusCode = 404;
                    return;
            }
        }
        JsonObject reply = new JsonObject { ["errCode"] = errCode, ["errMsg"] = errMsg, ["body"] = body };
        byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    }

    JsonObject LoginBody(ServerAccount account)
    {
        return new JsonObject { ["host"] = "127.0.0.1", ["port"] = mGamePort, ["token"] = account.Token };
    }
}
