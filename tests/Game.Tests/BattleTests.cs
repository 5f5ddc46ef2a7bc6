using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : EngineTest
    {
        /// <summary>A LavaRank round started from the menu's battle button, run for 12 s.</summary>
        internal static void StartRoundFromMenu()
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            HostInput.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattleMode);
            HostInput.Click(BaseWndSingleton<WndNewBattle, WndNewBattleMono>.Instance.mono.objBtn_1);
            HostInput.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle);
            // the battle button offers the start buff or the start upgrade, at random; closing either starts the round
            if (BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.isOpen) HostInput.Click(BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.mono.objClose);
            else HostInput.Click(BaseWndSingleton<WndNewStartUpgrade, WndNewStartUpgradeMono>.Instance.mono.objClose);
            Host.RunFor(12f);
        }

        [Fact]
        public void LavaRankRoundFromTheMenuDropsTheFloorEndsAndShowsThePlayersInTheResult()
        {
            StartRoundFromMenu();

            Assert.Equal(Play.BattleScene.Map, SceneManager.GetActiveScene().name);
            Assert.IsType<GameMode_WarlockBattle>(GameModeManager.Instance.GameMode);
            List<PlayerCtrl> players = Host.All<PlayerCtrl>();
            Assert.Equal(10, players.Count);
            Assert.Equal(9, players.Count(p => p.isRobot));
            Dictionary<PlayerCtrl, Vector3> start = players.ToDictionary(p => p, p => p.transform.position);
            List<LavaGround> tiles = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList;

            bool dropped = false, moved = false;
            int battleErrors = 0;
            for (int i = 0; i < 200 && SceneManager.GetActiveScene().name != Play.Scenes.Menu; i++)
            {
                Host.RunFor(1f);
                if (SceneManager.GetActiveScene().name == Play.Scenes.Menu) break;
                battleErrors = Host.Exceptions.Count;
                dropped |= tiles.Any(t => t.State == LavaState.Down && t.transform.position.y < GameMode_WarlockBattle.NormalHeight - 1f);
                moved |= start.Keys.Any(p => p != null && p.isRobot && (p.transform.position - start[p]).magnitude > 3f);
            }
            Host.RunFor(1f);

            Assert.True(dropped);
            Assert.True(moved);
            Assert.Equal(Play.Scenes.Menu, SceneManager.GetActiveScene().name);
            PlayerPrivateData self = LaunchManager.instance.allPlayerDataList.Single(d => d.PlayerID == GameDataManager.PlayerID);
            Assert.InRange(self.Rank, 1, 10);
            WndNewResultMono result = BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.mono;
            Assert.True(BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.isOpen);
            Assert.Contains(self.Rank.ToString(), result.txtRankNum.text);
            Assert.Contains(LaunchManager.instance.allPlayerDataList, d => d.isRobot);
            // (a tile's 2 s sink timer may still fire after the round has left the map: TimerSystem keeps it)
            Assert.Equal(0, battleErrors);
        }
    }
}
