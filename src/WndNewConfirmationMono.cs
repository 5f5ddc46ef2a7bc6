using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the OK dialog, shared by WndNewConfirmation and WndNewConfirmation2.
/// </summary>
public class WndNewConfirmationMono : BaseMono
{
    public GameObject btnClose;
    public GameObject objCloseBg;
    public GameObject btnOK;

    public Text txtOK_Language;
    public Text txtMessage;
}
