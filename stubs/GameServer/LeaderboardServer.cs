// Stand-in for the game's leaderboard server (not rebuilt). It answers the leaderboard paths that
// MgrNewMain posts to, checks each request's signature with the salt of Settings.json ("md5Sign"),
// refuses a bad one (403) and keeps one row per device, in memory and in a JSON file.
// GET (any path) lists the rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    public class LeaderboardServer : IDisposable
    {
        // the fields each path signs after DeviceUniqueId, before Timestamp + salt (as MgrNewMain computes them)
        static readonly Dictionary<string, string[]> SignedFields = new Dictionary<string, string[]>
        {
            { "/Offine/SetLeaderboard5.ashx", new[] { "PlayerRank", "PlayerKillNum" } },
            { "/Offine/SetLeaderboard3.ashx", new[] { "PlayerKillNum" } },
        };

        readonly HttpListener _listener = new HttpListener();
        readonly string _salt;
        readonly string _rowsFile;
        readonly Dictionary<string, Dictionary<string, string>> _rows = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>Listens on serverUrl (e.g. "http://127.0.0.1:9966"); rows are kept in rowsFile.</summary>
        public LeaderboardServer(string serverUrl, string salt, string rowsFile)
        {
            _salt = salt;
            _rowsFile = rowsFile;
            if (File.Exists(rowsFile))
                _rows = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(rowsFile));
            _listener.Prefixes.Add(serverUrl.TrimEnd('/') + "/");
        }

        /// <summary>The rows kept, by DeviceUniqueId.</summary>
        public Dictionary<string, Dictionary<string, string>> Rows
        {
            get { lock (_rows) return new Dictionary<string, Dictionary<string, string>>(_rows); }
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(Loop);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                int status;
                string answer;
                lock (_rows) status = Handle(ctx.Request, out answer);
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        int Handle(HttpListenerRequest request, out string answer)
        {
            if (request.HttpMethod == "GET")
            {
                answer = JsonSerializer.Serialize(_rows.Values);
                return 200;
            }
            string[] signed;
            if (!SignedFields.TryGetValue(request.Url.AbsolutePath, out signed))
            {
                answer = "{\"code\":404}";
                return 404;
            }
            Dictionary<string, string> row = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            using (JsonDocument doc = JsonDocument.Parse(reader.ReadToEnd()))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    row[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
            string time = Get(row, "Timestamp");
            StringBuilder body = new StringBuilder(Get(row, "DeviceUniqueId"));
            foreach (string field in signed) body.Append(Get(row, field));
            body.Append(time).Append(_salt);
            if (request.Headers["SignatureVerify"] != Md5(time + _salt) || Get(row, "SignatureVerify") != Md5(body.ToString()))
            {
                answer = "{\"code\":403,\"msg\":\"bad signature\"}";
                return 403;
            }
            row.Remove("SignatureVerify");
            Dictionary<string, string> kept;
            if (!_rows.TryGetValue(row["DeviceUniqueId"], out kept)) _rows[row["DeviceUniqueId"]] = kept = row;
            foreach (KeyValuePair<string, string> field in row) kept[field.Key] = field.Value;
            File.WriteAllText(_rowsFile, JsonSerializer.Serialize(_rows));
            answer = "{\"code\":0}";
            return 200;
        }

        static string Get(Dictionary<string, string> row, string key)
        {
            string value;
            return row.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>Lower-case hex MD5 of the text's UTF-8 bytes (as CommonFunction.UserMd5).</summary>
        public static string Md5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
