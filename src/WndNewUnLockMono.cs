using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the new-hero window (WndNewUnLock); objParent holds the hero model.
/// </summary>
public class WndNewUnLockMono : BaseMono
{
    public GameObject objOK;
    public GameObject objAds;
    public GameObject objParent;

    public Text txtTitleName;
    public Text txtOK_Language;
    public Text txtItemName;
    public Text txtItemDesc;
    public Text txtItemParam_1;
    public Text txtItemParam_2;
    public Text txtItemParam_3;
    public Text txtAdsReward;
}
