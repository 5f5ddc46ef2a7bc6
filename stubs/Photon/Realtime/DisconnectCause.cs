// Stand-in for PUN 2's Photon.Realtime.DisconnectCause, written for this project.
namespace Photon.Realtime
{
    public enum DisconnectCause
    {
        None,
        ExceptionOnConnect,
        Exception,
        ServerTimeout,
        ClientTimeout,
        DisconnectByServerLogic,
        DisconnectByServerReasonUnknown,
        OperationNotAllowedInCurrentState,
        DisconnectByClientLogic
    }
}
