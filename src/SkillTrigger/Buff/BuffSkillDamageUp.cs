/*
 * Skill damage buff: SkillDamagePer in both additions takes the buff value, and the owner's
 * CanUpSkillDamage count goes up on start and down on finish.
 */
namespace SkillTrigger.Buff
{
    public class BuffSkillDamageUp : BuffPropertyBase
    {
        public BuffSkillDamageUp()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.SkillDamagePer = _buffValue;
            _additionOnce.SkillDamagePer = _buffValue;
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillDamage]++;
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            // This decrement pairs with the increment in StartLogic; calling Finish without a
            // prior start would push the count below where it began.
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillDamage]--;
        }
    }
}
