using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the start-of-battle buff offer (WndNewStartBuff).
/// </summary>
public class WndNewStartBuffMono : BaseMono
{
    public GameObject objClose;
    public GameObject objAds;
    public GameObject objAds_Disable;
    public GameObject startbuff_01_icon;
    public GameObject startbuff_02_icon;
    public GameObject startbuff_03_icon;

    public Text TimesText;
    public Text txtGetDiamondCount;
    public Text objAds_Disable_CountDown;
}
