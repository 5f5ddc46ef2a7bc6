using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slowing ground on a lava tile (LavaGround.CreateBuffObjNew, _buffId 3): a player standing on it
/// moves at half speed (the Slow state). The owning client slows its own players, and lets them go when
/// they step off or the ground goes away.
/// </summary>
public class DownSpeedSystem : MonoBehaviour
{
    private const float SpeedDown = -0.5f;

    [HideInInspector]
    public int _buffId;
    [HideInInspector]
    public int _aredId;

    private Dictionary<PlayerCtrl, BufferAddition> _slowed = new Dictionary<PlayerCtrl, BufferAddition>();

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }
        PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
        if (pc == null || !pc.photonView.IsMine || _slowed.ContainsKey(pc))
        {
            return;
        }
        BufferAddition addition = new BufferAddition();
        addition.PlayerSpeedPer = SpeedDown;
        _slowed.Add(pc, addition);
        pc.TotalAddition.AddProperty(addition);
        pc.playerStateNum[(int)PlayerState.Slow]++;
        pc.Base_RefreshState();
    }

    private void OnTriggerExit(Collider other)
    {
        PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
        if (pc != null && _slowed.ContainsKey(pc))
        {
            Release(pc, _slowed[pc]);
            _slowed.Remove(pc);
        }
    }

    private void OnDisable()
    {
        foreach (KeyValuePair<PlayerCtrl, BufferAddition> pair in _slowed)
        {
            Release(pair.Key, pair.Value);
        }
        _slowed.Clear();
    }

    private void Release(PlayerCtrl pc, BufferAddition addition)
    {
        // A player object that is gone needs nothing back.
        if (pc == null)
        {
            return;
        }
        pc.TotalAddition.RemoveProperty(addition, true);
        if (pc.playerStateNum[(int)PlayerState.Slow] > 0)
        {
            pc.playerStateNum[(int)PlayerState.Slow]--;
        }
        pc.Base_RefreshState();
    }
}
