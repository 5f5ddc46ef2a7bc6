/*
 * Acts as a kill zone. Any object tagged Player with a living PlayerCtrl takes a fixed 99999
 * damage through OnDamage when it enters, stays in or leaves this trigger. All three trigger
 * callbacks repeat the same check and call, so touching the zone in any phase deals the damage.
 */
using DG.Tweening;
using Photon.Pun;
using UnityEngine;

public class LavaDeadLine : MonoBehaviour
{
    public AnimationCurve curve;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();

            // The HasDead check stops the repeated OnTriggerStay calls, and the later exit, from
            // sending damage again to a player who has already died.
            if (playerCtrl == null || playerCtrl.HasDead)
            {
                return;
            }
            else
            {
                playerCtrl.OnDamage(99999, "0", null, 0, null);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();

            if (playerCtrl == null || playerCtrl.HasDead)
            {
                return;
            }
            else
            {
                playerCtrl.OnDamage(99999, "0", null, 0, null);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject != null && other.CompareTag("Player"))
        {
            PlayerCtrl playerCtrl = other.GetComponent<PlayerCtrl>();

            if (playerCtrl == null || playerCtrl.HasDead)
            {
                return;
            }
            else
            {
                playerCtrl.OnDamage(99999, "0", null, 0, null);
            }
        }
    }
}
