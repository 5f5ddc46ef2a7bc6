/*
 * Only holds Inspector-assigned references for one shop row: four state objects and seven texts.
 * Which object is shown for which state is decided by the code that fills the row.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One privilege row of the shop.
/// </summary>
public class WndNewShopItem2Mono : BaseMono
{
    public GameObject btnGold;
    public GameObject objGray;
    public GameObject objHad;
    public GameObject btnGold_Disable;

    public Text txtGray_Language;
    public Text txtHad_Language;
    public Text txtItemName;
    public Text txtItemDesc;
    public Text txtItemIncome;
    public Text txtGoldPrice;
    public Text txtGoldPrice_Disable;
}
