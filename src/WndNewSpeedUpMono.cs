/*
 * Only holds Inspector-assigned references: four objects, seven texts and two images. It has no
 * logic, so any update to them comes from whoever holds this component.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the speed-up window (WndNewSpeedUp).
/// </summary>
public class WndNewSpeedUpMono : BaseMono
{
    public GameObject closeButton;
    public GameObject castButton;
    public GameObject videoButton;
    public GameObject _5xEffectObj;

    public Text textMidContent_1;
    public Text textContent;
    public Text txtAds_Language;
    public Text textTime;
    public Text title;
    public Text textMidContent_2;
    public Text txtDiamond;

    public Image sliderImage;
    public Image bgImage;
}
