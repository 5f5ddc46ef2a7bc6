using System.Collections.Generic;

/// <summary>
/// Rune skills: the numbers of each skill by SkillId.
/// </summary>
public class RefRuneSkillDataList : RefBase
{
	private List<RuneSkillData> _rows = new List<RuneSkillData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<RuneSkillData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}

	/// <summary>
	/// The row with this SkillId, or null.
	/// </summary>
	public RuneSkillData GetDataByID(string _id)
	{
		for (int i = 0; i < _rows.Count; i++)
		{
			if (_rows[i].SkillId == _id)
			{
				return _rows[i];
			}
		}
		return null;
	}
}
