using UnityEngine;

/// <summary>
/// Guide step 2 on the main menu: a mask telling the player to drag one hero onto the other. While
/// it is up, a pet cannot be deleted. The first merge ends the step (guide level 3).
/// </summary>
public class CombineGuideLogic : MonoBehaviour
{
    public GameObject ImageMask;

    public void Show()
    {
        CommonFunction.SetObjActive(ImageMask, true);
    }

    public void Hide()
    {
        CommonFunction.SetObjActive(ImageMask, false);
        GameDataManager.HandGuideLevel = 3;
    }
}
