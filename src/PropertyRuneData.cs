/// <summary>
/// One row of RefPropertyRuneList.
/// </summary>
public class PropertyRuneData
{
	public string Id;
}
