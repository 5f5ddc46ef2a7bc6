/// <summary>
/// One power bonus of RefPowerList, each a fraction added to the skill's value.
/// </summary>
public class PowerData
{
	public int Id;
	public float Size;
	public float Speed;
	public float Thrust;
	public float Range;
	public float Damage;
}
