using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// The hitting part of a scene item (flame, needle, thunder strike): a trigger collider that hurts the
/// players it touches, credited to the player who set the item off (triOwnerID), who is not hurt by it.
/// </summary>
public class SceneItemTrigger : MonoBehaviour
{
    public int damage = 20;

    [HideInInspector]
    public string triOwnerID = "0";
    /// <summary>
    /// The player touched last.
    /// </summary>
    [HideInInspector]
    public string targetOwnerID = string.Empty;
    [HideInInspector]
    public SceneItemSystemBase mySISBase;

    private int _hitCount;
    private Dictionary<string, int> _hitTimes = new Dictionary<string, int>();

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }
        PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
        if (pc == null || pc.HasDead || pc.OwnerID == triOwnerID)
        {
            return;
        }
        if (_hitCount > 0)
        {
            int times;
            _hitTimes.TryGetValue(pc.OwnerID, out times);
            if (times >= _hitCount)
            {
                return;
            }
            _hitTimes[pc.OwnerID] = times + 1;
        }
        targetOwnerID = pc.OwnerID;
        BaseAction();
    }

    /// <summary>
    /// Hurts the touched player; the master deals the damage.
    /// </summary>
    public virtual void BaseAction()
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        CharacterBaseCtrl target = RoomDataManager.instance.GetPlayerCtrl(targetOwnerID);
        if (target != null)
        {
            target.OnDamage(damage, triOwnerID, new List<SkillEffect>(), 0, transform);
        }
    }

    /// <summary>
    /// Switches the collider on for time seconds, hitting each player at most count times.
    /// </summary>
    public void SetActiveTime(int count, float time)
    {
        _hitCount = count;
        _hitTimes.Clear();
        StopAllCoroutines();
        StartCoroutine(ActiveIE(time));
    }

    private IEnumerator ActiveIE(float time)
    {
        Collider col = GetComponent<Collider>();
        col.enabled = true;
        yield return new WaitForSeconds(time);
        col.enabled = false;
    }
}
