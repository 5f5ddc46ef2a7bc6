/*
 * Only holds Inspector-assigned references: three buttons, eight texts and two hero icons. The _1
 * and _2 fields form two matching sets of name, level and icon.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the hero upgrade offer (WndNewUpgrade).
/// </summary>
public class WndNewUpgradeMono : BaseMono
{
    public GameObject objClose;
    public GameObject btnAds;
    public GameObject btnDiamond;

    public Text txtTitleDesc_Language;
    public Text txtTitleName_Language;
    public Text txtAds_Language;
    public Text txtDiamon;
    public Text txtHeroName_1;
    public Text txtHeroLvl_1;
    public Text txtHeroName_2;
    public Text txtHeroLvl_2;

    public Image imgHeroIcon_1;
    public Image imgHeroIcon_2;
}
