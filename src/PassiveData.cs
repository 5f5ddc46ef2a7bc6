/// <summary>
/// One passive skill of RefPassiveDataList. A passive with an Effect puts it on its owner when its
/// Condition happens (MessageType.TriggerPassiveSkill) and the condition's check passes.
/// </summary>
public class PassiveData
{
	public string Id;
	public SkillTrigger.ConditionType Condition;
	public SkillEffect Effect;
}
