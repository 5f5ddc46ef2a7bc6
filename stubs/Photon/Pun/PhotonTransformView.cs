// Stand-in for PUN 2's PhotonTransformView, written for this project: an empty component (the game only looks it up by name to remove it).
using UnityEngine;

namespace Photon.Pun
{
    public class PhotonTransformView : MonoBehaviour { }
}
