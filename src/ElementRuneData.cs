/// <summary>
/// One row of RefElementRuneList.
/// </summary>
public class ElementRuneData
{
	public string Id;
}
