/*
 * Only holds Inspector-assigned references: twelve step objects, twelve step buttons, eleven
 * texts, four images and four Animation components. It has no logic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the newbie tutorial panel (WndNewbiePanel): one object and one button per
/// step.
/// </summary>
public class WndNewbieMono : BaseMono
{
    public GameObject Step1Btn;
    public GameObject Step2Btn;
    public GameObject Step3Btn;
    public GameObject Step4Btn;
    /// <summary>
    /// Buttons for steps 1 to 4 end in Btn and later ones in _btn, and code must use each spelling
    /// as it stands.
    /// </summary>
    public GameObject Step5_btn;
    public GameObject Step5;
    /// <summary>
    /// Steps are declared out of numeric order. The Inspector lists them in this declaration order,
    /// but code reads them by name, so the order has no effect at run time.
    /// </summary>
    public GameObject Step8;
    public GameObject Step6_btn;
    public GameObject Step6;
    public GameObject Step7;
    public GameObject Step7_btn;
    public GameObject Step8_btn;
    public GameObject Step9_btn;
    public GameObject Step9;
    public GameObject Step10;
    public GameObject Step10_btn;
    public GameObject Step11_btn;
    public GameObject Step12;
    public GameObject Step11;
    public GameObject Step12_btn;
    public GameObject Step1;
    public GameObject Step2;
    public GameObject Step3;
    public GameObject Step4;

    public Text Step1StartTxt;
    public Text Step1Tips;
    public Text Step2Tips;
    public Text Step4StartTxt;
    public Text Step4Records;
    public Text Step4Tips;
    public Text RankTxt;
    public Text BuyPrice;
    public Text txtRankName;
    public Text txtPlayerName;
    public Text txtPlayerLevelUpFill;

    public Image BuyIcon;
    public Image imgRankBg;
    public Image imgRankIcon;
    public Image imgPlayerLevelUpFill;

    public Animation Anim1;
    public Animation Anim2;
    public Animation Anim3;
    public Animation Anim4;
}
