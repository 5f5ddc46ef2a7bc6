/*
 * When the buff starts, it asks the owner's buff manager to remove all debuffs.
 */
namespace SkillTrigger.Buff
{
    public class BuffRemoveDebuff : BuffBase
    {
        public BuffRemoveDebuff()
        {
        }

        public override void StartLogic()
        {
            _owner.BuffManager.RemoveAllDebuff();
        }
    }
}
