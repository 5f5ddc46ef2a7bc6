// Stand-in for UnityEngine.Networking.UnityWebRequest, written for this project: the request is sent
// over a real HTTP client; the operation that SendWebRequest returns is done when the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] _data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { _data = data; }
    }

    public class DownloadHandler
    {
        internal byte[] _data = new byte[0];
        public byte[] data { get { return _data; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(_data); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        /// <summary>
        /// Every request here times out after 10 seconds and is reported as ConnectionError; in
        /// Unity, a timeout of 0 is the default and means no limit.
        /// </summary>
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone { get; private set; }

        public void SetRequestHeader(string name, string value) { _headers[name] = value; }

        /// <summary>
        /// A second call sends the request again here, while Unity throws
        /// InvalidOperationException.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
                    if (uploadHandler != null)
                    {
                        request.Content = new ByteArrayContent(uploadHandler._data);
                        string type;
                        if (_headers.TryGetValue("Content-Type", out type)) request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
                    }
                    foreach (KeyValuePair<string, string> h in _headers)
                        if (h.Key != "Content-Type") request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    HttpResponseMessage response = await _client.SendAsync(request);
                    responseCode = (long)response.StatusCode;
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (downloadHandler != null) downloadHandler._data = body;
                    result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode;
                }
                catch (Exception ex)
                {
                    result = Result.ConnectionError;
                    error = ex.Message;
                }
                isDone = true;
                op.isDone = true;
            });
            return op;
        }

        /// <summary>
        /// Empty here; Unity's Dispose frees the request and, by default, its upload and download
        /// handlers.
        /// </summary>
        public void Dispose() { }
    }
}
