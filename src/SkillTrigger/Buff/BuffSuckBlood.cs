/*
 * Life-steal buff: SuckBlood in both additions holds the buff value, and the owner's SuckBlood
 * state count goes up on start and down on finish.
 */
namespace SkillTrigger.Buff
{
    public class BuffSuckBlood : BuffPropertyBase
    {
        public BuffSuckBlood()
        {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.SuckBlood = _buffValue;
            _additionOnce.SuckBlood = _buffValue;
            // This one indexes playerStateNum by SuckBlood itself rather than by a CanUp entry.
            _owner.playerStateNum[(int)PropertyIndex.SuckBlood]++;
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            _owner.playerStateNum[(int)PropertyIndex.SuckBlood]--;
        }
    }
}
