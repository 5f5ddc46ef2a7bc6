/// <summary>
/// One name of RefRandomNameList.
/// </summary>
public class RandomNameData
{
	public int Id;
	public string Name;
}
