using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the rename window (WndNewChangeName).
/// </summary>
public class WndNewChangeNameMono : BaseMono
{
    public GameObject btnCancel;
    public GameObject btnOK;
    public GameObject btnAdsOK;
    public GameObject btnChange;

    public InputField inputPlayerName;
    public Button btnFlag;

    public Text titleText;

    public Image imgFlag;
}
