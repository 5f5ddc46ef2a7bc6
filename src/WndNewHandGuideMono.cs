using UnityEngine;

/// <summary>
/// Inspector references of the in-battle hand guide (WndNewHandGuide); GuideAnimator takes the "step"
/// integer.
/// </summary>
public class WndNewHandGuideMono : BaseMono
{
    public Animator GuideAnimator;
}
