using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the wings picker (WndNewWingsSelect).
/// </summary>
public class WndNewWingsSelectMono : BaseMono
{
    public GameObject btnClose;
    public GameObject btnSelect;
    public GameObject btnVideo;
    public GameObject btnDiamond;
    public GameObject btnGold;
    public GameObject objGrid;
    public GameObject objItem;
    public GameObject objParent;
    public GameObject btnSelect_Disable;
    public GameObject inUseTextObj;

    public Text wingsNameText;
    public Text wingsBuffText;
    public Text conditionText;
    public Text wingsCoinText;
    public Text wingsDiamondText;
}
