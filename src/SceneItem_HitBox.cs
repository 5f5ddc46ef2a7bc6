/*
 * Runs a breakable treasure box. Each OnHit takes one point off hp, and the master client
 * broadcasts the new value; when hp reaches zero while the box is ready, the master also
 * broadcasts a captured event. OnHitShow applies the broadcast hp, and Update shows the hp bar for
 * one second afterwards. SceneItemAction closes the box, stores its cooldown and lets the master
 * spawn three to five beans. SceneItemReady and SceneItemClose show or hide the box according to
 * boxLevel and toggle its collider.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 场景物件-2HP的宝藏
/// </summary>
public class SceneItem_HitBox : SceneItemSystemBase
{
    public int boxLevel = 1;
    public int hpMax = 3;  //血量上限 目前 Max是 5 Min是3 [3,4,5]

    private int hp = 3;

    private bool inCapture = false;

    private float showCountTimes = 0f;
    public Transform activeEffect_T;

    private IEnumerator Start()
    {
        // hp is filled before the one-second wait, so hits that arrive early see a full box.
        hp = hpMax;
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

    private void Update()
    {
        // The countdown refreshes the bar each frame (for example, hp 2 of 3 shows 0.667 with the
        // label "2") and removes it on the frame the countdown crosses zero; after that nothing
        // runs.
        if (showCountTimes > 0)
        {
            showCountTimes -= Time.deltaTime;
            if (showCountTimes > 0f)
            {
                SliderBarManager.instance.UpdateSlider(sceneItemData.SceneItemKey, transform, (float)hp / (float)hpMax, hp.ToString(), barType);
            }
            else
            {
                SliderBarManager.instance.RecycleSlider(sceneItemData.SceneItemKey, barType);
            }
        }
    }

    public void OnHit(string fromID)
    {
        // An empty box ignores further hits.
        if (hp <= 0)
        {
            return;
        }
        hp = Mathf.Clamp(hp - 1, 0, hpMax);

        DebugGame.Log("" + hp + "    hpMax=" + hpMax, DebugColor.Null);

        if (PhotonNetwork.IsMasterClient)
        {
            // Only the master broadcasts the new hp; other clients change only their local copy.
            GameMaster.instance.photonView.RPC(Method_RPC_SceneItemCapture, RpcTarget.All, sceneItemData.SceneItemKey, (int)SceneItemCaptureType.Normal, fromID, hp);
        }
        // Clearing sceneItemReady here makes the captured event fire once per ready cycle.
        if (hp == 0 && sceneItemReady)
        {
            sceneItemReady = false;
            if (PhotonNetwork.IsMasterClient)
            {
                GameMaster.instance.photonView.RPC(Method_RPC_SceneItemEvent, RpcTarget.All, sceneItemData.SceneItemKey, (int)SceneItemActionEnum.CapturedByPlayer, fromID);
            }
        }
    }

    public void OnHitShow(int nowHp)
    {
        hp = nowHp;
        showCountTimes = 1f;
        // At zero the bar is removed at once instead of being shown for a second.
        if (nowHp <= 0)
        {
            showCountTimes = 0f;
            SliderBarManager.instance.RecycleSlider(sceneItemData.SceneItemKey, barType);
        }
    }

    public override void SceneItemAction(string triggerOwnerID)
    {
        base.SceneItemAction(triggerOwnerID);
        SceneItemClose();
        GameMaster.instance.SceneItemCD_Dict[sceneItemData.SceneItemKey] = sceneItemData.sceneItemCD;

        if (PhotonNetwork.IsMasterClient)
        {
            // Random.Range with ints excludes the upper bound, so the box spawns 3, 4 or 5 beans.
            MyGameManager.Instance.CreateBeans(Random.Range(3, 6), (int)BeanType.Box, transform.position, true);
        }
    }

    public override void SceneItemReady()
    {
        base.SceneItemReady();
        // Levels 1 and 2 show the animator's object, and levels 3 and 4 play Close; SceneItemClose
        // mirrors this by hiding the object or playing Open.
        switch (boxLevel)
        {
            case 1:
                sceneItemAni.gameObject.SetActive(true);
                break;
            case 2:
                sceneItemAni.gameObject.SetActive(true);
                break;
            case 3:
                sceneItemAni.SetTrigger("Close");
                break;
            case 4:
                sceneItemAni.SetTrigger("Close");
                break;
            default:
                Debug.LogError("宝箱等级设置有误请检查！boxLevel = " + boxLevel);
                break;
        }
        GetComponent<Collider>().enabled = true;
        inCapture = false;
        sceneItemReady = true;
        // Refills hp so the next cycle needs hpMax hits again.
        hp = hpMax;
        DebugGame.Log("宝箱准备好了---------" + gameObject.name + "--------------------", DebugColor.Yellow);
    }

    public override void SceneItemClose()
    {
        switch (boxLevel)
        {
            case 1:
                sceneItemAni.gameObject.SetActive(false);
                break;
            case 2:
                sceneItemAni.gameObject.SetActive(false);
                break;
            case 3:
                sceneItemAni.SetTrigger("Open");
                break;
            case 4:
                sceneItemAni.SetTrigger("Open");
                break;
            default:
                Debug.LogError("宝箱等级设置有误请检查！boxLevel = " + boxLevel);
                break;
        }
        GetComponent<Collider>().enabled = false;
        inCapture = false;
        sceneItemReady = false;
        StartCoroutine(EffectIE());
        DebugGame.Log("宝箱空了。。。。。。boxLevel = " + boxLevel, DebugColor.Yellow);
    }

    private IEnumerator EffectIE()
    {
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(1f);
    }

}
