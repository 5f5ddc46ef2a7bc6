using UnityEngine;

/// <summary>
/// Root of the battle frame-rate display.
/// </summary>
public class WndFpsMono : BaseMono
{
}
