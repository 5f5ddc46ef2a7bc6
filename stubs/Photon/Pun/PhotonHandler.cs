// Stand-in for PUN 2's hidden PhotonHandler, written for this project: each frame it delivers the queued callbacks and runs the views' serialization.
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Lives on a hidden DontDestroyOnLoad object that PhotonNetwork creates when it first needs it.</summary>
    internal class PhotonHandler : MonoBehaviour
    {
        void Update()
        {
            PhotonNetwork.DispatchCallbacks();
            PhotonNetwork.RunSerialization();
        }
    }
}
