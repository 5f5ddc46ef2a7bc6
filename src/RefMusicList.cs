using System.Collections.Generic;

/// <summary>
/// Music and sound clips by id (the ids MgrMusic plays).
/// </summary>
public class RefMusicList : RefBase
{
	private List<MusicData> _rows = new List<MusicData>();

	protected override void ParseData(string _text)
	{
		_rows.AddRange(ParseRows<MusicData>(_text));
	}

	protected override void ClearData()
	{
		_rows.Clear();
	}
}
