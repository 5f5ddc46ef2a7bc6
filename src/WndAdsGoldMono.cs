/*
 * Inspector references for the ad-gold window: its ads and close buttons and its amount text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndAdsGoldMono : BaseMono
{
    public GameObject btnAds;
    public GameObject btnClose;
    public Text textNum;
}
