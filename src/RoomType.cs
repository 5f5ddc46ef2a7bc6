/// <summary>
/// Room kinds, numbered from zero in declared order, so inserting or reordering members changes the
/// integer value of every member after the change.
/// </summary>
public enum RoomType
{
    SelfRoom,
    TeamRank,
    SoloRank,
    TrainingRoom,
    GuideRoom,
    LavaRank,
    LavaRankDeadFight,
    LaveSeason,
    LavaGuide,
}
