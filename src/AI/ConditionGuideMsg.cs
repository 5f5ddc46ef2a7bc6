namespace AI
{
    /// <summary>
    /// Met while the AI component's guide message equals the parameter.
    /// </summary>
    public class ConditionGuideMsg : ConditionBase
    {
        private int _msg;

        public ConditionGuideMsg(string param) : base(param)
        {
            _msg = ValueParseTool.ToInt(param);
        }

        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            return ctrl.AiComponent.ReceiveGuideMsg == _msg;
        }
    }
}
