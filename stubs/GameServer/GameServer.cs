// Stand-in for the game's ranked-play server (not rebuilt): keeps real accounts in a JSON file and answers UserCom's calls on loopback.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public class GameServer
    {
        static readonly Dictionary<string, string> Methods = new Dictionary<string, string>
        {
            ["createUser"] = "POST", ["login"] = "POST", ["sync"] = "POST", ["resetPasswordStart"] = "POST",
            ["resetPasswordDone"] = "POST", ["rankedResult"] = "POST", ["findOpponents"] = "GET", ["getTopTen"] = "GET",
        };

        readonly HttpListener listener;
        readonly AccountStore store;

        public string Url { get; }
        public string DataFolder { get; }

        GameServer(HttpListener listener, AccountStore store, string url, string dataFolder)
        {
            this.listener = listener;
            this.store = store;
            Url = url;
            DataFolder = dataFolder;
        }

        // A null dataFolder falls back to GAME_SERVER_DATA, then ~/.lanebattle-server; port 0 picks a free loopback port.
        public static GameServer Start(string dataFolder = null, int port = 0)
        {
            if (string.IsNullOrEmpty(dataFolder))
                dataFolder = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
            if (string.IsNullOrEmpty(dataFolder))
                dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lanebattle-server");
            var store = new AccountStore(dataFolder);
            for (int attempt = 1; ; attempt++)
            {
                string url = "http://127.0.0.1:" + (port != 0 ? port : FreeLoopbackPort());
                var listener = new HttpListener();
                listener.Prefixes.Add(url + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException) when (port == 0 && attempt < 5)
                {
                    listener.Close();
                    continue;
                }
                var server = new GameServer(listener, store, url, dataFolder);
                _ = Task.Run(server.Serve);
                return server;
            }
        }

        static int FreeLoopbackPort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
                _ = Task.Run(() => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            (int status, object body) answer;
            try { answer = Route(context.Request); }
            catch (JsonException) { answer = Fail(400, "the body is not the expected JSON"); }
            catch (Exception e) { answer = Fail(500, e.Message); }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer.body, answer.body.GetType(), Json.Options));
                context.Response.StatusCode = answer.status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException) { }
        }

        (int, object) Route(HttpListenerRequest request)
        {
            string call = request.Url.AbsolutePath.Trim('/');
            if (!Methods.TryGetValue(call, out string method))
                return Fail(404, "no such call: " + call);
            if (request.HttpMethod != method)
                return Fail(405, call + " takes " + method);
            switch (call)
            {
                case "createUser":
                    UserData posted = Read<UserData>(request);
                    if (string.IsNullOrWhiteSpace(posted.email) || posted.apsskwdigest9572 == null || posted.apsskwdigest9572.Length == 0)
                        return Fail(400, "email and password digest are required");
                    return Reply(store.Create(posted), 422, "email already taken");
                case "login":
                    ResetPassData login = Read<ResetPassData>(request);
                    return Reply(store.Login(login.email, login.apsskwdigest9572), 411, "email or password wrong");
                case "sync":
                    return Reply(store.Sync(Read<UserData>(request)), 500, "no account with that email and password");
                case "resetPasswordStart":
                    return store.StartReset(Read<ResetPassData>(request).email) ? (200, new object()) : Fail(404, "no account with that email");
                case "resetPasswordDone":
                    ResetPassData reset = Read<ResetPassData>(request);
                    return Reply(store.FinishReset(reset.email, reset.code, reset.apsskwdigest9572), 422, "wrong reset code");
                case "rankedResult":
                    return Reply(store.RecordRanked(Read<RankedGameData>(request)), 411, "email or password wrong");
                case "findOpponents":
                    return Reply(store.FindOpponents(request.QueryString["email"]), 404, "unknown player or fewer than three others");
                default:
                    return (200, store.TopTen());
            }
        }

        static T Read<T>(HttpListenerRequest request) where T : class
        {
            using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
            return JsonSerializer.Deserialize<T>(reader.ReadToEnd(), Json.Options) ?? throw new JsonException("empty body");
        }

        static (int, object) Reply(object answer, int failStatus, string failMessage) =>
            answer != null ? (200, answer) : Fail(failStatus, failMessage);

        static (int, object) Fail(int status, string message) => (status, new ErrorData { error = message });
    }
}
