using UnityEngine;

/// <summary>
/// Root of the player level-up window (WndNewLevelUp).
/// </summary>
public class WndNewLevelUpMono : BaseMono
{
}
