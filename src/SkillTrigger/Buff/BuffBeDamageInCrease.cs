/*
 * Buff that puts its value into both additions as a be-damage increase and counts itself in owner
 * state slot 19, refreshing state each time that count changes.
 */
namespace SkillTrigger.Buff
{
	public class BuffBeDamageInCrease : BuffPropertyBase
	{
		public BuffBeDamageInCrease()
		{
		}

		public override void StartLogic()
		{
			this._addition = new BufferAddition();
			this._additionOnce = new BufferAddition();
			this._addition.BeDamageInCreaseValue = this._buffValue;
			this._additionOnce.BeDamageInCreaseValue = this._buffValue;
			this._owner.playerStateNum[19]++;
			this._owner.Base_RefreshState(false);
			base.StartLogic();
		}

		public override void Finish()
		{
			// Guard keeps the shared counter from going negative.
			if (this._owner.playerStateNum[19] > 0)
			{
				this._owner.playerStateNum[19]--;
				this._owner.Base_RefreshState(false);
			}
			base.Finish();
		}
	}
}
