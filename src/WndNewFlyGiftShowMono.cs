using UnityEngine;

/// <summary>
/// Inspector references of the floating airdrop icon (WndNewFlyGiftShow).
/// </summary>
public class WndNewFlyGiftShowMono : BaseMono
{
    public GameObject clickObj;
}
