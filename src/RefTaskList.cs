/// <summary>
/// Daily tasks. TaskType 1 counts hero merges, 2 counts watched videos; the player's progress
/// is kept in GameDataManager.PlayerDaliyTasks.
/// </summary>
public class RefTaskList : RefListBase<TaskData>
{
}
