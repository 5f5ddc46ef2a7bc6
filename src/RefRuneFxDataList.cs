/// <summary>
/// Effects, sounds and targets of rune skills.
/// </summary>
public class RefRuneFxDataList : RefListBase<RuneFxData>
{
	/// <summary>
	/// The row with this Id, or null.
	/// </summary>
	public RuneFxData GetDataByID(string _id)
	{
		return refList.Find(r => r.Id == _id);
	}
}
