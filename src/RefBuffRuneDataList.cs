/// <summary>
/// Buff runes.
/// </summary>
public class RefBuffRuneDataList : RefListBase<BuffRuneData>
{
}
