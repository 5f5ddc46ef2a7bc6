/// <summary>
/// Property runes.
/// </summary>
public class RefPropertyRuneList : RefListBase<PropertyRuneData>
{
}
