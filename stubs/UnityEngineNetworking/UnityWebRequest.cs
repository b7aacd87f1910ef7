// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient, sent at once and done,
// as in Unity, on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        const string GameServerPrefix = "https://gameserver.example";
        /// <summary>
        /// The 10 second limit applies to every request; Unity's timeout defaults to none.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url) : this(url, "GET")
        {
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string url)
        {
            return new UnityWebRequest(url, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }

        public void SetRequestHeader(string name, string value)
        {
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public AsyncOperation SendWebRequest()
        {
            // The request completes on the calling thread before this returns, blocking for up to
            // the timeout; Unity sends in the background, and only the done flag waits for the end
            // of the frame.
            Send();
            var operation = new UnityWebRequestAsyncOperation();
            Engine.EndOfFrame(() =>
            {
                isDone = true;
                operation.done = true;
            });
            return operation;
        }

        void Send()
        {
            string target = url;
            // Requests under the prefix go instead to the host in GAME_SERVER_URL, with its
            // trailing slashes trimmed and the rest of the URL kept; if the variable is unset or
            // empty, the request fails as a network error without being sent.
            if (target.StartsWith(GameServerPrefix))
            {
                string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                if (string.IsNullOrEmpty(server))
                {
                    FailNetwork("Cannot resolve destination host");
                    return;
                }
                target = server.TrimEnd('/') + target.Substring(GameServerPrefix.Length);
            }

            var request = new HttpRequestMessage(new HttpMethod(method), target);
            if (uploadHandler != null) request.Content = new ByteArrayContent(uploadHandler.data);
            foreach (var header in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            try
            {
                using HttpResponseMessage response = client.Send(request);
                var body = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(body);
                responseCode = (long)response.StatusCode;
                if (downloadHandler != null) downloadHandler.data = body.ToArray();
                if (responseCode >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (TaskCanceledException)
            {
                FailNetwork("Request timeout");
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException)
            {
                FailNetwork("Cannot connect to destination host");
            }
        }

        void FailNetwork(string message)
        {
            isNetworkError = true;
            error = message;
            responseCode = 0;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UploadHandler
    {
        public byte[] data { get; protected set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
