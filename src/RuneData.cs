/// <summary>
/// One row of RefRuneList.
/// </summary>
public class RuneData
{
	public string Id;
}
