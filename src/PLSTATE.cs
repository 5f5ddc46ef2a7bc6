/// <summary>
/// Older names of some playerStateNum slots.
/// </summary>
public enum PLSTATE
{
    /// <summary>
    /// Hidden until reborn: the PlayerState.Idle slot, which PlayerDelayReborn clears.
    /// </summary>
    ISHIDE = (int)PlayerState.Idle,
}
