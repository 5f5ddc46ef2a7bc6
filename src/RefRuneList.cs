/// <summary>
/// Runes.
/// </summary>
public class RefRuneList : RefListBase<RuneData>
{
}
