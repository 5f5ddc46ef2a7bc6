/*
 * Checks that BufferTotalAddition sums the buffs added to it, holds each field within a range, and
 * recomputes the total when one buff is removed.
 */
using SkillTrigger.Buff;
using Xunit;

namespace Game.Tests
{
    public class BuffTotalTests
    {
        [Fact]
        public void TotalIsTheClampedSumOfTheBuffsStillApplied()
        {
            BufferTotalAddition total = new BufferTotalAddition();
            BufferAddition slow = new BufferAddition { PlayerSpeedPer = -0.6f, SkillCriticalPer = 0.2f };
            BufferAddition slower = new BufferAddition { PlayerSpeedPer = -0.6f, SkillCriticalPer = 0.2f, SkillCd = 0.5f };

            total.AddProperty(slow);
            total.AddProperty(slower);
            // The speed values fit a factor of 1 less each slowdown with a floor of 0.1: 1 - 1.2
            // is held at 0.1, and 1 - 0.6 gives 0.4. The critical values fit a sum capped at 0.25:
            // 0.4 is held at the cap, while 0.2 is not.
            Assert.Equal(0.1f, total.Add.PlayerSpeedPer, 3);
            Assert.Equal(0.25f, total.Add.SkillCriticalPer, 3);
            Assert.Equal(0.5f, total.Add.SkillCd, 3);

            total.RemoveProperty(slower, true);
            Assert.Equal(0.4f, total.Add.PlayerSpeedPer, 3);
            Assert.Equal(0.2f, total.Add.SkillCriticalPer, 3);
            Assert.Equal(0f, total.Add.SkillCd, 3);
        }
    }
}
