/*
 * One hat: SetData works out its diamond value from a tier and the player level, and SetState
 * tweens the hat up to 230 or down to 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WndItemHat : MonoBehaviour
{
    public readonly int[] BaseValue = new int[] { 5, 15, 40 };
    public readonly int[] AddValue = new int[] { 5, 10, 20 };

    public Transform transformHat;
    public Text textDiamond;
    public GameObject goFx;

    public int Value { get; private set; }

    public void SetData(int tier)
    {
        // The tier must be 0 to 2. Example: tier 1 at level 25 gives 15 + floor(2.5) × 10 = 35.
        Value = BaseValue[tier] + Mathf.FloorToInt(GiftThrower.instance.PlayerLvl / 10f) * AddValue[tier];
        textDiamond.text = "x" + Value;
        SetState(true, 0);
    }

    public void SetState(bool open, float duration = 0.25f)
    {
        transformHat.DOLocalMoveY(open ? 230 : 0, duration).SetEase(Ease.InOutCirc);
    }
}
