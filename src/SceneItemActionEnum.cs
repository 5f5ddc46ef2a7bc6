/// <summary>
/// What a GameMaster SceneItemEvent RPC makes every client's copy of an item do.
/// </summary>
public enum SceneItemActionEnum
{
    /// <summary>
    /// The item goes off for the player who captured it (SceneItemAction).
    /// </summary>
    CapturedByPlayer,
    /// <summary>
    /// The item's cooldown is over (SceneItemReady).
    /// </summary>
    Ready,
}
