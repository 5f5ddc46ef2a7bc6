/// <summary>
/// Element runes.
/// </summary>
public class RefElementRuneList : RefListBase<ElementRuneData>
{
}
