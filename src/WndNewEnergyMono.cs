using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the energy top-up window (WndNewEnergy).
/// </summary>
public class WndNewEnergyMono : BaseMono
{
    public GameObject btnClose;
    public GameObject diamondBtn;
    public GameObject videoBtn;
    public GameObject videoBtn_Disable;

    public Text videoTimesText;
    public Text videoGetText;
    public Text diamondGetText;
    public Text diamondCastText;
}
