/// <summary>
/// What stands in a cell of the merge board.
/// </summary>
public enum PetItemType
{
    HERO,
}
