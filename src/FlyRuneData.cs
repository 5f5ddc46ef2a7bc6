/// <summary>
/// One row of RefFlyRuneDataList.
/// </summary>
public class FlyRuneData
{
	public string Id;
}
