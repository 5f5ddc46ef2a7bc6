// Stand-in for PUN 2's Photon.Realtime RoomOptions, TypedLobby, LobbyType and WebFlags, written for this project.
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public class RoomOptions
    {
        /// <summary>Seats in the room; 0 means no limit.</summary>
        public byte MaxPlayers;
        public bool IsOpen = true;
        public bool IsVisible = true;
        public Hashtable CustomRoomProperties;
    }

    public enum LobbyType : byte { Default = 0, SqlLobby = 2, AsyncRandomLobby = 3 }

    public class TypedLobby
    {
        public string Name;
        public LobbyType Type;

        public TypedLobby() { Name = string.Empty; Type = LobbyType.Default; }
    }

    /// <summary>Web-hook flags of an operation; nothing here forwards to a web service.</summary>
    public class WebFlags
    {
    }
}
