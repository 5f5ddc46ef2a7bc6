// Stand-in for PUN 2's Photon.Realtime.Room, written for this project: the one local room, kept in this process.
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;

namespace Photon.Realtime
{
    public class Room
    {
        readonly string _name;
        readonly Dictionary<int, Player> _players = new Dictionary<int, Player>();
        readonly Hashtable _customProperties = new Hashtable();

        internal Room(string name, RoomOptions options)
        {
            _name = name;
            if (options == null) options = new RoomOptions();
            MaxPlayers = options.MaxPlayers;
            IsOpen = options.IsOpen;
            IsVisible = options.IsVisible;
            if (options.CustomRoomProperties != null) PropertyMerge.Apply(_customProperties, options.CustomRoomProperties);
        }

        public string Name { get { return _name; } }
        /// <summary>Seats in the room; 0 means no limit.</summary>
        public byte MaxPlayers { get; set; }
        public bool IsOpen { get; set; }
        public bool IsVisible { get; set; }
        public Hashtable CustomProperties { get { return _customProperties; } }

        internal int MasterClientId { get; set; }

        internal Player GetPlayer(int actorNumber)
        {
            Player p;
            return _players.TryGetValue(actorNumber, out p) ? p : null;
        }
        internal void AddPlayer(Player player)
        {
            _players[player.ActorNumber] = player;
            player.RoomReference = this;
        }
        internal void RemovePlayer(Player player)
        {
            _players.Remove(player.ActorNumber);
            if (player.RoomReference == this) player.RoomReference = null;
        }

        /// <summary>
        /// Merges the string-keyed entries into CustomProperties (a null value removes its key) and raises
        /// OnRoomPropertiesUpdate with the entries set on the next frame. With expectedProperties, nothing is set unless
        /// every expected key currently holds the expected value. Only the room this client is in can be changed.
        /// </summary>
        public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedProperties = null, WebFlags webFlags = null)
        {
            if (propertiesToSet == null || propertiesToSet.Count == 0) return false;
            if (PhotonNetwork.CurrentRoom != this)
            {
                UnityEngine.Debug.LogWarning("Room.SetCustomProperties: room '" + _name + "' is not the room this client is in.");
                return false;
            }
            if (!PropertyMerge.Matches(_customProperties, expectedProperties)) return false;
            Hashtable set = PropertyMerge.Apply(_customProperties, propertiesToSet);
            if (set.Count == 0) return false;
            PhotonNetwork.RaiseRoomPropertiesUpdate(set);
            return true;
        }

        public override string ToString()
        {
            return "Room: '" + _name + "' " + (IsVisible ? "visible" : "hidden") + "," + (IsOpen ? "open" : "closed") + " " + MaxPlayers + " players.";
        }
    }
}
