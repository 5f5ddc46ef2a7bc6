/// <summary>
/// Wings the hero can wear, Id 1..refList.Count (0 is no wings).
/// </summary>
public class RefWingsList : RefDictBase<WingsData>
{
	protected override int GetKey(WingsData _row)
	{
		return _row.Id;
	}
}
