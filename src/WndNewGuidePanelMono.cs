using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the guide battle panel (WndNewGuidePanel). The window runs its room
/// coroutine on this component.
/// </summary>
public class WndNewGuidePanelMono : BaseMono
{
    public GameObject CloseBtn;
    public GameObject ExitBtn;
    public GameObject GuideTxtObj;
    public GameObject CountDownObj;
    public GameObject TipsObj;

    public Text CloseBtnTxt;
    public Text TitleTxt;
    public Text TipsTxt;
    public Text TxtCountDownTime;
}
