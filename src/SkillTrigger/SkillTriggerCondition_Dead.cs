/*
 * Condition that overrides every base method with the same behaviour: parameters are ignored,
 * updates do nothing, and the check always passes.
 */
namespace SkillTrigger
{
    public class SkillTriggerCondition_Dead : SkillTriggerConditionBase
    {
        public SkillTriggerCondition_Dead()
        {
        }

        public override void Init(string[] param)
        {
        }

        public override bool CheckCondition()
        {
            return true;
        }

        public override void OnUpdate()
        {
        }
    }
}
