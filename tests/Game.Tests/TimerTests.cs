/*
 * Checks the timer service under simulated time: one-shot timers in milliseconds, removal before
 * firing, interval ticks with surplus time, and mode timers that are dropped as a group.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TimerTests : EngineTest
    {
        [Fact]
        public void TimerFiresOnceWhenItsTimeIsUpAndARemovedOneNever()
        {
            int fired = 0, removedFired = 0;
            TimerSystem.Inst.AddTimer(1000, () => fired++);
            TimerSystem.Timer removed = TimerSystem.Inst.AddTimer(500, () => removedFired++);
            Host.RunFor(0.4f);
            TimerSystem.Inst.Remove(removed);

            // 0.4 + 0.58 = 0.98 s is still short of 1000 ms, and the next 0.04 s crosses it. The
            // 500 ms timer was removed at 0.4 s, before its time.
            Host.RunFor(0.58f);
            Assert.Equal(0, fired);
            Host.RunFor(0.04f);
            Assert.Equal(1, fired);
            Host.RunFor(2f);
            Assert.Equal(1, fired);
            Assert.Equal(0, removedFired);
        }

        [Fact]
        public void IntervalTimerTicksEachIntervalThenEndsAndModeTimersGoTogether()
        {
            int ticks = 0, ended = 0, modeFired = 0;
            TimerSystem.Timer timer = new TimerSystem.Timer { lifeTime = 3000, interval = 1000, intervalCallback = dt => ticks++, callback = () => ended++ };
            TimerSystem.Inst.AddTimer(timer);
            TimerSystem.Inst.AddModeTimer(1500, () => modeFired++);
            Host.RunFor(1.2f);
            Assert.Equal(1, ticks);
            // The 3000 ms lifetime minus the 1.2 s already run leaves 1800.
            Assert.Equal(1800, timer.surplusTime);
            // This runs at 1.2 s, before the 1500 ms mode timer is due, so it never fires.
            TimerSystem.Inst.RemoveAllModeList();

            Host.RunFor(3f);
            Assert.Equal(3, ticks);
            Assert.Equal(1, ended);
            Assert.Equal(0, modeFired);
        }
    }
}
