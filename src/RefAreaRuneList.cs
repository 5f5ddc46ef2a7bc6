/// <summary>
/// Area runes: the action part of a rune skill of the area kind.
/// </summary>
public class RefAreaRuneList : RefListBase<AreaRune>
{
}
