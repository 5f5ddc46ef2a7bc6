using UnityEngine;

/// <summary>
/// Inspector references of the main menu (WndNewMain) that other scripts read: the delete button, the
/// egg button and the merge effects. The same object carries the CombineGuideLogic component.
/// </summary>
public class WndNewMainMono : BaseMono
{
    public GameObject btnDelete;
    public GameObject btnDeleteSelect;
    public GameObject deleteModelEffect;
    public GameObject objDeleteParentEffect;
    public GameObject UpAniResultSHine;
    public GameObject btnEgg;

    public UpAniMono upAniMono;
}
