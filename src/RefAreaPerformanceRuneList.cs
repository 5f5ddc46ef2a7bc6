/// <summary>
/// Area performances of runes.
/// </summary>
public class RefAreaPerformanceRuneList : RefListBase<AreaPerformanceRuneData>
{
}
