/// <summary>
/// One daily task of RefTaskList.
/// </summary>
public class TaskData
{
	public int Id;
	/// <summary>
	/// 1 hero merges, 2 watched videos.
	/// </summary>
	public int TaskType;
	/// <summary>
	/// How many merges or videos complete the task.
	/// </summary>
	public int TaskNum;
	/// <summary>
	/// Diamonds given on completion.
	/// </summary>
	public int RewardCT;
	/// <summary>
	/// Language id of the description, with {0} for TaskNum.
	/// </summary>
	public int DescId;
}
