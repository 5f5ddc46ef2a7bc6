using System;

namespace SkillTrigger
{
    /// <summary>
    /// Makes the condition a passive skill checks before it fires, from the passive's trigger
    /// (ConditionType) and its parameters. A condition class is named after its type
    /// (SkillTriggerCondition_Dead for Dead, _KillPlayer for KillPlayer); InGrassOrLava uses
    /// SkillTriggerCondition_InLavaOrGrass. Any other type gets the base condition, which always
    /// allows the skill.
    /// </summary>
    public static class SkillTriggerConditionFactory
    {
        public static SkillTriggerConditionBase Create(ConditionType conditionType, string[] param)
        {
            Type type = conditionType == ConditionType.InGrassOrLava
                ? typeof(SkillTriggerCondition_InLavaOrGrass)
                : typeof(SkillTriggerConditionBase).Assembly.GetType(typeof(SkillTriggerConditionBase).Namespace + ".SkillTriggerCondition_" + conditionType);
            if (type == null || !typeof(SkillTriggerConditionBase).IsAssignableFrom(type))
            {
                type = typeof(SkillTriggerConditionBase);
            }
            SkillTriggerConditionBase condition = (SkillTriggerConditionBase)Activator.CreateInstance(type);
            condition.Init(param);
            return condition;
        }
    }
}
