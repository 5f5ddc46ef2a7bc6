using UnityEngine;

/// <summary>
/// Root of the rank window (WndNewRank).
/// </summary>
public class WndNewRankMono : BaseMono
{
}
