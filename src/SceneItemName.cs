/// <summary>
/// Items a player can turn into, sent as an int (RPC_SuperEvolve).
/// </summary>
public enum SceneItemName
{
    /// <summary>
    /// The mech armour "Robot_001", from the boss ball bean.
    /// </summary>
    Robot_001 = 5000,
}
