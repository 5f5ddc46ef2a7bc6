/*
 * Runs a capturable tower. A locally controlled player standing in its trigger while it is ready
 * gets a slider bar, whose callback spends one crystal and sends a capture RPC through GameMaster.
 * SceneItemAction then closes the tower and starts its cooldown. On the master client only, it
 * also fires skill 2000015 from the tower at each other living player, switching their AI during
 * the early guide. inCapture and sceneItemReady together gate the slider, and Start reads the
 * shared cooldown table one second after load to choose ready or closed.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 场景物件-针塔
/// </summary>
public class SceneItem_Dark : SceneItemSystemBase
{
    /// <summary>
    /// 场景装置的射击点
    /// </summary>
    public Transform autoActive_T;

    public GameObject rangeActive_Obj;

    /// <summary>
    /// 场景物件开启持续时间
    /// </summary>
    public float activeTime = 1f;

    private float firstEndTime;

    private float activeEndTime;

    private bool inCapture = false;

    /// <summary>
    /// Holds the owner IDs of local players currently inside the trigger; OnTriggerStay only offers
    /// a slider to IDs found here.
    /// </summary>
    private Dictionary<string, float> stayTime_Dict = new Dictionary<string, float>();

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
            //新手指引期间等级小于2不可以解锁暗塔
            if (GameDataManager.GuideLevel < 2
                && MyGameManager.Instance.GuideLevel != 8)
            {
                return;
            }
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            // The IsSliderExist check stops a new bar from being registered on every physics step
            // while the player stays.
            if (pc != null && pc.photonView != null && pc.photonView.IsMine && stayTime_Dict.ContainsKey(pc.OwnerID) && !SliderBarManager.instance.IsSliderExist(sceneItemData.SceneItemKey, barType))
            {
                SliderBarManager.instance.RegisterSlider(sceneItemData.SceneItemKey, transform, barType, () =>
                {
                    // When the bar calls back, one crystal is spent; with none left, the callback
                    // returns before recycling the bar or setting inCapture.
                    stayTime_Dict[pc.OwnerID] = 0f;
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
                    // Blocks further bars until SceneItemReady or SceneItemClose resets it.
                    inCapture = true;
                    GameMaster.instance.photonView.RPC(Method_RPC_SceneItemCapture, RpcTarget.All, sceneItemData.SceneItemKey, (int)SceneItemCaptureType.Init, pc.OwnerID, 0);
                });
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
                // Leaving removes the bar, so a capture needs the player to stay inside until the
                // callback runs.
                stayTime_Dict.Remove(pc.OwnerID);
            }
        }
    }

    public override void SceneItemAction(string triggerOwnerID)
    {
        base.SceneItemAction(triggerOwnerID);
        SceneItemClose();

        // A positive cooldown here makes Start choose SceneItemClose if the tower is loaded again.
        GameMaster.instance.SceneItemCD_Dict[sceneItemData.SceneItemKey] = sceneItemData.sceneItemCD;

        if (PhotonNetwork.IsMasterClient)
        {
            PlayerCtrl fromPlayer = RoomDataManager.instance.GetPlayerCtrl(triggerOwnerID) as PlayerCtrl;
            List<PlayerPrivateData> players = RoomDataManager.instance.GetAllPlayerData();
            for (int i = 0; i < players.Count; i++)
            {
                // Skips missing controllers, dead players and the player who captured the tower.
                if (players[i].BaseCtrl != null && players[i].BaseCtrl.HasDead == false
                    && players[i].BaseCtrl.OwnerID != triggerOwnerID)
                {
                    if (GameDataManager.GuideLevel < 2)
                    {
                        //触发指引，机器人追击靠近塔 火塔所在潜藏位置附近
                        (players[i].BaseCtrl as PlayerCtrl).RefreshPlayerStateTo(PlayerState.Normal);
                        // After being reset to Normal, these players switch to AI config 14 and
                        // are re-initialised so that config takes effect.
                        players[i].BaseCtrl.AIConfigId = 14;
                        (players[i].BaseCtrl as PlayerCtrl).AI_Init();
                    }
                    // The cast is sent through the capturing player's NetSync, from the tower's
                    // position, at each target's owner ID.
                    fromPlayer.NetSync.SendRpcToServer(Method_RPC_UseSkillNoConditgion, RpcTarget.All, "2000015",
                        transform.position, Vector3.zero, players[i].BaseCtrl.OwnerID, SkillTargetEnum.Enemy, 1);
                }
            }
            // Advances the local guide from step 8 to step 9 once the tower fires during the
            // guide.
            if (GameDataManager.IsOpenGuide && MyGameManager.Instance.GuideLevel == 8)
            {
                MyGameManager.Instance.UpdateLocalGuide(9);
            }
        }
        // Uses real time, which is unaffected by timeScale, to keep autoActive_T shown for four
        // seconds.
        activeEndTime = Time.realtimeSinceStartup + 4f;
        StartCoroutine(ActionIE());
    }

    public override void SceneItemReady()
    {
        base.SceneItemReady();
        inCapture = false;
        sceneItemReady = true;
        DebugGame.Log("暗塔准备好了-----------------------------", DebugColor.Yellow);
    }

    public override void SceneItemClose()
    {
        inCapture = false;
        sceneItemReady = false;
        DebugGame.Log("暗塔关闭了。。。。。。", DebugColor.Yellow);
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
