/*
 * Drives one lava floor cube. FallWarnning shows its red warning layer, then after a timer
 * StartDrop hides that layer and tweens the cube down to GameMode_WarlockBattle.MinHeight.
 * GoToNormal tweens it back up to NormalHeight. In the LavaGuide room the same path also moves the
 * tutorial text to steps 4 and 5 and sets the guide extension to step 3.
 */
using DG.Tweening;
using Photon.Pun;
using UnityEngine;

public class LavaCubeSystem : MonoBehaviour
{
    public bool Test;

    /// <summary>
    /// 开始掉落
    /// </summary>
    public void FallWarnning(int seconds)
    {
        // Inactive cubes ignore the call, so no warning, timer or tween starts for them;
        // GoToNormal has the same check.
        if (this.gameObject.activeSelf)
        {
            this.GetComponent<LavaGround>().RedGround.SetActive(true);
            if (GameDataManager.RoomType == RoomType.LavaGuide)
            {
                // In the guide the text changes to step 4 just before the drop, after 3000 on the
                // mode timer; other rooms wait 2000 on the plain timer.
                TimerSystem.Inst.AddModeTimer(3000, () =>
                    {
                        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.SetGuideTxtStep(4);
                        StartDrop(seconds);
                    });
            }
            else
            {
                TimerSystem.Inst.AddTimer(2000, () =>
                {
                    StartDrop(seconds);
                });
            }
        }
    }

    /// <summary>
    /// 开始复原
    /// </summary>
    public void GoToNormal(int seconds)
    {
        if (this.gameObject.activeSelf)
            StartNormal(seconds);
    }

    void StartDrop(float seconds)
    {
        this.GetComponent<LavaGround>().RedGround.SetActive(false);
        if(GameDataManager.RoomType == RoomType.LavaGuide)
        {
            // The move is linear over the given seconds, so a 4 passed to FallWarnning gives a
            // 4-second descent after the warning delay.
            transform.DOMoveY(GameMode_WarlockBattle.MinHeight, seconds).SetEase(Ease.Linear);

            TimerSystem.Inst.AddModeTimer(3000, () =>
            {
                BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.SetGuideTxtStep(5);
                Guide();
            });
        }
        else
        {
            transform.DOMoveY(GameMode_WarlockBattle.MinHeight, seconds).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// The cast uses as, so an extension of any other type leaves null and the SetStep call throws;
    /// this is reached only from the LavaGuide branch.
    /// </summary>
    void Guide()
    {
        (GameModeManager.Instance.Extension as MyGameMgr_Extensions_LavaGuide).SetStep(3);
    }

    void StartNormal(float seconds)
    {
        transform.DOMoveY(GameMode_WarlockBattle.NormalHeight, seconds).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Leaving the cube only writes a debug log, and only for objects tagged Player that carry a
    /// PlayerCtrl.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();
            if (playerCtrl == null)
            {
                return;
            }
            else
            {
                DebugGame.Log("离开地块.......", DebugColor.Blue);
            }
        }
    }
}
