/*
 * Default trigger condition: Init ignores its string parameters, OnUpdate does nothing, and
 * CheckCondition always reports the condition as met.
 */
namespace SkillTrigger
{
    public class SkillTriggerConditionBase
    {
        public SkillTriggerConditionBase()
        {
        }

        public virtual void Init(string[] param)
        {
        }

        public virtual bool CheckCondition()
        {
            return true;
        }

        public virtual void OnUpdate()
        {
        }
    }
}
