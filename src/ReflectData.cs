/// <summary>
/// One shot a player has reflected (PlayerCtrl.CanReflect keeps the last five per skill).
/// </summary>
public class ReflectData
{
    /// <summary>
    /// The shot's bullet id, cut to its last eight digits.
    /// </summary>
    public long instanceId;
    public string fromPlayerID;
}
