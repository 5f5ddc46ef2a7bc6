/*
 * Teleports a locally owned player who stays inside this trigger for triggerTime seconds. Entering
 * starts a timer for that owner at zero. Each stay frame adds frame time and updates a progress
 * slider for the local player. Leaving discards the timer. When the timer fills and the player can
 * move, the entry is removed and a position-change RPC goes to all clients, followed 0.3 seconds
 * later by an effect RPC. Players whose photonView is not locally owned are ignored in every
 * callback.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
/// <summary>
/// 时空球
/// </summary>
public class ChronosphereSystem : MonoBehaviour
{
    public int ItemIndex = 1;
    public List<Transform> targetPosList = new List<Transform>();
    public float triggerTime = 2;
    /// <summary>
    /// Elapsed stay time keyed by OwnerID; an entry exists only from enter until exit or teleport,
    /// so stay frames without a prior enter do nothing.
    /// </summary>
    Dictionary<string, float> stayTimeDic = new Dictionary<string, float>();
    public Vector3 GetTargetPos(PlayerCtrl pc)
    {
        Vector3 targetPos = Vector3.zero;
        if (targetPosList.Count > 0)
        {
            int index = Random.Range(0, targetPosList.Count);
            targetPos = new Vector3(targetPosList[index].position.x, transform.position.y, targetPosList[index].position.z);
        }
        else
        {
            // Without target transforms, a random point within 15 units on x and z is used.
            targetPos = new Vector3(Random.Range(-15f, 15f), transform.position.y, Random.Range(-15f, 15f));
        }
        // The result shifts the player by the point's offset from this object, keeping its
        // relative spot; e.g. object (0,0,0), point (5,0,3), player (1,0,1) gives (6,0,4).
        Vector3 offset = targetPos - transform.position;
        return pc.transform.position + offset;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            if (pc == null || !pc.photonView.IsMine)
            {
                return;
            }
            if (stayTimeDic.ContainsKey(pc.OwnerID))
            {
                // Re-entering restarts the timer rather than resuming it.
                stayTimeDic[pc.OwnerID] = 0;
            }
            else
            {
                stayTimeDic.Add(pc.OwnerID, 0);
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            if (pc == null || !pc.photonView.IsMine)
            {
                return;
            }
            if (stayTimeDic.ContainsKey(pc.OwnerID))
            {
                stayTimeDic[pc.OwnerID] += Time.deltaTime;
                // Fill is elapsed over triggerTime; e.g. 1 second of 2 gives 0.5.
                if (pc.OwnerID == PlayerCtrl.LocalPlayerInstance.OwnerID)
                    SliderBarManager.instance.UpdateSlider(1200 + ItemIndex, transform, stayTimeDic[pc.OwnerID] / triggerTime, null, SliderBarType.ColorfulOpen);
                // While CanMove is false the timer keeps growing, so the teleport fires as soon as
                // movement is allowed.
                if (pc.CanMove && stayTimeDic[pc.OwnerID] >= triggerTime)
                {
                    // Removing the entry first stops later stay frames from teleporting again
                    // until the player re-enters.
                    stayTimeDic.Remove(pc.OwnerID);
                    if (pc.OwnerID == PlayerCtrl.LocalPlayerInstance.OwnerID)
                        SliderBarManager.instance.RecycleSlider(1200 + ItemIndex, SliderBarType.ColorfulOpen);
                    pc.photonView.RPC("RPC_ChangePos", RpcTarget.All, GetTargetPos(pc), false);
                    StartCoroutine(DelayEffect(pc));
                    if (GameDataManager.GuideLevel < 2) MyGameManager.Instance.SetGuideStep(1, 1);
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            if (pc == null || !pc.photonView.IsMine)
            {
                return;
            }
            if (stayTimeDic.ContainsKey(pc.OwnerID))
            {
                stayTimeDic.Remove(pc.OwnerID);
                if (pc.OwnerID == PlayerCtrl.LocalPlayerInstance.OwnerID)
                    SliderBarManager.instance.RecycleSlider(1200 + ItemIndex, SliderBarType.ColorfulOpen);
            }
        }
    }
    IEnumerator DelayEffect(PlayerCtrl pc)
    {
        // The effect uses the player's position after the delay, where the teleport may already
        // have placed it.
        yield return new WaitForSeconds(0.3f);
        pc.photonView.RPC("RPC_HitEffectShow", RpcTarget.All, pc.transform.position, HitPoolType.Chronosphere, pc.OwnerID, -1);
    }
}
