/*
 * Drives whole battle rounds on the test host through the game's own windows and managers, and
 * checks what they produce: the LavaRank, season, endless and guide rounds, the start countdown,
 * the tile drop plans, falling off an edge, leaving while tiles sink, and the final places. The
 * helpers at the top start a round in one of two ways: StartRoundFromMenu clicks through the menu
 * windows, while StartRound calls the launch button directly. Clock reaches the mode's private
 * round clock so a test can tick it by hand without running host time, and Robots lists the living
 * robots in seat order. Tests begin from MenuTests.StartMenu, and most end by asserting that the
 * host recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : EngineTest
    {
        /// <summary>A LavaRank round started from the menu's battle button, run for 12 s; with still, its robots stand away
        /// from the hero (HeroTests.StillRobots) from the start of the round on.</summary>
        internal static void StartRoundFromMenu(bool still = true)
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            HostInput.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattleMode);
            HostInput.Click(BaseWndSingleton<WndNewBattle, WndNewBattleMono>.Instance.mono.objBtn_1);
            HostInput.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle);
            CloseStartOffer();
            // With still set, the time spent waiting for the Start state comes out of the 12 s
            // lead in 0.2 s steps. The robots are stilled as soon as the round starts, and the
            // whole call still runs about 12 s; for example, 3 s of waiting leaves 9 s for the run
            // after StillRobots.
            float lead = 12f;
            for (; still && (GameModeManager.Instance == null || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start); lead -= 0.2f) Host.RunFor(0.2f);
            if (still) HeroTests.StillRobots(PlayerCtrl.LocalPlayerInstance, true);
            Host.RunFor(lead);
            // a hero the robots have killed meanwhile comes back through the revive window
            WndReborn reborn = MyGameMgr_Extensions_Normal.instance.WndReborn;
            // The hero is revived at most three times, with 6 s after each click, so a hero killed
            // again after reviving gets another try.
            for (int i = 0; i < 3 && reborn.gameObject.activeSelf; i++)
            {
                HostInput.Click(reborn.RebornBtn);
                Host.RunFor(6f);
            }
        }

        /// <summary>Closes the start buff or the start upgrade, whichever the battle button offered; closing either starts the round.</summary>
        static void CloseStartOffer()
        {
            if (BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.isOpen) HostInput.Click(BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.mono.objClose);
            else HostInput.Click(BaseWndSingleton<WndNewStartUpgrade, WndNewStartUpgradeMono>.Instance.mono.objClose);
        }

        /// <summary>Starts a round of the type as the battle buttons do and runs it until the mode is in the state (up to 20 s).</summary>
        static GameMode_WarlockBattle StartRound(RoomType type, GameModeBase.ModeState state)
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            LaunchManager.instance.GameStartButton(type);
            // This waits at most 100 steps of 0.2 s, that is 20 s. The scene name is checked
            // first, so GameModeManager.Instance is read only once the battle map is active. The
            // cast at the end throws if the mode is not a GameMode_WarlockBattle.
            for (int i = 0; i < 100 && (SceneManager.GetActiveScene().name != Play.BattleScene.Map || GameModeManager.Instance.GameMode.ModeState1 != state); i++) Host.RunFor(0.2f);
            return (GameMode_WarlockBattle)GameModeManager.Instance.GameMode;
        }

        static string Lang(int id)
        {
            return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(id);
        }

        /// <summary>The mode's one-second round clock; calling its interval callback is one tick, as the timer system makes it.</summary>
        static TimerSystem.Timer Clock(GameModeBase mode)
        {
            // _gameTime is read by reflection. If GetField finds no such field, it returns null
            // and GetValue then throws a NullReferenceException.
            return (TimerSystem.Timer)typeof(GameModeBase).GetField("_gameTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mode);
        }

        static List<PlayerCtrl> Robots()
        {
            // Sorting by the parsed OwnerID gives seat order; a non-numeric OwnerID would make
            // int.Parse throw. The endless test relies on this order and on replacement robots
            // having ids above 100009.
            return Host.All<PlayerCtrl>().Where(p => p.isRobot && !p.HasDead).OrderBy(p => int.Parse(p.OwnerID)).ToList();
        }

        [Fact]
        public void LavaRankRoundFromTheMenuDropsTheFloorEndsAndShowsThePlayersInTheResult()
        {
            // still is false here, so the robots are free to move, which the moved check below
            // needs.
            StartRoundFromMenu(false);

            Assert.Equal(Play.BattleScene.Map, SceneManager.GetActiveScene().name);
            Assert.IsType<GameMode_WarlockBattle>(GameModeManager.Instance.GameMode);
            List<PlayerCtrl> players = Host.All<PlayerCtrl>();
            Assert.Equal(10, players.Count);
            Assert.Equal(9, players.Count(p => p.isRobot));
            Dictionary<PlayerCtrl, Vector3> start = players.ToDictionary(p => p, p => p.transform.position);
            List<LavaGround> tiles = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList;
            PlayerCtrl hero = PlayerCtrl.LocalPlayerInstance;
            WndReborn reborn = MyGameMgr_Extensions_Normal.instance.WndReborn;

            bool dropped = false, moved = false;
            // Runs up to 200 one-second steps and stops early once the round has gone back to the
            // menu. dropped needs a tile that is both Down and more than 1 below NormalHeight;
            // moved needs a robot more than 3 from where it started.
            for (int i = 0; i < 200 && SceneManager.GetActiveScene().name != Play.Scenes.Menu; i++)
            {
                Host.RunFor(1f);
                if (SceneManager.GetActiveScene().name == Play.Scenes.Menu) break;
                dropped |= tiles.Any(t => t.State == LavaState.Down && t.transform.position.y < GameMode_WarlockBattle.NormalHeight - 1f);
                moved |= start.Keys.Any(p => p != null && p.isRobot && (p.transform.position - start[p]).magnitude > 3f);
                // the hero revives (the ad) until the floor has fallen, then goes into the lava too and leaves
                if (dropped && !hero.HasDead) hero.OnDamage(100000, "0", null, 0);
                if (reborn.gameObject.activeSelf) HostInput.Click(dropped ? reborn.ExitBtn : reborn.RebornBtn);
            }
            // One more second, so the result window has opened before the checks.
            Host.RunFor(1f);

            Assert.True(dropped);
            Assert.True(moved);
            Assert.Equal(Play.Scenes.Menu, SceneManager.GetActiveScene().name);
            PlayerPrivateData self = LaunchManager.instance.allPlayerDataList.Single(d => d.PlayerID == GameDataManager.PlayerID);
            Assert.InRange(self.Rank, 1, 10);
            WndNewResultMono result = BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.mono;
            Assert.True(BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.isOpen);
            // The rank shown in the result window must contain the rank stored for the local
            // player, which lies between 1 and 10.
            Assert.Contains(self.Rank.ToString(), result.txtRankNum.text);
            Assert.Contains(LaunchManager.instance.allPlayerDataList, d => d.isRobot);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void SeasonRoundFromTheChallengeWindowGivesTheRobotsTheLevelsOfTheSeasonTier()
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            // Season tier 2 is set after the menu starts and before the challenge window is
            // opened, so the round that opens reads it.
            GameDataManager.PlayerSeasonAiLevel = 2;
            HostInput.Click(WndNewMain.Instance.mono.btnChallenge);
            HostInput.Click(WndNewChallenge.Instance.mono.btnBattle);
            CloseStartOffer();
            // Waits up to 60 steps of 0.2 s, that is 12 s, for the season mode to reach Start.
            for (int i = 0; i < 60 && (GameModeManager.Instance == null || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start); i++) Host.RunFor(0.2f);
            // the robots hold still while the round is paused, until the last of them is in
            GameModeManager.Instance.GameMode.ModeState1 = GameModeBase.ModeState.Pause;
            // Waits up to 15 s until all ten players report InitDown.
            for (int i = 0; i < 30 && Host.All<PlayerCtrl>().Count(p => p.InitDown) < 10; i++) Host.RunFor(0.5f);

            Assert.IsType<GameMode_WarlockSeason>(GameModeManager.Instance.GameMode);
            // tier 2 reads its row {3,3,3,3,3,4,...} from the start
            Assert.Equal(new[] { 3, 3, 3, 3, 3, 4, 4, 4, 4 }, Host.All<PlayerCtrl>().Where(p => p.isRobot).Select(p => p.AiLevel).OrderBy(l => l));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void EndlessRoundCountsUpReplacesDeadRobotsWithStrongerOnesAndOffersARevive()
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            HostInput.Click(WndNewMain.Instance.mono.btnBattleMode);
            // objBtn_2 picks the endless mode here, as objBtn_1 picks LavaRank in
            // StartRoundFromMenu.
            HostInput.Click(WndNewBattle.Instance.mono.objBtn_2);
            HostInput.Click(WndNewMain.Instance.mono.btnBattle);
            CloseStartOffer();
            // Waits up to 15 s until five living robots are in.
            for (int i = 0; i < 30 && Robots().Count < 5; i++) Host.RunFor(0.5f);

            // no start countdown: the clock already runs
            GameMode_WarlockInfinity mode = Assert.IsType<GameMode_WarlockInfinity>(GameModeManager.Instance.GameMode);
            Assert.Equal(GameModeBase.ModeState.Start, mode.ModeState1);
            string clock = MyGameManager.Instance.timeText.text;
            Host.RunFor(2f);
            // The clock text is compared ordinally. A later reading sorts after an earlier one
            // only when both are laid out alike, so this passes when the clock counts up within 2
            // s.
            Assert.True(string.CompareOrdinal(MyGameManager.Instance.timeText.text, clock) > 0);

            PlayerCtrl hero = PlayerCtrl.LocalPlayerInstance;
            List<PlayerCtrl> dead = Robots();
            // Every living robot is killed with the hero as the attacker.
            foreach (PlayerCtrl robot in dead) robot.OnDamage(100000, hero.OwnerID, null, 0);
            Host.RunFor(1.5f);
            // the robots that come in for the dead (past the nine seats) each bring a hero two models up from the one before
            List<int> models = Robots().Where(p => !dead.Contains(p) && int.Parse(p.OwnerID) > 100009).Select(p => p.ppData.ModelId).ToList();
            Assert.NotEmpty(models);
            // The expected models form a rising series that ends at top, two apart. For example,
            // itemId 23 gives ceil(2.3) = 3; with AiAddLevel 2, top is 5, and three replacements
            // must carry models 1, 3 and 5 in seat order.
            int top = Mathf.CeilToInt(BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank).itemId / 10f) + mode.AiAddLevel;
            Assert.Equal(Enumerable.Range(0, models.Count).Select(k => top - 2 * (models.Count - 1 - k)), models);

            // The hero is killed by the first dead robot's id, so the endless mode opens its
            // revive window instead of ending at once.
            hero.OnDamage(100000, dead[0].OwnerID, null, 0);
            Host.RunFor(0.5f);
            WndReborn reborn = MyGameMgr_Extensions_Normal.instance.WndReborn;
            Assert.True(reborn.gameObject.activeSelf);
            HostInput.Click(reborn.ExitBtn);
            // Exit leaves the round; the loop waits up to 5 s for the menu, then half a second
            // more for the result window.
            for (int i = 0; i < 10 && SceneManager.GetActiveScene().name != Play.Scenes.Menu; i++) Host.RunFor(0.5f);
            Host.RunFor(0.5f);

            Assert.True(BaseWndSingleton<WndNewResult2, WndNewResultMono>.Instance.isOpen);
            PlayerPrivateData self = LaunchManager.instance.allPlayerDataList.Single(d => d.PlayerID == GameDataManager.PlayerID);
            // The round's score must be saved as the best record; the record is held as text,
            // hence ToString.
            Assert.Equal(self.PlayerScore.ToString(), GameDataManager.PlayerRecordsMax);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ARobotMadeForAModelGetsThatModelWhateverItsSeatHeld()
        {
            StartRound(RoomType.LavaRankDeadFight, GameModeBase.ModeState.Start);
            for (int i = 0; i < 30 && Robots().Count == 0; i++) Host.RunFor(0.5f);
            PlayerCtrl robot = Robots()[0];
            string id = robot.OwnerID;
            Vector3 at = robot.transform.position;
            // The new model always differs from the one the seat held: 1 becomes 2, and any other
            // model becomes 1.
            int model = robot.ppData.ModelId == 1 ? 2 : 1;
            // the seat's robot is taken away, as the endless mode takes a dead one, and a robot of another model is made for the seat
            RoomDataManager.instance.RemoveGamePlayer(robot);
            PhotonNetwork.Destroy(robot.gameObject);
            // One frame lets the destroy take effect before a robot with the same seat id is made.
            Host.Frame();
            MyGameManager.Instance.CreateRobotByModelId(model, int.Parse(id), at);
            Host.Frames(2);

            // Exactly one player holds the seat id, and its model is the one asked for, not the
            // one the seat held before.
            Assert.Equal(model, Host.All<PlayerCtrl>().Single(p => p.OwnerID == id).ppData.ModelId);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void GuideBattleShowsItsStepsEndsAfterSeventeenSecondsAndItsButtonStartsARankedRound()
        {
            MenuTests.StartMenu();
            HostInput.Click(WndNewbiePanel.Instance.mono.Step1Btn);
            Host.RunFor(2.5f);
            WndNewGuidePanelMono panel = WndNewGuidePanel.Instance.mono;
            Assert.IsType<GameMode_WarlockGuide>(GameModeManager.Instance.GameMode);
            Assert.Equal(Lang(101401), panel.TipsTxt.text);

            // the hero's AI shoots the guide's enemy into the lava: the next tile warns, sinks, and the guide is done
            PlayerCtrl enemy = Host.All<PlayerCtrl>().Single(p => p != PlayerCtrl.LocalPlayerInstance);
            // Waits up to 10 s, in 0.1 s steps, for the enemy to die.
            for (int i = 0; i < 100 && !enemy.HasDead; i++) Host.RunFor(0.1f);
            // The kill must be credited to the local hero.
            Assert.Equal(PlayerCtrl.LocalPlayerInstance.OwnerID, enemy.ppData.lastHitPlayerID);
            // The countdown is read once, right after the kill. The steps below add 0.5 + 3 + 3 +
            // 3 = 9.5 s, so after rounding it must have dropped by 8 to 10.
            int left = int.Parse(panel.TxtCountDownTime.text);
            Host.RunFor(0.5f);
            Assert.Equal(Lang(101402), panel.TipsTxt.text);
            Host.RunFor(3f);
            // Tile 8 of the drop list is the one this guide warns about and sinks.
            LavaGround tile = GameModeManager.Instance.Extension.GetComponent<WarLockScene>().DropAreaList[8];
            Assert.Equal(Lang(101403), panel.TipsTxt.text);
            Assert.True(tile.RedGround.activeSelf);
            Host.RunFor(3f);
            Assert.Equal(Lang(101404), panel.TipsTxt.text);
            Host.RunFor(3f);
            Assert.Equal(Lang(101405), panel.TipsTxt.text);
            Assert.True(tile.transform.position.y < GameMode_WarlockBattle.NormalHeight - 1f);
            Assert.InRange(int.Parse(panel.TxtCountDownTime.text), left - 10, left - 8);
            // The close button stays hidden until the guide has run its course.
            Assert.False(panel.CloseBtn.activeSelf);

            Host.RunFor(8.5f);
            Assert.Equal(Lang(200301), MyGameManager.Instance.countDownText.text);
            Assert.True(panel.CloseBtn.activeSelf);
            HostInput.Click(panel.CloseBtn);
            Host.Frame();
            // Clicking close removes the guide plane, switches the room type to LavaRank and opens
            // the wait window, all within one frame.
            Assert.True(LaunchManager.instance.GuidePlane == null);
            Assert.Equal(RoomType.LavaRank, GameDataManager.RoomType);
            Assert.True(WndNewWait.Instance.isOpen);
            Assert.Empty(Host.Exceptions);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheCountdownStartsTheRoundAtZeroOnlyFromReady(bool ready)
        {
            GameMode_WarlockBattle mode = StartRound(RoomType.LavaRank, GameModeBase.ModeState.Ready);
            Text countDown = MyGameManager.Instance.countDownText;
            // Ready shows 5 before any second has passed.
            Assert.Equal("5", countDown.text);
            // In the false case, Pause replaces Ready before the first tick, so the countdown has
            // to run without the Ready state.
            if (!ready) mode.ModeState1 = GameModeBase.ModeState.Pause;
            List<string> shown = new List<string>();
            for (int i = 0; i < 6; i++)
            {
                Host.RunFor(1f);
                shown.Add(countDown.text);
            }

            if (ready)
            {
                // From Ready, the sixth reading still says GO! while the countdown object is
                // already hidden and the mode is in Start.
                Assert.Equal(new[] { "4", "3", "2", "1", "GO!", "GO!" }, shown);
                Assert.Equal(GameModeBase.ModeState.Start, mode.ModeState1);
                Assert.False(countDown.gameObject.activeSelf);
            }
            else
            {
                // Without Ready the text keeps counting down into negative numbers, and the mode
                // never leaves Pause.
                Assert.Equal(new[] { "4", "3", "2", "1", "0", "-1" }, shown);
                Assert.Equal(GameModeBase.ModeState.Pause, mode.ModeState1);
            }
        }

        [Theory]
        [InlineData(RoomType.LavaRank, "0,1,2,3,4,5,5")]
        [InlineData(RoomType.LavaRankDeadFight, "0,1,2,3,4,5,0")]
        public void EveryFourteenSecondsTheNextPlansTilesFallStayingOnTheLastInRankedAndStartingOverInEndless(RoomType type, string plans)
        {
            GameMode_WarlockBattle mode = StartRound(type, GameModeBase.ModeState.Start);
            List<LavaGround> tiles = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList;
            TimerSystem.Timer clock = Clock(mode);
            List<int> applied = new List<int>();
            for (int cycle = 0; cycle < 7; cycle++)
            {
                for (int tick = 1; tick <= 14; tick++)
                {
                    // Each call is one 1000 ms tick of the round clock, made without running host
                    // time, so only these ticks move the drop plans.
                    clock.intervalCallback(1000);
                    // After 13 ticks of the first cycle no tile is down yet, so the first fall
                    // comes on the 14th tick.
                    if (cycle == 0 && tick == 13) Assert.DoesNotContain(tiles, t => t.State == LavaState.Down);
                }
                int plan = PhotonNetwork.CurrentRoom.GetCurAreaIndex();
                applied.Add(plan);
                // In the plan string, '0' marks a tile that is down and any other character one
                // that stands. Every tile is checked after each 14-tick cycle.
                for (int i = 0; i < tiles.Count; i++) Assert.Equal(GameMode_WarlockBattle.planList[plan][i] == '0' ? LavaState.Down : LavaState.Normal, tiles[i].State);
            }

            // The ranked round stays on plan 5 once it gets there, while LavaRankDeadFight wraps
            // back to plan 0 after plan 5.
            Assert.Equal(plans, string.Join(",", applied));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void AHeroWalkingSouthOffTheTilesFallsAsOffAnyOtherEdge()
        {
            // StartRoundFromMenu is called with still left true, so no robot pushes the hero while
            // it walks.
            StartRoundFromMenu();
            PlayerCtrl hero = PlayerCtrl.LocalPlayerInstance;
            // on the south row between the first two scene items, walking south
            hero.photonView.RPC("RPC_ChangePos", RpcTarget.All, new Vector3(-4.5f, 1.1f, -9.5f), false);
            HostInput.PointerDown(PlayerButtonEventReg.instance.joyStick.gameObject, new Vector2(500, 300));
            // Dragging the joystick down on screen from y 300 to 200 is the south walk; the 2 s
            // hold carries the hero past the south row at z -9.5.
            HostInput.DragTo(new Vector2(500, 200));
            Host.RunFor(2f);
            HostInput.PointerUp();

            Assert.True(hero.HasDead);
            // Below -2 in y and beyond -11.5 in z means the hero fell south past the tiles rather
            // than dying where it stood.
            Assert.True(hero.transform.position.y < -2f && hero.transform.position.z < -11.5f, "at " + hero.transform.position);
        }

        [Fact]
        public void TilesStillSinkingWhenTheRoundIsLeftGoWithTheMap()
        {
            GameMode_WarlockBattle mode = StartRound(RoomType.LavaRank, GameModeBase.ModeState.Start);
            // the floor falls, and the hero with it: the round is left while the tiles are still warning
            for (int tick = 1; tick <= 14; tick++) Clock(mode).intervalCallback(1000);
            PlayerCtrl.LocalPlayerInstance.OnDamage(100000, "0", null, 0);
            Host.RunFor(0.2f);
            if (MyGameMgr_Extensions_Normal.instance.WndReborn.gameObject.activeSelf) HostInput.Click(MyGameMgr_Extensions_Normal.instance.WndReborn.ExitBtn);
            Host.RunFor(3f);

            // Reaching the menu with no exceptions means the tiles still sinking did not fail once
            // the map unloaded.
            Assert.Equal(Play.Scenes.Menu, SceneManager.GetActiveScene().name);
            Assert.Empty(Host.Exceptions);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PlacesCountUpFromTheFirstDeathAndThePlayersLeftTakeThePlacesAbove(bool heroOutlivesAll)
        {
            GameMode_WarlockBattle mode = StartRound(RoomType.LavaRank, GameModeBase.ModeState.Start);
            // the robots hold still while the round is paused; the last death counts from Start
            mode.ModeState1 = GameModeBase.ModeState.Pause;
            // Waits up to 15 s for all ten players to report InitDown.
            for (int i = 0; i < 30 && Host.All<PlayerCtrl>().Count(p => p.InitDown) < 10; i++) Host.RunFor(0.5f);
            PlayerCtrl hero = PlayerCtrl.LocalPlayerInstance;
            List<PlayerCtrl> robots = Robots();
            // If the hero is to outlive all, every living robot is killed; otherwise three are.
            int kills = heroOutlivesAll ? robots.Count : 3;
            for (int i = 0; i < kills; i++)
            {
                int dead = mode.allDeathDataList.Count;
                // Start is restored only before the last kill, so that death is counted from Start
                // while the earlier ones happen during Pause.
                if (i == kills - 1 && heroOutlivesAll) mode.ModeState1 = GameModeBase.ModeState.Start;
                robots[i].OnDamage(100000, hero.OwnerID, null, 0);
                Host.RunFor(0.2f);
                // A death takes the place equal to ten minus the deaths counted before it: the
                // first death is 10th, the second 9th, the third 8th.
                Assert.Equal(10 - dead, robots[i].ppData.Rank);
            }
            // After three kills the hero, still alive, shows 10 - 3 = 7; if it outlives all, it is
            // 1.
            int heroRank = heroOutlivesAll ? 1 : 10 - mode.allDeathDataList.Count;
            Assert.Equal(heroRank.ToString(), MyGameManager.Instance.GetAliveCountText().text);
            if (!heroOutlivesAll)
            {
                // In the three-kill case the hero dies next and takes place 7, the place just
                // above the robots killed before it.
                hero.OnDamage(100000, robots[0].OwnerID, null, 0);
                Host.RunFor(0.2f);
                if (MyGameMgr_Extensions_Normal.instance.WndReborn.gameObject.activeSelf) HostInput.Click(MyGameMgr_Extensions_Normal.instance.WndReborn.ExitBtn);
            }
            Host.RunFor(0.3f);

            Assert.Equal(heroRank, hero.ppData.Rank);
            // The finish text is the language entry numbered 1097 plus the place, so place 7 reads
            // entry 1104.
            Assert.Equal(Lang(1097 + hero.ppData.Rank), MyGameManager.Instance.FinishTxt.text);
            List<PlayerPrivateData> result = LaunchManager.instance.allPlayerDataList;
            // Places 1 to 10 must each be given out exactly once.
            Assert.Equal(Enumerable.Range(1, 10), result.Select(d => d.Rank).OrderBy(r => r));
            // Every robot left alive must hold a smaller place number than the hero.
            Assert.All(robots.Skip(kills), r => Assert.True(r.ppData.Rank < hero.ppData.Rank));
            Assert.Empty(Host.Exceptions);
        }
    }
}
