/*
 * Exp-speed buff that stores its value in both additions and counts itself in owner state slot 30
 * without refreshing state.
 */
namespace SkillTrigger.Buff
{
	public class BuffExpSpeedUp : BuffPropertyBase
	{
		public BuffExpSpeedUp()
		{
		}

		public override void StartLogic()
		{
			this._addition = new BufferAddition();
			this._additionOnce = new BufferAddition();
			this._addition.ExpSpeed = this._buffValue;
			this._additionOnce.ExpSpeed = this._buffValue;
			this._owner.playerStateNum[30]++;
			base.StartLogic();
		}

		public override void Finish()
		{
			// Base cleanup runs before the counter is lowered.
			base.Finish();
			this._owner.playerStateNum[30]--;
		}
	}
}
