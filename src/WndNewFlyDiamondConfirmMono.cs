using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the floating-diamond claim dialog (WndNewFlyDiamondConfirm).
/// </summary>
public class WndNewFlyDiamondConfirmMono : BaseMono
{
    public GameObject btnClose;
    public GameObject btnAds;

    public Text des;
}
