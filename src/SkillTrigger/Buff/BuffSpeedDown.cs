namespace SkillTrigger.Buff
{
    /// <summary>
    /// 减速: the owner moves _buffValue slower (0.3 = 30 % off the speed multiplier) and its
    /// animation runs slow (the Slow state) while the buff lasts.
    /// </summary>
    public class BuffSpeedDown : BuffPropertyBase
    {
        public BuffSpeedDown()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.PlayerSpeedPer = -_buffValue;
            _additionOnce.PlayerSpeedPer = -_buffValue;
            _owner.playerStateNum[(int)global::PlayerState.Slow]++;
            _owner.Base_RefreshState();
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            if (_owner.playerStateNum[(int)global::PlayerState.Slow] > 0)
            {
                _owner.playerStateNum[(int)global::PlayerState.Slow]--;
            }
            _owner.Base_RefreshState();
        }
    }
}
