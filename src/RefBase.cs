using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Base of every reference table. A table is a JSON array of rows in Resources/RefData/, in a file
/// named after the table class (RefModelList -> Resources/RefData/RefModelList.json).
/// </summary>
public abstract class RefBase
{
	private bool _isLoaded;

	/// <summary>
	/// True once Init has read the table. MgrRefData.StartLoad2 waits on it before starting the next
	/// table, so Init loads synchronously and sets it even when the file is missing.
	/// </summary>
	public bool IsLoaded
	{
		get { return _isLoaded; }
	}

	/// <summary>
	/// The Resources path of the table file, without extension.
	/// </summary>
	protected virtual string ResPath
	{
		get { return "RefData/" + GetType().Name; }
	}

	public void Init()
	{
		_isLoaded = false;
		ClearData();
		TextAsset _asset = Resources.Load<TextAsset>(ResPath);
		if (_asset == null || string.IsNullOrEmpty(_asset.text))
		{
			Debug.LogWarning("RefBase: table " + ResPath + " not found, it stays empty");
		}
		else
		{
			try
			{
				ParseData(_asset.text);
			}
			catch (JsonException _e)
			{
				// A broken file leaves the table empty instead of stopping the load of the others.
				Debug.LogError("RefBase: table " + ResPath + " could not be read: " + _e.Message);
				ClearData();
			}
		}
		_isLoaded = true;
	}

	public void InitLogout()
	{
		ClearData();
		_isLoaded = false;
	}

	/// <summary>
	/// Fills the table from the file text.
	/// </summary>
	protected abstract void ParseData(string _text);

	/// <summary>
	/// Empties the table.
	/// </summary>
	protected abstract void ClearData();

	/// <summary>
	/// Reads a JSON array of rows.
	/// </summary>
	protected static List<T> ParseRows<T>(string _text)
	{
		List<T> _rows = JsonConvert.DeserializeObject<List<T>>(_text);
		if (_rows == null)
		{
			_rows = new List<T>();
		}
		_rows.RemoveAll(r => r == null);
		return _rows;
	}
}
