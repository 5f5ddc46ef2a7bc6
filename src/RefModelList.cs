/// <summary>
/// Heroes of the merge board, one row per level: Id is the level (1..refList.Count) and also
/// the hero id.
/// </summary>
public class RefModelList : RefDictBase<ModelData>
{
	protected override int GetKey(ModelData _row)
	{
		return _row.Id;
	}
}
