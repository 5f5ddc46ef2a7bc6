using System.Collections.Generic;

/// <summary>
/// Daily tasks. TaskType 1 counts hero merges, 2 counts watched videos; the player's progress
/// is kept in GameDataManager.PlayerDaliyTasks.
/// </summary>
public class RefTaskList : RefBase
{
	private List<TaskData> _rows = new List<TaskData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<TaskData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
