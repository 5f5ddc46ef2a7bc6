/// <summary>
/// One row of RefAreaPerformanceRuneList.
/// </summary>
public class AreaPerformanceRuneData
{
	public string Id;
}
