using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the airdrop pack window (WndNewFlyGift).
/// </summary>
public class WndNewFlyGiftMono : BaseMono
{
    public GameObject closeObj;
    public GameObject castObj;
    public GameObject showVideoObj;

    public Text textDescription;
    public Text textTitle;
    public Text textButton;
    public Text textDiamond;
}
