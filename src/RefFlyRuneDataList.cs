/// <summary>
/// Flying runes.
/// </summary>
public class RefFlyRuneDataList : RefListBase<FlyRuneData>
{
}
