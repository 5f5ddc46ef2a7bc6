/*
 * Only holds Inspector-assigned references: four button objects and six texts. Nothing here links
 * a _1 or _2 text to its button, so that pairing depends on the prefab wiring.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the battle-mode picker (WndNewBattle).
/// </summary>
public class WndNewBattleMono : BaseMono
{
    public GameObject objBtn_Back;
    public GameObject objBtn_Question;
    public GameObject objBtn_1;
    public GameObject objBtn_2;

    public Text txtBtn_Name_1_Language;
    public Text txtBtn_1_Language;
    public Text txtBtn_Desc_1_Language;
    public Text txtBtn_Name_2_Language;
    public Text txtBtn_2_Language;
    public Text txtBtn_Desc_2_Language;
}
