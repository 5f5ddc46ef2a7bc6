// Stand-in for PUN 2's Photon.Realtime.Player, written for this project: the one local player of this process.
using System;
using ExitGames.Client.Photon;
using Photon.Pun;

namespace Photon.Realtime
{
    public class Player
    {
        readonly bool _isLocal;
        int _actorNumber;
        string _nickName = "";
        Hashtable _customProperties = new Hashtable();

        internal Player(int actorNumber, bool isLocal)
        {
            _actorNumber = actorNumber;
            _isLocal = isLocal;
        }

        /// <summary>The room this player is in (null outside a room).</summary>
        internal Room RoomReference { get; set; }

        public int ActorNumber { get { return _actorNumber; } internal set { _actorNumber = value; } }
        public bool IsLocal { get { return _isLocal; } }
        public string NickName { get { return _nickName; } set { _nickName = value ?? ""; } }
        public string UserId { get; internal set; }
        public bool IsMasterClient { get { return RoomReference != null && RoomReference.MasterClientId == _actorNumber; } }
        public Hashtable CustomProperties { get { return _customProperties; } set { _customProperties = value ?? new Hashtable(); } }

        /// <summary>
        /// Merges the string-keyed entries into CustomProperties (a null value removes its key). In a room this raises
        /// OnPlayerPropertiesUpdate(this, the entries set) on the next frame; outside a room the values are only kept.
        /// With expectedValues, nothing is set unless every expected key currently holds the expected value.
        /// </summary>
        public bool SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, WebFlags webFlags = null)
        {
            if (propertiesToSet == null || propertiesToSet.Count == 0) return false;
            if (!PropertyMerge.Matches(_customProperties, expectedValues)) return false;
            Hashtable set = PropertyMerge.Apply(_customProperties, propertiesToSet);
            if (set.Count == 0) return false;
            if (RoomReference != null && RoomReference == PhotonNetwork.CurrentRoom)
                PhotonNetwork.RaisePlayerPropertiesUpdate(this, set);
            return true;
        }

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
