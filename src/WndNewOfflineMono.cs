using UnityEngine;

/// <summary>
/// Root of the offline income window (WndNewOffline).
/// </summary>
public class WndNewOfflineMono : BaseMono
{
}
