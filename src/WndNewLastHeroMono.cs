using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the hero confirm dialog (WndNewLastHero).
/// </summary>
public class WndNewLastHeroMono : BaseMono
{
    public GameObject objClose;
    public GameObject btnCancel;
    public GameObject btnOK;

    public Text txtHeroName;
    public Text txtHeroLvl;

    public Image imgHeroIcon;
}
