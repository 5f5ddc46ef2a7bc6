/// <summary>
/// One row of RefBuffRuneDataList.
/// </summary>
public class BuffRuneData
{
	public string Id;
}
