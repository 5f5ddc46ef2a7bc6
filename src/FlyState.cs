/// <summary>
/// Flight state of a SkillSystem object.
/// </summary>
public enum FlyState
{
    Normal,
    TraceTarget,
    GotoTarget,
    ReturnToPC,
    Waitting,
    Stop,
}
