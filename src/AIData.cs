/// <summary>
/// One row of AIDataList: two conditions (AI.Condition ids with their parameter text) and the
/// action they start.
/// </summary>
public class AIData
{
	public int Id;
	public int Conditional1;
	public string Con1Param;
	public int Conditional2;
	public string Con2Param;
	public int ActionType;
	/// <summary>
	/// The action type this entry may interrupt; -1 interrupts any.
	/// </summary>
	public int InterruptActionType;
}
