/*
 * Damage-reduction buff: both additions get the value, and owner state slot 14 is counted up on
 * start and down on finish, each time refreshing state.
 */
namespace SkillTrigger.Buff
{
	public class BuffDamageReduction : BuffPropertyBase
	{
		public BuffDamageReduction()
		{
		}

		public override void StartLogic()
		{
			this._addition = new BufferAddition();
			this._additionOnce = new BufferAddition();
			this._addition.DamageReductionValue = this._buffValue;
			this._additionOnce.DamageReductionValue = this._buffValue;
			this._owner.playerStateNum[14]++;
			this._owner.Base_RefreshState(false);
			base.StartLogic();
		}

		public override void Finish()
		{
			// Decrement only while positive.
			if (this._owner.playerStateNum[14] > 0)
			{
				this._owner.playerStateNum[14]--;
				this._owner.Base_RefreshState(false);
			}
			base.Finish();
		}
	}
}
