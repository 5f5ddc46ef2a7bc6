/// <summary>
/// Rank reward window. MgrNewUI.Init binds it to its root; it has no behaviour beyond the base
/// window.
/// </summary>
public class WndNewRankReward : BaseWndSingleton<WndNewRankReward, WndNewRankRewardMono>
{
}
