/*
 * Only holds Inspector-assigned references, three of each kind, one per tier: a diamond button, a
 * gray object, two diamond texts and a gold text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the diamond-for-gold shop (WndNewTimeShop), three tiers.
/// </summary>
public class WndNewTimeShopMono : BaseMono
{
    public GameObject objClose;
    public GameObject objDiamond_1;
    public GameObject objDiamond_2;
    public GameObject objDiamond_3;
    public GameObject objGray_1;
    public GameObject objGray_2;
    public GameObject objGray_3;

    /// <summary>
    /// The field names are spelled txtDiamonVlue_ and txtDiamonGrayValue_ and must be used exactly;
    /// renaming them breaks the links Unity stored by name.
    /// </summary>
    public Text txtDiamonVlue_1;
    public Text txtDiamonGrayValue_1;
    public Text txtDiamonVlue_2;
    public Text txtDiamonGrayValue_2;
    public Text txtDiamonVlue_3;
    public Text txtDiamonGrayValue_3;
    public Text txtGoldValue_1;
    public Text txtGoldValue_2;
    public Text txtGoldValue_3;
}
