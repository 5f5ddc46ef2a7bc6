/// <summary>
/// One row of RefRuneFxDataList: the target, effects and sound of a rune skill.
/// </summary>
public class RuneFxData
{
	public string Id;
	/// <summary>
	/// A SkillTargetEnum value.
	/// </summary>
	public int SkillTarget;
	public float Delay;
	public float FxDelay;
	public string Projectile;
	/// <summary>
	/// Offset as "x|y|z".
	/// </summary>
	public string Position;
	public string Hit;
	public string FxSound;
}
