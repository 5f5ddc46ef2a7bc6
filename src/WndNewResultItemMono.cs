using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One place row of the battle result list.
/// </summary>
public class WndNewResultItemMono : BaseMono
{
    public GameObject objRank_1;
    public GameObject objRank_2;
    public GameObject objRank_3;
    public GameObject objToggle;

    public Text txtOtherRankNum;
    public Text txtPlayerName;
    public Text txtAddRank;

    public Image imgFlag;
}
