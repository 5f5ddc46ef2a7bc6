/*
 * Holds the scene references for the chance window: close button, title text and the six row
 * components wrapped at init.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewChanceMono : BaseMono
{
    public GameObject btnClose;
    public Text txtTitle;
    public WndNewChanceItemMono item_1;
    public WndNewChanceItemMono item_2;
    public WndNewChanceItemMono item_3;
    public WndNewChanceItemMono item_4;
    public WndNewChanceItemMono item_5;
    public WndNewChanceItemMono item_6;
}
