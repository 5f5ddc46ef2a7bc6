using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero cell of the hero picker.
/// </summary>
public class WndNewSelectItemMono : BaseMono
{
    public GameObject objLock;

    public Text txtHeroLvl;

    public Image imgHeroIcon;
}
