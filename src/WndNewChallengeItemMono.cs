using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tier row of the challenge window. itemIndex is the tier (1..5), itemValue the diamonds it pays.
/// </summary>
public class WndNewChallengeItemMono : BaseMono
{
    public int itemValue;
    public int itemIndex;

    public GameObject objGet;
    public GameObject objDoubleGet;
    public GameObject objGray;
    public GameObject objHadGet;
    public GameObject objItemToggle;
    public GameObject objItemToggleFx;

    public Text txtItemName;
    public Text txtGetCurrency;
    public Text txtGrayCurrency;
}
