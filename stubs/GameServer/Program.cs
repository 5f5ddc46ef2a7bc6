// Stand-in for the game's leaderboard server (not rebuilt): starts LeaderboardServer on the address and
// salt of the game's Settings.json ("serverUrl", "md5Sign"). Usage: dotnet run --project stubs/GameServer [-- ROWSFILE]
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            JsonElement settings = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Settings.json"))).RootElement;
            string url = settings.GetProperty("serverUrl").GetString();
            string rows = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "leaderboard.json");
            using (LeaderboardServer server = new LeaderboardServer(url, settings.GetProperty("md5Sign").GetString(), rows))
            {
                server.Start();
                Console.WriteLine("Leaderboard stand-in on " + url + ", rows in " + rows);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
