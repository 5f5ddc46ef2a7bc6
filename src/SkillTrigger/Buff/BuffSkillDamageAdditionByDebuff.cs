/*
 * Debuff-scaled damage buff: StartLogic builds fresh persistent and one-time additions that hold
 * the buff value as DamageByDebuff, and it increments CanUpSkillDamageByDebuff.
 */
namespace SkillTrigger.Buff
{
    public class BuffSkillDamageAdditionByDebuff : BuffPropertyBase
    {
        public BuffSkillDamageAdditionByDebuff()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            // New objects are made on each start, so a restarted buff does not reuse additions
            // from an earlier run.
            _additionOnce = new BufferAddition();
            _addition.DamageByDebuff = _buffValue;
            _additionOnce.DamageByDebuff = _buffValue;
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillDamageByDebuff]++;
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillDamageByDebuff]--;
        }
    }
}
