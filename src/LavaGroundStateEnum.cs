/// <summary>
/// The AI's name for the tile states of LavaGround.State, which is a LavaState: Idle is a tile at
/// normal height, safe to stand on (LavaState.Normal).
/// </summary>
public static class LavaGroundStateEnum
{
    public const LavaState Idle = LavaState.Normal;
}
