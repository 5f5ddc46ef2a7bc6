using UnityEngine;

/// <summary>
/// Root of the plain wait windows WndNewWait2 and WndNewWait3.
/// </summary>
public class WndNewWaitMono2 : BaseMono
{
}
