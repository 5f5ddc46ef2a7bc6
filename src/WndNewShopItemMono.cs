/*
 * Only holds Inspector-assigned references for one row: five button or state objects, seven texts
 * and the icon image. Showing and hiding them is left to the code that fills the row.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero row of the shop.
/// </summary>
public class WndNewShopItemMono : BaseMono
{
    public GameObject btnAds;
    public GameObject btnGold;
    public GameObject btnDiamond;
    public GameObject objDiscount;
    public GameObject objGray;

    public Text txtGray_Language;
    public Text txtDiscountDesc;
    public Text txtDiscountPrice;
    public Text txtItemLvl;
    public Text txtItemName;
    public Text txtDiamondPrice;
    public Text txtGoldPrice;

    public Image imgItemIcon;
}
