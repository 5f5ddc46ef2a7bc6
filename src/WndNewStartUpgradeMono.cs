using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the start-of-battle hero upgrade offer (WndNewStartUpgrade).
/// </summary>
public class WndNewStartUpgradeMono : BaseMono
{
    public GameObject objClose;
    public GameObject objAds;

    public Text heroName;
    public Text herolvl;
    public Text heroPercent_1;
    public Text heroPercent_2;
    public Text heroPercent_3;

    public Image heroIcon;
}
