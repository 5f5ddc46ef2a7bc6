using UnityEngine;

/// <summary>
/// Root of the battle combo window (WndCombo).
/// </summary>
public class WndComboMono : BaseMono
{
}
