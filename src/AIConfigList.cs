using System.Collections.Generic;

/// <summary>
/// Robot AI configurations: a configuration (the room's "AIConfig" id of a robot) is a list of
/// AIDataList rows.
/// </summary>
public class AIConfigList : RefDictBase<AIConfigData>
{
	/// <summary>
	/// AIData rows of each configuration, resolved on first use.
	/// </summary>
	private Dictionary<int, List<AIData>> _aiDataDict = new Dictionary<int, List<AIData>>();

	protected override int GetKey(AIConfigData _row)
	{
		return _row.Id;
	}

	protected override void ClearData()
	{
		base.ClearData();
		_aiDataDict.Clear();
	}

	/// <summary>
	/// Drops the resolved AIData lists, so the next GetAIDataList reads the tables again (a new
	/// room, or a new master client that now runs the robots).
	/// </summary>
	public void ResetAIConfig()
	{
		_aiDataDict.Clear();
	}

	/// <summary>
	/// The AIData rows of a configuration in table order; empty for an unknown id. Ids listed by
	/// the configuration but missing from AIDataList are skipped.
	/// </summary>
	public List<AIData> GetAIDataList(int _configId)
	{
		List<AIData> _list;
		if (_aiDataDict.TryGetValue(_configId, out _list))
		{
			return _list;
		}
		_list = new List<AIData>();
		AIConfigData _config;
		if (_dict.TryGetValue(_configId, out _config) && !string.IsNullOrEmpty(_config.AIDataIds))
		{
			string[] _ids = _config.AIDataIds.Split('|');
			for (int i = 0; i < _ids.Length; i++)
			{
				int _id;
				if (int.TryParse(_ids[i], out _id))
				{
					AIData _data = BaseRefDataSingleton<AIDataList>.Instance.GetDataByID(_id);
					if (_data != null)
					{
						_list.Add(_data);
					}
				}
			}
		}
		_aiDataDict[_configId] = _list;
		return _list;
	}
}
