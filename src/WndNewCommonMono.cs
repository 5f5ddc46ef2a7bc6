using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the top bar (WndNewCommon): energy, start buff, auto merge, the 3D hero and
/// its camera. tranpTime is the camera turn time in milliseconds.
/// </summary>
public class WndNewCommonMono : BaseMono
{
    public int tranpTime;

    public GameObject addEnergyBtn;
    public GameObject startbuffBtn;
    public GameObject autoCombineBtn;
    public GameObject StartBuffSmallObj;
    public GameObject StartBuffSmallObj_Icon1;
    public GameObject StartBuffSmallObj_Icon2;
    public GameObject StartBuffSmallObj_Icon3;
    public GameObject startBuffCountDown_Root;
    public GameObject startBuff_Reddot;
    public GameObject objHeroParanct;
    public GameObject obj3DCamera;
    public GameObject CatchwordObj;
    public GameObject autoCombineName_Root;
    public GameObject autoCombineText_Root;
    public GameObject autoCombineTip_Root;
    public GameObject objNewHeroEffect;

    public Text energyCount;
    public Text nowRecoverTimeCount;
    public Text startBuffCountDown_Text;
    public Text heroCatchwordText;
    public Text txtModelName;
    public Text autoCombineText;
}
