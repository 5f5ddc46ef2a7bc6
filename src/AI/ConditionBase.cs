namespace AI
{
    /// <summary>
    /// A condition of an AI entry, made by AIHelper.GetCondition from its id and parameter.
    /// </summary>
    public abstract class ConditionBase
    {
        protected string _param;

        public ConditionBase(string param)
        {
            _param = param;
        }

        public abstract bool CheckCondition(CharacterBaseCtrl ctrl);
    }
}
