// Plain stand-in of the Unity engine for this .NET build: UnityWebRequest really sends HTTP (HttpClient) on a
// background task; the operation SendWebRequest returns turns done when the answer is in, and a coroutine
// that yields it resumes on the next frame after that.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbPOST = "POST";

        static readonly HttpClient sClient = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly List<KeyValuePair<string, string>> mHeaders = new List<KeyValuePair<string, string>>();
        string mUrl;
        string mMethod;

        public int timeout;   // seconds, 0 = none
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            mUrl = url;
            mMethod = method;
        }

        // The text is form-encoded as a whole, as Unity does.
        public static UnityWebRequest Post(string url, string postData)
        {
            return PostForm(url, WebUtility.UrlEncode(postData));
        }

        public static UnityWebRequest Post(string url, Dictionary<string, string> formFields)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in formFields)
            {
                if (sb.Length > 0) sb.Append('&');
                sb.Append(WebUtility.UrlEncode(kv.Key)).Append('=').Append(WebUtility.UrlEncode(kv.Value ?? ""));
            }
            return PostForm(url, sb.ToString());
        }

        static UnityWebRequest PostForm(string url, string body)
        {
            UnityWebRequest w = new UnityWebRequest(url, kHttpVerbPOST);
            w.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body));
            w.uploadHandler.contentType = "application/x-www-form-urlencoded";
            w.downloadHandler = new DownloadHandlerBuffer();
            return w;
        }

        public void SetRequestHeader(string name, string value)
        {
            // Each call appends, so repeating a name sends both values, where Unity replaces the
            // earlier one; here only content- headers are replaced, when Send moves them onto the
            // body.
            mHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            op.webRequest = this;
            Task.Run(() => Send(op));
            return op;
        }

        async Task Send(UnityWebRequestAsyncOperation op)
        {
            try
            {
                HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(mMethod), mUrl);
                if (uploadHandler != null)
                {
                    req.Content = new ByteArrayContent(uploadHandler.mData);
                    if (uploadHandler.contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (KeyValuePair<string, string> h in mHeaders)
                {
                    if (req.Content != null && h.Key.StartsWith("content-", StringComparison.OrdinalIgnoreCase))
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using (CancellationTokenSource cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
                using (HttpResponseMessage resp = await sClient.SendAsync(req, cts.Token))
                {
                    responseCode = (long)resp.StatusCode;
                    byte[] body = await resp.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null) downloadHandler.mData = body;
                    if (responseCode >= 400)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                isNetworkError = true;
                error = "Request timeout";
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            op.mDone = true;
        }

        /// <summary>
        /// Does nothing; in Unity it frees the resources the request holds.
        /// </summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UploadHandler
    {
        internal byte[] mData;
        public string contentType;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { mData = data; }
    }

    public class DownloadHandler
    {
        internal byte[] mData;

        public byte[] data { get { return mData; } }
        public string text { get { return mData == null ? null : Encoding.UTF8.GetString(mData); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
