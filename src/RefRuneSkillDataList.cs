/// <summary>
/// Rune skills: the numbers of each skill by SkillId.
/// </summary>
public class RefRuneSkillDataList : RefListBase<RuneSkillData>
{
	/// <summary>
	/// The row with this SkillId, or null.
	/// </summary>
	public RuneSkillData GetDataByID(string _id)
	{
		return refList.Find(r => r.SkillId == _id);
	}
}
