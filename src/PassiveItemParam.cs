/// <summary>
/// What a passive skill trigger is told when its condition happens (MessageType.TriggerPassiveSkill):
/// the effect that set it off (null when none), where and on whom, the skill and the player.
/// </summary>
public class PassiveItemParam
{
    public SkillEffect Effect;
    public SkillTarget Target;
    public string SkillId;
    public string OwnerId;

    public PassiveItemParam(SkillEffect effect, SkillTarget target, string skillId, string ownerId)
    {
        Effect = effect;
        Target = target;
        SkillId = skillId;
        OwnerId = ownerId;
    }
}
