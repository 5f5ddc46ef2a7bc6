using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the shop (WndNewShop): the hero and privilege tabs with their grids and row
/// prefabs.
/// </summary>
public class WndNewShopMono : BaseMono
{
    public GameObject btnClose;
    public GameObject objToggle_1;
    public GameObject objToggle_2;
    public GameObject objScrollHero;
    public GameObject objScrollPrivilege;
    public GameObject objToggleBg_1;
    public GameObject objToggleBg_2;
    public GameObject reddotObj;
    public GameObject objGridHero;
    public GameObject objItemHero;
    public GameObject objGridPrivilege;
    public GameObject objItemPrivilege;

    public Text txtTitleName_Language;
    public Text txtHero_Language;
    public Text txtPrivilege_Language;
}
