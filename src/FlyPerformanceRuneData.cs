/// <summary>
/// One row of RefFlyPerformanceRuneList.
/// </summary>
public class FlyPerformanceRuneData
{
	public string Id;
}
