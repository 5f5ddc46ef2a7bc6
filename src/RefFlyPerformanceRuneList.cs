/// <summary>
/// Flight performances of runes.
/// </summary>
public class RefFlyPerformanceRuneList : RefListBase<FlyPerformanceRuneData>
{
}
