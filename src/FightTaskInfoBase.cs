/// <summary>
/// One in-battle mission event: the mission, the room type it happened in and how much it counts.
/// </summary>
public class FightTaskInfoBase
{
    public TaskType TaskType;
    public int RoomType;
    public int Count;

    public FightTaskInfoBase(TaskType taskType, int roomType, int count)
    {
        TaskType = taskType;
        RoomType = roomType;
        Count = count;
    }
}
