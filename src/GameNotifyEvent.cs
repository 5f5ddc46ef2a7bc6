/// <summary>
/// Ids of the game mode's own events on GameModeBase.Notify, cast to ushort. The lava modes
/// register 402 and 410 by number (in GameMode_WarlockBattle.AddNotify).
/// </summary>
public enum GameNotifyEvent : ushort
{
    /// <summary>
    /// Sent with the new GameModeBase.ModeState by NotifyModeState.
    /// </summary>
    ModeStateChanged = 401,
    /// <summary>
    /// The guide panel is closed: the lava guide mode ends and leaves the room.
    /// </summary>
    ExitGame = 411,
}
