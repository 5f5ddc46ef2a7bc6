/// <summary>
/// Ids of the lava events sent on GameModeBase.Notify; GameMode_WarlockBattle.AddNotify registers
/// its handlers under these numbers.
/// </summary>
public static class LavaModeEventCommand
{
    /// <summary>
    /// (LavaState as int, plan index): the plan's tiles rise or fall.
    /// </summary>
    public const ushort SpawnDropArea = 404;
    /// <summary>
    /// (LavaState as int, plan index): the warning before a drop.
    /// </summary>
    public const ushort ShowWarning = 405;
    /// <summary>
    /// The start countdown is over: the round begins.
    /// </summary>
    public const ushort CountDownOver = 409;
}
