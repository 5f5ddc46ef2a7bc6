using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the hero picker (WndNewSelect).
/// </summary>
public class WndNewSelectMono : BaseMono, IDragHandler, IEndDragHandler
{
    public GameObject btnClose;
    public GameObject btnSelect;
    public GameObject objGrid;
    public GameObject objItem;
    public GameObject objParent;
    public GameObject btnGray;

    public Text txtTitleName_Language;
    public Text txtDesc;
    public Text txtSelect_Language;
    public Text txtGray_Language;
    public Text txtDesc2;
    public Text txtHeroDesc;
    public Text txtHeroName;
    public Text txtParams_1;
    public Text txtParams_2;
    public Text txtParams_3;

    /// <summary>
    /// The carousel scrolls with a horizontal drag; letting go asks the window to snap to the hero
    /// nearest objParent.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        objGrid.GetComponent<RectTransform>().anchoredPosition += new Vector2(eventData.delta.x, 0f);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshHeroSelect);
    }
}
