/*
 * Enlarges the owner's skills by raising AddSkillSize by _buffValue per stack through
 * BuffPropertyBase.
 */
namespace SkillTrigger.Buff
{
    /// <summary>
    /// 表现大小
    /// </summary>
    public class BuffFxScale : BuffPropertyBase
    {
        public BuffFxScale() {
        }

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.AddSkillSize = _buffValue;//表现大小增加_buffValue
            _additionOnce.AddSkillSize = _buffValue;

            // This refresh runs before base.StartLogic has added _addition to the owner's
            // TotalAddition.
            _owner.Base_RefreshState();
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
        }
    }
}
