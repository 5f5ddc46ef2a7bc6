/*
 * Skill-critical buff: both additions carry the buff value as SkillCriticalPer, and the
 * CanUpSkillCritical count rises on start and falls on finish.
 */
namespace SkillTrigger.Buff
{
    public class BuffSkillCriticalUp : BuffPropertyBase
    {
        public BuffSkillCriticalUp()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.SkillCriticalPer = _buffValue;
            _additionOnce.SkillCriticalPer = _buffValue;
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillCritical]++;
            // Called last, so the base start runs with the additions already filled in.
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            _owner.playerStateNum[(int)PropertyIndex.CanUpSkillCritical]--;
        }
    }
}
