/// <summary>
/// One player level of RefLevelUpList.
/// </summary>
public class LevelUpData
{
	public int Id;
	/// <summary>
	/// Experience needed to reach the next level.
	/// </summary>
	public int LvlUpExp;
}
