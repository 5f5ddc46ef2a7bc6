/// <summary>
/// Special runes: the action part of a rune skill of the special kind.
/// </summary>
public class RefSpecialRuneDataList : RefListBase<SpecialRuneData>
{
	/// <summary>
	/// The row with this Id, or null.
	/// </summary>
	public SpecialRuneData GetDataByID(string _id)
	{
		return refList.Find(r => r.Id == _id);
	}
}
