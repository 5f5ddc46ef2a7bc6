/*
 * Condition whose explicit overrides repeat the base behaviour: Init discards its parameters,
 * OnUpdate is empty, and CheckCondition always returns true.
 */
namespace SkillTrigger
{
    public class SkillTriggerCondition_InLavaOrGrass : SkillTriggerConditionBase
    {
        public SkillTriggerCondition_InLavaOrGrass()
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
