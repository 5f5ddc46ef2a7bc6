using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the challenge window (WndNewChallenge); item_1..item_5 are its tier rows.
/// </summary>
public class WndNewChallengeMono : BaseMono
{
    public GameObject btnClose;
    public GameObject btnBattle;
    public GameObject btnAds;
    public GameObject btnDisable;

    public Text txtBattleName;
    public Text txtAdsName;
    public Text txtDisableName;
    public Text txtCloseName;
    public Text txtTips;

    public WndNewChallengeItemMono item_1;
    public WndNewChallengeItemMono item_2;
    public WndNewChallengeItemMono item_3;
    public WndNewChallengeItemMono item_4;
    public WndNewChallengeItemMono item_5;
}
