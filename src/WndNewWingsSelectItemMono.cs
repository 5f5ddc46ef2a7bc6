using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One wing cell of the wings picker; modelRoot holds the wing model.
/// </summary>
public class WndNewWingsSelectItemMono : BaseMono
{
    public GameObject objLock;
    public GameObject modelRoot;

    public Image imgHeroIcon;
}
