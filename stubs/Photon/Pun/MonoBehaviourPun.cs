// Stand-in for PUN 2's MonoBehaviourPun and MonoBehaviourPunCallbacks, written for this project; the callbacks arrive on the frame after the call that caused them.
using System;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>A MonoBehaviour with a cached photonView: the PhotonView on this object, else on the nearest parent.</summary>
    public class MonoBehaviourPun : MonoBehaviour
    {
        [NonSerialized] PhotonView _photonViewCache;

        public PhotonView photonView
        {
            get
            {
                if (_photonViewCache == null)
                {
                    for (Transform t = transform; t != null && _photonViewCache == null; t = t.parent)
                        _photonViewCache = t.gameObject.GetComponent<PhotonView>();
                }
                return _photonViewCache;
            }
        }
    }

    /// <summary>
    /// Receives PUN's callbacks while enabled: it registers in OnEnable and unregisters in OnDisable (an override must call
    /// the base method to keep that). PhotonNetwork queues every callback and its hidden handler delivers it on the next
    /// frame, in the order raised, to every registered target.
    /// </summary>
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnEnable() { PhotonNetwork.AddCallbackTarget(this); }
        public virtual void OnDisable() { PhotonNetwork.RemoveCallbackTarget(this); }

        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPlayerEnteredRoom(Player newPlayer) { }
        public virtual void OnPlayerLeftRoom(Player otherPlayer) { }
        public virtual void OnMasterClientSwitched(Player newMasterClient) { }
        public virtual void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged) { }
    }
}
