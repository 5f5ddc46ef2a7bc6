/// <summary>
/// Where the launcher is: in the menu with no room, in a room being filled, or in the battle.
/// </summary>
public enum GameRoomState
{
    Idle,
    InRoom,
    InGame,
}
