/*
 * Only holds Inspector-assigned references: four button objects, four texts and seven day items.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the sign-in calendar (WndNewEightDay); dayItem_1..dayItem_7 are its days.
/// </summary>
public class WndNewEightDayMono : BaseMono
{
    public GameObject objClose;
    public GameObject objGet;
    public GameObject objDoubleGet;
    public GameObject objGetDisable;

    public Text txtTitleName_Language;
    public Text txtGetDisable_Language;
    public Text txtGet_Language;
    public Text txtDoubleGet_Language;

    /// <summary>
    /// The days are seven separate fields rather than a list, so code that handles every day must
    /// name each field.
    /// </summary>
    public WndNewEightDayItemMono dayItem_1;
    public WndNewEightDayItemMono dayItem_2;
    public WndNewEightDayItemMono dayItem_3;
    public WndNewEightDayItemMono dayItem_4;
    public WndNewEightDayItemMono dayItem_5;
    public WndNewEightDayItemMono dayItem_6;
    public WndNewEightDayItemMono dayItem_7;
}
