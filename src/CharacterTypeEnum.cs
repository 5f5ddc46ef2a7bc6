/// <summary>
/// The older name of CharacterType's values: CharacterTypeEnum.Player is CharacterType.Player.
/// </summary>
public static class CharacterTypeEnum
{
    public const CharacterType Player = CharacterType.Player;
}
