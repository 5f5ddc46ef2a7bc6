/// <summary>
/// Kind of fighter: a hero (player or robot) or a boss.
/// </summary>
public enum CharacterType
{
    Player,
    Boss,
}
