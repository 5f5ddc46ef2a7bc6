using Newtonsoft.Json;

/// <summary>
/// One row of RefRuneSkillDataList: the numbers of a rune skill. The rune's action part and its
/// effects come from the other rune tables and are attached when the skill is built
/// (SkillTrigger.ParseSkillTxt.AddRuneSkillData).
/// </summary>
public class RuneSkillData
{
	public string SkillId;
	public RuneSkillType SkillType;
	/// <summary>
	/// Which special recipe builds the skill (ParseRune_Special).
	/// </summary>
	public int SpecialId;
	/// <summary>
	/// Id of the action row (SpecialRuneData for a special skill).
	/// </summary>
	public string ActionId;
	/// <summary>
	/// Id of the RuneFxData row.
	/// </summary>
	public string FxId;
	/// <summary>
	/// Cooldown in seconds.
	/// </summary>
	public float CD;
	public DamageType DamageType;
	public float Damage;
	public float Speed;
	public float Distance;
	public float Duration;
	public float FxScale;
	public float Thrust;
	/// <summary>
	/// The skill's row of RefRuneFxDataList.
	/// </summary>
	[JsonIgnore]
	public RuneFxData RuneFxData;
	/// <summary>
	/// The skill's AreaRune or SpecialRuneData.
	/// </summary>
	[JsonIgnore]
	public object ActionData;

	/// <summary>
	/// Seconds the skill plays after its delay: the special action's duration when it has one,
	/// else the skill's own.
	/// </summary>
	public float GetDuration()
	{
		SpecialRuneData special = ActionData as SpecialRuneData;
		if (special != null && special.Duration > 0)
		{
			return special.Duration;
		}
		return Duration;
	}
}
