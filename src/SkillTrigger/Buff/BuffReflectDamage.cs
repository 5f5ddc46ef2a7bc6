/*
 * Reflect-damage buff that stores its value in both additions and counts itself in owner state
 * slot 35, without calling a state refresh.
 */
namespace SkillTrigger.Buff
{
	public class BuffReflectDamage : BuffPropertyBase
	{
		public BuffReflectDamage()
		{
		}

		public override void StartLogic()
		{
			this._addition = new BufferAddition();
			this._additionOnce = new BufferAddition();
			this._addition.ReflectDamage = this._buffValue;
			this._additionOnce.ReflectDamage = this._buffValue;
			this._owner.playerStateNum[35]++;
			base.StartLogic();
		}

		public override void Finish()
		{
			// Guard keeps the count from going negative.
			if (this._owner.playerStateNum[35] > 0)
			{
				this._owner.playerStateNum[35]--;
			}
			base.Finish();
		}
	}
}
