using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the battle ticket window (WndNewTicket).
/// </summary>
public class WndNewTicketMono : BaseMono
{
    public GameObject objClose;
    public GameObject btnAds;
    public GameObject btnDiamond;
    public GameObject btnAds_Disable;

    public Text txtTitleDesc_Langugae;
    public Text txtTitleName_Language;
    public Text txtAds_Language;
    public Text txtVideoTimes_Langugae;
    public Text txtDiamond;
}
