/*
 * Runs a fire item with no capture step: each SceneItemAction tags the trigger with the acting
 * player's ID and shows autoActive_T for activeTime seconds of real time, while ready and close
 * add nothing to the base.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 场景物件-火焰-自动
/// </summary>
public class SceneItem_FireAuto : SceneItemSystemBase
{
    /// <summary>
    /// 场景装置的射击点
    /// </summary>
    public Transform autoActive_T;

    /// <summary>
    /// 场景物件开启持续时间
    /// </summary>
    public float activeTime = 1f;

    private float activeEndTime;

    public override void SceneItemAction(string triggerOwnerID)
    {
        base.SceneItemAction(triggerOwnerID);
        // ActionIE rereads this field every frame, so a second action also extends a loop that is
        // still running; with activeTime 1, both end one second after the later action.
        activeEndTime = Time.realtimeSinceStartup + activeTime;
        SI_Trigger.triOwnerID = triggerOwnerID;
        StartCoroutine(ActionIE());
    }

    public override void SceneItemClose()
    {
    }

    public override void SceneItemReady()
    {
        base.SceneItemReady();
    }

    private IEnumerator ActionIE()
    {
        autoActive_T.gameObject.SetActive(true);
        while (Time.realtimeSinceStartup <= activeEndTime)
        {
            yield return new WaitForEndOfFrame();
        }
        autoActive_T.gameObject.SetActive(false);
    }
}
