using Photon.Pun;

/// <summary>
/// A fighter's channel for RPCs sent on its behalf by other objects (scene items): the RPC goes
/// through the server to the fighter's own view.
/// </summary>
public class NetSync
{
    private PhotonView _view;

    public NetSync(PhotonView view)
    {
        _view = view;
    }

    public void SendRpcToServer(string methodName, RpcTarget target, params object[] parameters)
    {
        _view.RPC(methodName, target, parameters);
    }
}
