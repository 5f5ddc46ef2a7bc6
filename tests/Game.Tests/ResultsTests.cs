/*
 * Covers what follows a finished match: season rounds played to a win and to a loss through the
 * challenge window, and the leaderboard post a result window makes for a LavaRank win.
 * ResultWithServer starts a LeaderboardServer on CommonFunction.ServerUrl and opens the result
 * window with a two-player ranking. It then runs frames until the game logs the
 * SetLeaderboard5.ashx reply, and the tests check that logged reply and the server's Rows.
 * StartSeasonRound and RunBackToMenu drive a round from the battle button to the menu, and the
 * season test calls them twice so that its second round starts at the tier the first one left.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class ResultsTests : EngineTest
    {
        static PlayerPrivateData Player(string id, int rank)
        {
            // Built from JSON shaped like the game's player data; only the id, the nickname and
            // the rank differ between calls.
            PlayerPrivateData player = new PlayerPrivateData(JsonUtilityPlus.ToObject("{\"PlayerID\":\"" + id + "\",\"NickName\":\"" + id + "\",\"IsRobot\":false,\"IsCreated\":true,\"ModelId\":1,\"TeamID\":10001,\"Level\":1,\"PlayerExp\":0,\"PlayerScore\":0,\"ScoreArray\":[2,0,1],\"SkillIDList\":[],\"RuneSkillIDList\":[]}"));
            player.Rank = rank;
            return player;
        }

        /// <summary>The result of a LavaRank win in the menu, with the leaderboard stand-in listening on the settings' address.</summary>
        static LeaderboardServer ResultWithServer(string salt, string rowsFile, List<string> log)
        {
            // Collects every log line into log; it is removed again before returning, so later
            // tests don't keep adding to this list.
            Application.LogCallback keep = (text, stack, type) => log.Add(text);
            Application.logMessageReceived += keep;
            LeaderboardServer server = new LeaderboardServer(CommonFunction.ServerUrl, salt, rowsFile);
            server.Start();
            GameDataManager.HandGuideLevel = 5;
            GameDataManager.PlayerRecordsMax = "7";
            MenuTests.StartMenu();
            WndNewResult result = BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance;
            result.OnOpen();
            // The local player at rank 1, ahead of one robot: this is the win the result window
            // posts.
            result.SetDataInit(new List<PlayerPrivateData> { Player("robot", 2), Player(GameDataManager.PlayerID, 1) });
            // the game logs the answer of its post
            for (int i = 0; i < 100 && !log.Exists(l => l.Contains("SetLeaderboard5.ashx")); i++)
            {
                // At most 100 passes of 0.1 s of frames plus 20 ms of real sleep, so the server
                // has wall-clock time to answer; the loop stops as soon as a log line names the
                // endpoint.
                Host.RunFor(0.1f);
                Thread.Sleep(20);
            }
            Application.logMessageReceived -= keep;
            return server;
        }

        /// <summary>Starts a LaveSeason round from the challenge window's battle button and runs it until every player is in and the round has begun.</summary>
        static PlayerCtrl StartSeasonRound()
        {
            HostInput.Click(WndNewChallenge.Instance.mono.btnBattle);
            // After the battle button either a start-buff or a start-upgrade window is open, and
            // closing whichever it is lets the round start.
            if (WndNewStartBuff.Instance.isOpen) HostInput.Click(WndNewStartBuff.Instance.mono.objClose);
            else HostInput.Click(WndNewStartUpgrade.Instance.mono.objClose);
            // Up to 1000 frames until players exist and the mode reports Start.
            for (int i = 0; i < 1000 && (Host.All<PlayerCtrl>().Count == 0 || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start); i++) Host.Frame();
            // the robots hold still while the round is paused, until the last of them is in
            GameModeManager.Instance.GameMode.ModeState1 = GameModeBase.ModeState.Pause;
            // Waits up to 30 × 0.5 s for ten players to report InitDown; Start is restored
            // afterwards whether or not all ten made it.
            for (int i = 0; i < 30 && Host.All<PlayerCtrl>().Count(p => p.InitDown) < 10; i++) Host.RunFor(0.5f);
            GameModeManager.Instance.GameMode.ModeState1 = GameModeBase.ModeState.Start;
            Assert.IsType<GameMode_WarlockSeason>(GameModeManager.Instance.GameMode);
            // Single throws unless exactly one non-robot player is in the round.
            return Host.All<PlayerCtrl>().Single(p => !p.isRobot);
        }

        static void RunBackToMenu()
        {
            // Up to 10 s for the menu scene to become active, then half a second more before its
            // windows are read.
            for (int i = 0; i < 20 && SceneManager.GetActiveScene().name != Play.Scenes.Menu; i++) Host.RunFor(0.5f);
            Host.RunFor(0.5f);
        }

        [Fact]
        public void SeasonWinMovesTheChallengeToTheNextTierAndALossOffersTheRetry()
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            HostInput.Click(WndNewMain.Instance.mono.btnChallenge);

            // the hero outlives the nine robots of tier 1: first place is a win
            PlayerCtrl hero = StartSeasonRound();
            // 100000 damage to each robot, credited to the hero's OwnerID, ends them all and
            // leaves the hero in first place.
            foreach (PlayerCtrl robot in Host.All<PlayerCtrl>().Where(p => p.isRobot)) robot.OnDamage(100000, hero.OwnerID, null, 0);
            RunBackToMenu();
            WndNewChallengeMono m = WndNewChallenge.Instance.mono;
            Assert.Equal(1, LaunchManager.instance.allPlayerDataList.Single(d => d.PlayerID == GameDataManager.PlayerID).Rank);
            Assert.True(WndNewChallenge.Instance.isOpen);
            // After the win the tier moves to 1 and the battle flag stays 1, so the battle button
            // stays and item_2's toggle shows the next tier.
            Assert.Equal(1, GameDataManager.PlayerSeasonAiLevel);
            Assert.Equal(1, GameDataManager.PlayerSeasonCanBattle);
            Assert.True(m.btnBattle.activeSelf);
            Assert.True(m.item_2.objItemToggle.activeSelf);

            // at tier 2 the hero falls first: tenth place ends the run and the window offers the retry
            hero = StartSeasonRound();
            // The hero dies first, credited to a robot, so it ranks 10th of 10.
            hero.OnDamage(100000, Host.All<PlayerCtrl>().First(p => p.isRobot).OwnerID, null, 0);
            RunBackToMenu();
            m = WndNewChallenge.Instance.mono;
            Assert.Equal(10, LaunchManager.instance.allPlayerDataList.Single(d => d.PlayerID == GameDataManager.PlayerID).Rank);
            Assert.True(WndNewChallenge.Instance.isOpen);
            // The tier stays at 1 and the flag falls to 0, so the ads button replaces the battle
            // button.
            Assert.Equal(1, GameDataManager.PlayerSeasonAiLevel);
            Assert.Equal(0, GameDataManager.PlayerSeasonCanBattle);
            Assert.True(m.btnAds.activeSelf);
            Assert.False(m.btnBattle.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ResultUploadsTheRankToTheServerStandInWhichKeepsTheRow()
        {
            // The rows file sits next to the test's PrefsFile and is deleted only after the server
            // is disposed.
            string rowsFile = PrefsFile + ".rows.json";
            List<string> log = new List<string>();
            // Signed with CommonFunction.md5Sign, the value the game itself uses, so the server
            // takes the post and answers code 0.
            using (LeaderboardServer server = ResultWithServer(CommonFunction.md5Sign, rowsFile, log))
            {
                Assert.Contains(log, l => l.EndsWith("SetLeaderboard5.ashx: {\"code\":0}"));
                Dictionary<string, string> row = server.Rows[GameDataManager.PlayerID];
                Assert.Equal("30", row["PlayerRank"]);
                // 7 is the PlayerRecordsMax that ResultWithServer set before the start.
                Assert.Equal("7", row["PlayerKillNum"]);
                Assert.Equal(GameDataManager.PlayerNickname, row["PlayerName"]);
                // the timestamp carries the hour once ("HH")
                Assert.True(System.DateTime.ParseExact(row["Timestamp"], "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) > System.DateTime.Now.AddMinutes(-1));
                // The row is written to the rows file as well as held in Rows.
                Assert.Contains(GameDataManager.PlayerID, File.ReadAllText(rowsFile));
            }
            File.Delete(rowsFile);
        }

        [Fact]
        public void ServerStandInRefusesAnUploadSignedWithAnotherSalt()
        {
            List<string> log = new List<string>();
            // A salt other than the game's makes the server answer 403 and keep no row.
            using (LeaderboardServer server = ResultWithServer("another salt", PrefsFile + ".rows.json", log))
            {
                Assert.Contains(log, l => l.EndsWith("SetLeaderboard5.ashx failed: HTTP/1.1 403"));
                Assert.Empty(server.Rows);
            }
        }
    }
}
