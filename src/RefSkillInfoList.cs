/// <summary>
/// The numbers of the event skills by id. The table is not in MgrRefData's load list: it is read on
/// first use.
/// </summary>
public class RefSkillInfoList : RefDictBase<RefSkillInfo>
{
	protected override int GetKey(RefSkillInfo _row)
	{
		return _row.skillId;
	}

	public RefSkillInfo GetRefSkillInfoBySkillId(int _skillId)
	{
		if (!IsLoaded)
		{
			Init();
		}
		return GetDataByID(_skillId);
	}
}
