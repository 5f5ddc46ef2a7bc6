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
        public string[] CustomRoomPropertiesForLobby = new string[0];
    }

    public enum LobbyType : byte { Default = 0, SqlLobby = 2, AsyncRandomLobby = 3 }

    public class TypedLobby
    {
        public string Name;
        public LobbyType Type;

        public static readonly TypedLobby Default = new TypedLobby();

        public TypedLobby() { Name = string.Empty; Type = LobbyType.Default; }
        public TypedLobby(string name, LobbyType type) { Name = name; Type = type; }
    }

    /// <summary>Web-hook flags of an operation; nothing here forwards to a web service.</summary>
    public class WebFlags
    {
        public byte WebhookFlags;
        public WebFlags(byte webhookFlags) { WebhookFlags = webhookFlags; }
    }
}
