/*
 * Runs an ice-spike tower with the shared capture flow: a local player inside the trigger while
 * the tower is ready gets a slider bar whose callback spends one crystal and sends the capture
 * RPC. SceneItemAction closes the tower, stores its cooldown, tags the trigger with the capturer
 * and plays the attack. ActionIE then shows active_T for three seconds and flies autoFly_T
 * forward, with the trigger's collider enabled only during the flight. Start disables that
 * collider before reading the cooldown table one second after load.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 场景物件-冰针
/// </summary>
public class SceneItem_Ice : SceneItemSystemBase
{
    /// <summary>
    /// 场景装置的射击点
    /// </summary>
    public Transform autoFly_T;
    public Transform active_T;
    public float flyTime = 3f;
    public float flyDistance = 100f;
    private float flyEndTime;


    private bool inCapture = false;
    private Dictionary<string, float> stayTime_Dict = new Dictionary<string, float>();

    private IEnumerator Start()
    {
        // The collider stays off until a flight starts, so the resting spike hits nothing.
        SI_Trigger.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(1f);

        if (GameMaster.instance.SceneItemCD_Dict[sceneItemData.SceneItemKey] <= 0)
        {
            SceneItemReady();
        }
        else
        {
            SceneItemClose();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            if (pc != null && pc.photonView != null && pc.photonView.IsMine && !stayTime_Dict.ContainsKey(pc.OwnerID))
            {
                stayTime_Dict.Add(pc.OwnerID, 0f);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (sceneItemReady && !inCapture && other.CompareTag("Player"))
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            // IsSliderExist keeps one bar per item instead of registering a new one on every
            // physics step.
            if (pc != null && pc.photonView != null && pc.photonView.IsMine && stayTime_Dict.ContainsKey(pc.OwnerID) && !SliderBarManager.instance.IsSliderExist(sceneItemData.SceneItemKey, barType))
            {
                SliderBarManager.instance.RegisterSlider(sceneItemData.SceneItemKey, transform, barType, () =>
                {
                    stayTime_Dict[pc.OwnerID] = 0f;
                    // Without a crystal, the callback returns before setting inCapture or
                    // recycling the bar.
                    if (pc.playerCrystalNum > 0)
                    {
                        pc.AddCrystalNum(-1);
                    }
                    else
                    {
                        Debug.Log("不该出现的错误，点击开启陷阱后发现水晶不够");
                        return;
                    }

                    inCapture = true;
                    GameMaster.instance.photonView.RPC(Method_RPC_SceneItemCapture, RpcTarget.All, sceneItemData.SceneItemKey, (int)SceneItemCaptureType.Init, pc.OwnerID, 0);
                    SliderBarManager.instance.RecycleSlider(sceneItemData.SceneItemKey, barType);
                }
            );
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            if (pc != null && pc.photonView != null && pc.photonView.IsMine && stayTime_Dict.ContainsKey(pc.OwnerID))
            {
                SliderBarManager.instance.RecycleSlider(sceneItemData.SceneItemKey, barType);
                // Leaving the trigger cancels the bar and forgets the player.
                stayTime_Dict.Remove(pc.OwnerID);
            }
        }
    }

    public override void SceneItemAction(string triggerOwnerID)
    {
        base.SceneItemAction(triggerOwnerID);
        SceneItemClose();
        // A positive cooldown makes Start close the tower if it loads again.
        GameMaster.instance.SceneItemCD_Dict[sceneItemData.SceneItemKey] = sceneItemData.sceneItemCD;
        SI_Trigger.triOwnerID = triggerOwnerID;
        sceneItemAni.SetTrigger("Attack");
        StartCoroutine(ActionIE());
    }

    public override void SceneItemReady()
    {
        base.SceneItemReady();
        inCapture = false;
        sceneItemReady = true;
        DebugGame.Log("冰塔准备好了-----------------------------", DebugColor.Yellow);
    }

    public override void SceneItemClose()
    {
        inCapture = false;
        sceneItemReady = false;
        DebugGame.Log("冰塔关闭了。。。。。。", DebugColor.Yellow);
    }

    private IEnumerator ActionIE()
    {
        active_T.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        active_T.gameObject.SetActive(false);
        SI_Trigger.GetComponent<Collider>().enabled = true;
        // Moves linearly along local Z to flyDistance in flyTime seconds; for example, 100 units
        // over 3 s is about 33 units per second.
        autoFly_T.DOLocalMoveZ(flyDistance, flyTime).SetEase(Ease.Linear).OnComplete(() =>
        {
            // On arrival the collider is turned off and the spike returns to its local origin,
            // ready for the next action.
            SI_Trigger.GetComponent<Collider>().enabled = false;
            sceneItemAni.SetTrigger("Idle");
            autoFly_T.localPosition = Vector3.zero;
        });
    }

}
