using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "+exp" popup over the local player (a BuildingPool object, MyGameManager.CreateExpsObj): it
/// rises for a second and goes back to its pool.
/// </summary>
public class OnDestory : MonoBehaviour
{
    private const float ShowTime = 1f;

    public Text text;

    private void OnEnable()
    {
        StartCoroutine(ShowIE());
    }

    private IEnumerator ShowIE()
    {
        // One frame, for the caller to place it.
        yield return null;
        transform.DOLocalMoveY(transform.localPosition.y + 1.5f, ShowTime);
        GetComponent<PoolTick>().DestorySelf(ShowTime);
    }
}
