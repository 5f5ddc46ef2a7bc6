using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the result windows, shared by WndNewResult (battle) and WndNewResult2
/// (endless). scorNum_01..03 are the three score digit wheels (their MeshRenderer texture scrolls).
/// </summary>
public class WndNewResultMono : BaseMono
{
    public GameObject objReturn;
    public GameObject objBack;
    public GameObject objAdsToLottery;
    public GameObject objAdsToLuck;
    public GameObject objLuckRoot;
    public GameObject scorNum_01;
    public GameObject objLuckFireworks;
    public GameObject objRankPanel;
    public GameObject objPanelTips;
    public GameObject objTipsForFirst;
    public GameObject objGrid;
    public GameObject objItem;
    public GameObject objLuckEffect_Root1;
    public GameObject objLuckEffect_Root2;
    public GameObject scorNum_02;
    public GameObject scorNum_03;

    public Text txtRankNum;
    public Text txtRank_Language;
    public Text txtReturnName_Language;
    public Text txtBack_Language;
    public Text txtTipsNum;
    public Text txtRankName;
    public Text txtDiamondValue;
    public Text txtGoldValue;

    public Image imgIcon_L;
    public Image imgIcon_R;
    public Image imgIcon_M;
    public Image imgLuckSlider;

    public Animation objItemAni;
}
