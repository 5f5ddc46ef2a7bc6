/// <summary>
/// Music and sound clips by id (the ids MgrMusic plays).
/// </summary>
public class RefMusicList : RefListBase<MusicData>
{
}
