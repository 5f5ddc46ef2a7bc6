using UnityEngine;

/// <summary>
/// Prize multiplier of the lottery. The multiplier is the one the wheel keeps
/// (WndNewLottery3.RewardMultiple, in PlayerPrefs); nothing else is stored here. MgrNewUI.Init does
/// not bind this window, so its calls work on the wheel window, not on a root of their own.
/// </summary>
public class WndNewLottery2Multiple : BaseWndSingleton<WndNewLottery2Multiple, WndNewLottery2MultipleMono>
{
    /// <summary>
    /// The held multiplier as a prize scale. None held (0) counts as 1, as in the wheel's own
    /// grants.
    /// </summary>
    public static float GetMultipleFloat()
    {
        return Mathf.Max(WndNewLottery3.RewardMultiple, 1);
    }

    /// <summary>
    /// Brings the wheel's spin count and its ten-spin level bars up to date (with the daily reset).
    /// </summary>
    public static void UpdateLevel()
    {
        BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.OnRefreshAdsRewardCount();
    }

    /// <summary>
    /// Shows the held multiplier on the wheel.
    /// </summary>
    public void Refresh()
    {
        BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.RefreshMultiple();
    }
}
