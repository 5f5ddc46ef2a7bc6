/*
 * Skill-cooldown buff: StartLogic puts the buff value into fresh persistent and one-time
 * additions, and Finish reverses the owner's CanUpCd count.
 */
namespace SkillTrigger.Buff
{
    public class BuffSkillCdCoolDownUp : BuffPropertyBase
    {
        public BuffSkillCdCoolDownUp()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.SkillCd = _buffValue;
            _additionOnce.SkillCd = _buffValue;
            // This is a counter, not a flag, so two overlapping buffs give 2 and ending one leaves
            // 1.
            _owner.playerStateNum[(int)PropertyIndex.CanUpCd]++;
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            _owner.playerStateNum[(int)PropertyIndex.CanUpCd]--;
        }
    }
}
