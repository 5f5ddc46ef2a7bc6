/// <summary>
/// What a GameMaster SceneItemCapture RPC reports: Init, a player paid to set the item off; Normal, a
/// hit on a breakable item with its health left.
/// </summary>
public enum SceneItemCaptureType
{
    Init,
    Normal,
}
