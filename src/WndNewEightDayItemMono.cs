using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the sign-in calendar. itemId is the day (1..7).
/// </summary>
public class WndNewEightDayItemMono : BaseMono
{
    public int itemId;

    public GameObject objItemHadGet;
    public GameObject objToggleSign;
    public GameObject objMask;
    public GameObject objWing;
    public GameObject objMask_Name;

    public Text txtItemCount;
    public Text txtItemHadGet_Language;
    public Text txtItemName;

    public Image imgItemIcon;
}
