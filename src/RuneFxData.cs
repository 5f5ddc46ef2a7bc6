/// <summary>
/// One row of RefRuneFxDataList: the target, effects, animation and sound of a rune skill.
/// </summary>
public class RuneFxData
{
	public string Id;
	/// <summary>
	/// A SkillTargetEnum value.
	/// </summary>
	public int SkillTarget;
	/// <summary>
	/// Seconds the cast takes before the skill plays (robots wait it out).
	/// </summary>
	public float Delay;
	public float FxDelay;
	public string Projectile;
	/// <summary>
	/// Offset as "x|y|z".
	/// </summary>
	public string Position;
	public string Hit;
	public string FxSound;
	/// <summary>
	/// The caster's attack animation (Animator SkillNum: 1 basic attack, 2 skill 1, 3 skill 2; 0 none).
	/// </summary>
	public int Animation;
	/// <summary>
	/// Effect shown on the caster when the skill leaves (empty for none).
	/// </summary>
	public string CastFx;
}
