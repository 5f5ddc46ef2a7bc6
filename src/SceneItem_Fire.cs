/*
 * Runs a fire trap with the same capture flow as the other towers: a local player inside the
 * trigger while the trap is ready gets a slider bar whose callback spends one crystal and sends
 * the capture RPC. SceneItemAction closes the trap, stores its cooldown and restarts
 * IE_NewFireAction. That coroutine tags the trigger with the capturer, plays the attack animation
 * and shows the weapon object from three to six seconds after the action. SceneItemReady and
 * SceneItemClose swap the ready and off range visuals, and Start picks one of them one second
 * after load from the shared cooldown table.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 场景物件-火焰
/// </summary>
public class SceneItem_Fire : SceneItemSystemBase
{
    public float fireStayTime = 3;
    public float fireDistance = 60f;

    /// <summary>
    /// Owner IDs of locally controlled players inside the trigger; only these players can get a
    /// capture bar.
    /// </summary>
    private Dictionary<string, float> stayTime_Dict = new Dictionary<string, float>();

    private bool inCapture = false;

    public Transform weaponActive_T;
    public Transform readyRangeActive_T;
    public Transform offRangeActive_T;

    public const string Method_IE_NewFireAction = "IE_NewFireAction";


    private IEnumerator Start()
    {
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
                    // Without a crystal, the callback returns before recycling the bar or setting
                    // inCapture.
                    if (pc.playerCrystalNum > 0)
                    {
                        pc.AddCrystalNum(-1);
                    }
                    else
                    {
                        Debug.Log("不该出现的错误，点击开启陷阱后发现水晶不够");
                        return;
                    }
                    SliderBarManager.instance.RecycleSlider(sceneItemData.SceneItemKey, barType);
                    // Blocks more bars until the trap is readied or closed again.
                    inCapture = true;
                    GameMaster.instance.photonView.RPC(Method_RPC_SceneItemCapture, RpcTarget.All, sceneItemData.SceneItemKey, (int)SceneItemCaptureType.Init, pc.OwnerID, 0);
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

        // A positive cooldown makes Start close the trap if it loads again.
        GameMaster.instance.SceneItemCD_Dict[sceneItemData.SceneItemKey] = sceneItemData.sceneItemCD;

        DebugGame.Log("喷火啦喷火啦！！！！！！", DebugColor.Null);

        // Stopping by name ends only coroutines started by the same name, so a repeated action
        // restarts the three-second timing instead of running two overlapping ones.
        StopCoroutine(Method_IE_NewFireAction);
        StartCoroutine(Method_IE_NewFireAction, triggerOwnerID);
    }

    public override void SceneItemReady()
    {
        base.SceneItemReady();
        readyRangeActive_T.gameObject.SetActive(true);
        offRangeActive_T.gameObject.SetActive(false);
        inCapture = false;
        sceneItemReady = true;
        DebugGame.Log("火焰陷阱准备好了-----------------------------", DebugColor.Yellow);
    }

    public override void SceneItemClose()
    {
        readyRangeActive_T.gameObject.SetActive(false);
        offRangeActive_T.gameObject.SetActive(true);
        inCapture = false;
        sceneItemReady = false;
        DebugGame.Log("火焰陷阱关闭了。。。。。。", DebugColor.Yellow);
    }

    #region 火力一直喷！！！！！

    public void FireAction(string triOwnerID, int ranInt)
    {
        StartCoroutine(IE_FireAction(triOwnerID, ranInt));
    }

    private IEnumerator IE_FireAction(string triID, int randomInt)
    {
        CreateOne(triID);
        for (int i = 0; i < 16; i++)
        {
            yield return new WaitForSeconds(0.17f);
            CreateOne(triID);
        }
    }

    private void CreateOne(string triID)
    {
    }
    #endregion

    #region 火力一直喷，这次是真的！！！

    private IEnumerator IE_NewFireAction(string triID)
    {
        // The trigger object carries the capturer's ID while the fire is active.
        SI_Trigger.triOwnerID = triID;
        sceneItemAni.SetTrigger("Attack");
        float start = Time.realtimeSinceStartup;
        // Both deadlines come from one real-time start: three seconds of wind-up, then the weapon
        // stays on until the six-second mark.
        float end1 = start + 3F;
        float end2 = start + 6F;
        while (Time.realtimeSinceStartup < end1)
        {
            yield return new WaitForEndOfFrame();
        }
        weaponActive_T.gameObject.SetActive(true);
        while (Time.realtimeSinceStartup < end2)
        {
            yield return new WaitForEndOfFrame();
        }
        weaponActive_T.gameObject.SetActive(false);
    }

    #endregion
}
