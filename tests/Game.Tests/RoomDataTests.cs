/*
 * Checks room-level data through Photon: values set through the Room extension calls are read back
 * and raise OnRoomPropertiesUpdate on a MonoBehaviourPunCallbacks listener. It also checks that
 * the round's RoomDataManager tells teammates apart and counts the one human player.
 */
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RoomDataTests : EngineTest
    {
        class Listener : MonoBehaviourPunCallbacks
        {
            /// <summary>
            /// The last table of changed properties; null until the callback first runs.
            /// </summary>
            public Hashtable Changed;
            public override void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) { Changed = propertiesThatChanged; }
        }

        [Fact]
        public void RoomValuesWrittenThroughTheRoomAreReadBackAndAnnounced()
        {
            Listener listener = new GameObject("listener").AddComponent<Listener>();
            PhotonNetwork.ConnectUsingSettings();
            PhotonNetwork.CreateRoom("arena", new RoomOptions { MaxPlayers = 6 }, null);
            // One frame lets the room creation finish before CurrentRoom is read.
            Host.Frame();
            Room room = PhotonNetwork.CurrentRoom;

            room.SetRoomRobotNum(5);
            room.SetRoomMapName("Lava");
            // A frame after the writes, so the property update is delivered to the listener.
            Host.Frame();

            Assert.Equal(5, room.GetRoomRobotNum());
            Assert.Equal("Lava", room.GetRoomMapName());
            Assert.NotNull(listener.Changed);
        }

        [Fact]
        public void TheRoundsPlayersAreLookedUpByTheirPlainIds()
        {
            BattleTests.StartRoundFromMenu();
            RoomDataManager data = RoomDataManager.instance;
            string hero = PlayerCtrl.LocalPlayerInstance.OwnerID;
            PlayerCtrl robot = Host.All<PlayerCtrl>().First(p => p.isRobot);

            Assert.True(data.IsTeamMate(hero, hero));
            Assert.False(data.IsTeamMate(hero, robot.OwnerID));
            // Only the hero is counted; the robots are not real players online.
            Assert.Equal(1, data.TrulyPlayerOnLineCount);
        }
    }
}
