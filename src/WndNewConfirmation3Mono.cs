using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the Yes/Cancel dialog (WndNewConfirmation3).
/// </summary>
public class WndNewConfirmation3Mono : BaseMono
{
    public GameObject btnYes;
    public GameObject btnCancel;

    public Text txtYes_Language;
    public Text txtCancel_Language;
    public Text txtMessage;
}
