using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the floating diamond box (WndNewFlyDiamondBox); r2d is the body that bounces
/// between the walls.
/// </summary>
public class WndNewFlyDiamondBoxMono : BaseMono
{
    public GameObject clickObj;
    public GameObject wallRoot;

    public Text diamondCount;

    public Rigidbody2D r2d;
}
