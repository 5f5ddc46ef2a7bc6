// Stand-in for PUN 2's Photon.Realtime.Player, written for this project: the one local player of this process.
using System;
using ExitGames.Client.Photon;
using Photon.Pun;

namespace Photon.Realtime
{
    public class Player
    {
        int _actorNumber;
        string _nickName = "";

        internal Player(int actorNumber, bool isLocal)
        {
            _actorNumber = actorNumber;
        }

        /// <summary>The room this player is in (null outside a room).</summary>
        internal Room RoomReference { get; set; }

        public int ActorNumber { get { return _actorNumber; } internal set { _actorNumber = value; } }
        public string NickName { get { return _nickName; } set { _nickName = value ?? ""; } }
        public string UserId { get; internal set; }
        public bool IsMasterClient { get { return RoomReference != null && RoomReference.MasterClientId == _actorNumber; } }

        public override string ToString() { return "#" + _actorNumber.ToString("00") + " '" + _nickName + "'"; }
    }

    /// <summary>The custom-property rules shared by rooms and players: string keys only, a null value deletes.</summary>
    internal static class PropertyMerge
    {
        internal static bool Matches(Hashtable current, Hashtable expected)
        {
            if (expected == null) return true;
            foreach (System.Collections.DictionaryEntry e in expected)
                if (!Equals(current[e.Key], e.Value)) return false;
            return true;
        }

        internal static Hashtable Apply(Hashtable target, Hashtable toSet)
        {
            Hashtable set = new Hashtable();
            foreach (System.Collections.DictionaryEntry e in toSet)
            {
                if (!(e.Key is string)) continue;
                set[e.Key] = e.Value;
                if (e.Value == null) target.Remove(e.Key);
                else target[e.Key] = e.Value;
            }
            return set;
        }
    }
}
