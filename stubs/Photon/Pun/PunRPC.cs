// Stand-in for PUN 2's PunRPC attribute and RpcTarget enum, written for this project.
using System;

namespace Photon.Pun
{
    /// <summary>Marks a method that PhotonView.RPC may call by name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute { }

    /// <summary>Who runs an RPC. In this one-process room: All*, and MasterClient (we are it), run here at once;
    /// Others* reach nobody; *Buffered calls are also kept with the room for their view.</summary>
    public enum RpcTarget
    {
        All,
        Others,
        MasterClient,
        AllBuffered,
        OthersBuffered,
        AllViaServer,
        AllBufferedViaServer
    }
}
