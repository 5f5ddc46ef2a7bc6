using UnityEngine;

/// <summary>
/// Root of the rank reward window (WndNewRankReward).
/// </summary>
public class WndNewRankRewardMono : BaseMono
{
}
