using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the ad-for-auto-merge offer (WndNewAutoCombine).
/// </summary>
public class WndNewAutoCombineMono : BaseMono
{
    public GameObject closeObj;
    public GameObject adsObj;

    public Text autoDes;
}
