namespace AI
{
    /// <summary>
    /// Met while the fighter's lava flag equals the parameter ("1" on lava, "0" off it).
    /// </summary>
    public class ConditionInUnsafeArea : ConditionBase
    {
        public ConditionInUnsafeArea(string param) : base(param)
        {
        }

        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            return ctrl.InUnsafeArea == (_param == "1");
        }
    }
}
