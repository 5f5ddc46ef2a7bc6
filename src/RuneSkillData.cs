using Newtonsoft.Json;

/// <summary>
/// One row of RefRuneSkillDataList: the numbers of a rune skill. The rune's action part and its
/// effects come from the other rune tables and are attached when the skill is built.
/// </summary>
public class RuneSkillData
{
	public string SkillId;
	/// <summary>
	/// Which special recipe builds the skill (ParseRune_Special).
	/// </summary>
	public int SpecialId;
	public int DamageType;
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
}
