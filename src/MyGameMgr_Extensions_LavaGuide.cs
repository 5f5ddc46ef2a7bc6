/*
 * Registers itself as the shared instance on Awake and passes step numbers to the guide animator's
 * "step" parameter.
 */
using UnityEngine;

public class MyGameMgr_Extensions_LavaGuide : MyGameMgr_Extensions_Normal
{
    private void Awake()
    {
        MyGameMgr_Extensions_Normal.instance = this;
    }

    public void SetStep(int step)
    {
        WndNewHandGuide.Instance.mono.GuideAnimator.SetInteger("step", step);
    }
}
