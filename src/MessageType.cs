/// <summary>
/// Event ids on the notify buses, cast to ushort: AddScore and CreateSpeedDownArea on a fighter's
/// own CharacterBaseCtrl.Notify; TriggerPassiveSkill, OnFightTaskEvent and OnPlayerDeath on the
/// game mode's Notify (403 is the lava modes' PlayerDie handler).
/// </summary>
public enum MessageType : ushort
{
    /// <summary>
    /// (string name, Vector3 pos): lay a slowing area.
    /// </summary>
    CreateSpeedDownArea = 101,
    /// <summary>
    /// (int[] {kills, deaths, assists[, exp]}): add to the fighter's score.
    /// </summary>
    AddScore = 102,
    /// <summary>
    /// (SkillTrigger.ConditionType, PassiveItemParam): a passive skill condition happened.
    /// </summary>
    TriggerPassiveSkill = 111,
    /// <summary>
    /// (FightTaskInfoBase): progress of an in-battle mission.
    /// </summary>
    OnFightTaskEvent = 112,
    /// <summary>
    /// (string playerId): a player died.
    /// </summary>
    OnPlayerDeath = 403,
}
