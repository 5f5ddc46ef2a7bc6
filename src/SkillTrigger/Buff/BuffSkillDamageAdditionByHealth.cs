/*
 * Health-scaled damage buff with the same flow as its siblings: DamageByHealth gets the buff value
 * in both additions, and CanUpSkillDamageByHealth is counted up on start.
 */
namespace SkillTrigger.Buff
{
    public class BuffSkillDamageAdditionByHealth : BuffPropertyBase
    {
        public BuffSkillDamageAdditionByHealth()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.DamageByHealth = _buffValue;
            _additionOnce.DamageByHealth = _buffValue;
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillDamageByHealth]++;
            base.StartLogic();
        }

        public override void Finish()
        {
            // Base cleanup runs before the counter drops, the reverse of the order in StartLogic.
            base.Finish();
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillDamageByHealth]--;
        }
    }
}
