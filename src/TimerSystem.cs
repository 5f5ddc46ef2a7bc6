/*
 * Keeps two lists of Timer objects and advances them once per frame. Inst creates the hosting
 * GameObject on first use. AddTimer and AddModeTimer reset a timer's counters through Begin and
 * append it to the general or the mode list. Update turns the frame time into whole milliseconds
 * and passes it to Tick for each list. Tick moves elapsedTime toward lifeTime, fires
 * intervalCallback once per interval boundary crossed, and removes the timer before firing
 * callback at the end of its life. Remove and RemoveAllModeList drop timers without firing
 * anything.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Millisecond timers ticked by the frame loop. A timer runs its interval callback every interval
/// and its callback when its life ends. Mode timers belong to the current battle mode and are
/// dropped together by RemoveAllModeList. The timers live in the scene that made them and go with it.
/// </summary>
public class TimerSystem : MonoBehaviour
{
    public class Timer
    {
        public int lifeTime;
        public int interval;
        public Callback<int> intervalCallback;
        public Callback callback;
        public int surplusTime;
        public int elapsedTime;
    }

    private static TimerSystem _inst;
    private List<Timer> _timerList = new List<Timer>();
    private List<Timer> _modeTimerList = new List<Timer>();

    public static TimerSystem Inst
    {
        get
        {
            // Unity's null check also treats a destroyed instance as null, so after the old
            // TimerSystem is destroyed a fresh one is created with empty lists.
            if (_inst == null)
            {
                GameObject go = new GameObject("TimerSystem");
                _inst = go.AddComponent<TimerSystem>();
            }
            return _inst;
        }
    }

    public Timer AddTimer(int _ms, Callback _callback)
    {
        return AddTimer(new Timer { lifeTime = _ms, callback = _callback });
    }

    public Timer AddTimer(Timer _timer)
    {
        // Begin resets the counters, so a Timer that has already run can be added again and starts
        // from zero.
        Begin(_timer);
        _timerList.Add(_timer);
        return _timer;
    }

    public Timer AddModeTimer(int _ms, Callback _callback)
    {
        return AddModeTimer(new Timer { lifeTime = _ms, callback = _callback });
    }

    public Timer AddModeTimer(Timer _timer)
    {
        Begin(_timer);
        _modeTimerList.Add(_timer);
        return _timer;
    }

    public void Remove(Timer _timer)
    {
        _timerList.Remove(_timer);
        _modeTimerList.Remove(_timer);
    }

    public void RemoveAllModeList()
    {
        _modeTimerList.Clear();
    }

    private void Begin(Timer _timer)
    {
        _timer.elapsedTime = 0;
        _timer.surplusTime = _timer.lifeTime;
    }

    private void Update()
    {
        // Each frame is rounded to whole milliseconds, so a 16.6 ms frame counts as 17.
        // Time.deltaTime scales with Time.timeScale, so timers stop while timeScale is 0.
        int _delta = Mathf.RoundToInt(Time.deltaTime * 1000f);
        Tick(_timerList, _delta);
        Tick(_modeTimerList, _delta);
    }

    private void Tick(List<Timer> _list, int _delta)
    {
        // Iterates over a copy so callbacks may add or remove timers. The Contains check skips
        // timers removed earlier in the same pass.
        foreach (Timer timer in _list.ToArray())
        {
            if (!_list.Contains(timer))
            {
                continue;
            }
            int _before = timer.elapsedTime;
            timer.elapsedTime = Mathf.Min(timer.lifeTime, _before + _delta);
            timer.surplusTime = timer.lifeTime - timer.elapsedTime;
            if (timer.interval > 0)
            {
                // Counts interval boundaries crossed this frame. With interval 100 and elapsedTime
                // going from 250 to 420, i takes the values 2 and 3, so intervalCallback runs
                // twice. Its argument is always the interval, and the loop stops once a callback
                // removes the timer.
                for (int i = _before / timer.interval; i < timer.elapsedTime / timer.interval && _list.Contains(timer); i++)
                {
                    if (timer.intervalCallback != null) timer.intervalCallback(timer.interval);
                }
            }
            // The timer is removed first and the removal must succeed, so a timer removed by its
            // own interval callback never fires callback, and callback may re-add the same Timer.
            // A lifeTime of 0 fires on the next frame.
            if (timer.elapsedTime >= timer.lifeTime && _list.Remove(timer) && timer.callback != null)
            {
                timer.callback();
            }
        }
    }
}
