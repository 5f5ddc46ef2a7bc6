namespace AI
{
    /// <summary>
    /// Met while the skill named by the parameter is out of cooldown.
    /// </summary>
    public class ConditionSkillReady : ConditionBase
    {
        public ConditionSkillReady(string param) : base(param)
        {
        }

        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            return !ctrl.SkillComponent.InSkillCD(_param);
        }
    }
}
