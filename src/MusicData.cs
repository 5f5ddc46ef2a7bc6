/// <summary>
/// One clip of RefMusicList.
/// </summary>
public class MusicData
{
	public int Id;
	/// <summary>
	/// The clip's resource name.
	/// </summary>
	public string ResName;
	/// <summary>
	/// 1 background music, 2 sound effect.
	/// </summary>
	public int Type;
	public float Volume;
}
