using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the wings picker (WndNewWingsSelect).
/// </summary>
public class WndNewWingsSelectMono : BaseMono, IDragHandler, IEndDragHandler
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

    /// <summary>
    /// The carousel scrolls with a horizontal drag; letting go asks the window to snap to the wing
    /// nearest objParent.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        objGrid.GetComponent<RectTransform>().anchoredPosition += new Vector2(eventData.delta.x, 0f);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshWingsSelect);
    }
}
