using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle HUD references that MyGameManager hands out (MyGameMgr_Extensions): the lava modes' time
/// panel, alive count and drop clock, and the newbie guide's text and end banner.
/// </summary>
public class MyGameMgr_Extensions_Hud : MonoBehaviour
{
    public static MyGameMgr_Extensions_Hud instance;

    public GameObject NewModeTimeObj;
    public Text AliveCountText;
    public Text WarlockTimeText;
    public Text GuideText;
    public GameObject GuideEndObj;

    private void Awake()
    {
        instance = this;
    }
}
