/// <summary>
/// One row of AIDataList: two conditions (AI.Condition ids with their parameter text) and the
/// action they start. A configuration's rows are in priority order.
/// </summary>
public class AIData
{
	public int Id;
	public int Conditional1;
	public string Con1Param;
	public int Conditional2;
	public string Con2Param;
	/// <summary>
	/// AI.AIActionType of the action.
	/// </summary>
	public int ActionType;
	/// <summary>
	/// The action's parameter text, fields separated by "|" (a skill id, a radius, a position
	/// "x,y,z").
	/// </summary>
	public string ActionParam;
	/// <summary>
	/// 1: the running action may be interrupted by another entry; 0: it may not.
	/// </summary>
	public int Interrupt;
	public string InterruptParam;
	/// <summary>
	/// The action type this entry may interrupt; -1 interrupts any.
	/// </summary>
	public int InterruptActionType;
}
