/// <summary>
/// In-battle missions counted by FightTaskInfoBase events.
/// </summary>
public enum TaskType
{
    /// <summary>
    /// Pick passive skills in one battle.
    /// </summary>
    GetSkillsOneGame,
    /// <summary>
    /// Use crystal keys (hooks) in one battle.
    /// </summary>
    UseHookOneGame,
}
