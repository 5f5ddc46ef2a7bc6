/*
 * Applies lava damage on the master client only. Entering marks the player unsafe, fires the
 * InGrassOrLava passive-skill trigger and deals one LavaDamage at once. Staying deals another each
 * time more than 0.25 seconds build up, and leaving clears the flag and both counters. The timer
 * and counter live on PlayerCtrl, so every lava volume a player touches shares them.
 */
using DG.Tweening;
using Photon.Pun;
using UnityEngine;

public class LavaSystem : MonoBehaviour
{
    private float _time;

    void OnTriggerEnter(Collider other)
    {
        // Non-master clients return here, so only the master client changes these player fields or
        // deals damage.
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }

        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();
            if (playerCtrl == null )
            {
                return;
            }
            playerCtrl.InUnsafeArea = true;
            GameModeManager.Instance.GameMode.Notify.broadcast((ushort)MessageType.TriggerPassiveSkill, SkillTrigger.ConditionType.InGrassOrLava, new PassiveItemParam(null, new SkillTarget(Vector3.zero, transform.position, playerCtrl.OwnerID, SkillTargetEnum.Self, false), "0", playerCtrl.OwnerID));
            // The damage count restarts on each entry, and the first LavaDamage lands at once
            // rather than waiting for the timer.
            playerCtrl.LavaDamageCount = 0;
            playerCtrl.LavaDamage();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }

        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();
            if (playerCtrl == null)
            {
                return;
            }
            playerCtrl.InUnsafeArea = true;
            playerCtrl.InLavaTime += Time.deltaTime;
            // With 0.1-second frames the timer reads 0.1, 0.2 and then 0.3, so damage lands on the
            // third frame. The leftover 0.05 is lost because the timer resets to zero rather than
            // subtracting.
            if (playerCtrl.InLavaTime > 0.25f)
            {
                playerCtrl.InLavaTime = 0;
                playerCtrl.LavaDamage();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }

        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();

            if (playerCtrl == null)
            {
                return;
            }

            playerCtrl.InUnsafeArea = false;
            // Notify can be null here, so the exit signal is guarded. It goes out with id 114 and
            // false on the player's own notifier, not the mode-wide one used on entry.
            if (playerCtrl.Notify != null)
            {
                playerCtrl.Notify.broadcast((ushort)114, SkillTrigger.ConditionType.InGrassOrLava, false);
            }
            playerCtrl.InLavaTime = 0;
            playerCtrl.LavaDamageCount = 0;
        }
    }
}
