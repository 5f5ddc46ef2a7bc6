/// <summary>
/// Passive skills (talents) by id.
/// </summary>
public class RefPassiveDataList : RefListBase<PassiveData>
{
	/// <summary>
	/// The row with this Id (the last of rows with the same Id), or null.
	/// </summary>
	public PassiveData GetDataByID(string _id)
	{
		return _id == null ? null : refList.FindLast(r => r.Id == _id);
	}
}
