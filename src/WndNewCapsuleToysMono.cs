using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the daily capsule/egg draw (WndNewCapsuleToys). eggAni takes the "Start"
/// trigger.
/// </summary>
public class WndNewCapsuleToysMono : BaseMono
{
    public GameObject btnClose;
    public GameObject btnAds;
    public GameObject btnAds_Free;
    public GameObject btnRewardGet;
    public GameObject btnRewardRoot;
    public GameObject btnAds_Disable;
    public GameObject greenLight;
    public GameObject blueLight;
    public GameObject purpleLight;
    public GameObject critRewardRoot;
    public GameObject redDotObj;

    public Text text_RecoverTime;
    public Text text_TodayTimes;
    public Text text_RewardDes;

    public Image rewardImage;

    public Animator eggAni;
}
