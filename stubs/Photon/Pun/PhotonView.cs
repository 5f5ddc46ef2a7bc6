// Stand-in for PUN 2's PhotonView, written for this project: a view id in this process's registry, ownership, and RPCs run on this object's components.
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>
    /// Identifies a networked object. Views of PhotonNetwork.Instantiate get their id, owner and InstantiationData before
    /// the clone's Awake; any other view (a scene object) takes a free scene id (1..999) in its Awake and is a room view,
    /// controlled by the master client, as is a room object until its ownership is transferred.
    /// </summary>
    public class PhotonView : MonoBehaviour
    {
        int _viewId;
        int _ownerActorNr;
        object[] _instantiationData;

        public int ViewID
        {
            get { return _viewId; }
            set
            {
                if (value == _viewId) return;
                int old = _viewId;
                _viewId = value;
                PhotonNetwork.ViewIdChanged(this, old);
            }
        }

        internal bool IsRoomView { get { return _ownerActorNr == 0; } }
        public object[] InstantiationData { get { return _instantiationData; } internal set { _instantiationData = value; } }

        /// <summary>The player owning this view; null for a room view.</summary>
        public Player Owner { get { return PhotonNetwork.PlayerByActor(_ownerActorNr); } }

        /// <summary>True when the local player owns the view, or when it is a room view and this client is the master client.</summary>
        public bool IsMine
        {
            get
            {
                Player local = PhotonNetwork.LocalPlayer;
                if (_ownerActorNr != 0 && _ownerActorNr == local.ActorNumber) return true;
                return IsRoomView && PhotonNetwork.IsMasterClient;
            }
        }

        internal void SetOwnerInternal(int actorNr) { _ownerActorNr = actorNr; }

        public void TransferOwnership(Player newOwner)
        {
            if (newOwner == null)
            {
                Debug.LogError("TransferOwnership of view " + _viewId + " failed: the new owner is null.");
                return;
            }
            TransferOwnership(newOwner.ActorNumber);
        }

        public void TransferOwnership(int newOwnerId) { _ownerActorNr = newOwnerId; }

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            PhotonNetwork.Rpc(this, methodName, target, null, parameters);
        }

        public void RPC(string methodName, Player targetPlayer, params object[] parameters)
        {
            if (targetPlayer == null)
            {
                Debug.LogError("RPC \"" + methodName + "\" of view " + _viewId + " not sent: the target player is null.");
                return;
            }
            PhotonNetwork.Rpc(this, methodName, RpcTarget.Others, targetPlayer, parameters);
        }

        void Awake()
        {
            if (_viewId == 0) ViewID = PhotonNetwork.AllocateSceneViewId();
            else PhotonNetwork.RegisterView(this);
        }

        void OnDestroy() { PhotonNetwork.UnregisterView(this); }

        public override string ToString()
        {
            return "View " + _viewId + " on " + (gameObject != null ? gameObject.name : "(destroyed)") + " " + (IsRoomView ? "(room)" : "owner " + _ownerActorNr);
        }
    }
}
