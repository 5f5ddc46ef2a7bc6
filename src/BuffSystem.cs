using UnityEngine;

/// <summary>
/// A pickup on a lava tile (LavaGround.CreateBuffObjNew): _buffId 0 "Buff_Hp" heals 30 % of the
/// maximum health, 1 "Buff_attack" gives +30 % skill damage and 2 "Buff_Speed" +30 % speed, each for
/// 10 s. The first player to touch it takes it; the owning client applies the bonus, and every client
/// removes its copy of the pickup.
/// </summary>
public class BuffSystem : MonoBehaviour
{
    private const float BuffRate = 0.3f;
    private const int BuffTimeMs = 10000;

    [HideInInspector]
    public int _buffId;
    /// <summary>
    /// The tile (AreaId) the pickup lies on.
    /// </summary>
    [HideInInspector]
    public int _aredId;

    private void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }
        PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
        if (pc == null || pc.HasDead)
        {
            return;
        }
        if (pc.photonView.IsMine)
        {
            AddBuff(pc);
        }
        (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).DeleteFxBuffByTriggerEnter(_aredId);
    }

    private void AddBuff(PlayerCtrl pc)
    {
        if (_buffId == 0)
        {
            pc.Base_AddBlood(Mathf.CeilToInt(pc.ppData.playerMaxHealth * BuffRate), false);
            return;
        }
        BufferAddition addition = new BufferAddition();
        if (_buffId == 1)
        {
            addition.SkillDamagePer = BuffRate;
        }
        else
        {
            addition.PlayerSpeedPer = BuffRate;
        }
        pc.TotalAddition.AddProperty(addition);
        TimerSystem.Inst.AddTimer(BuffTimeMs, () => pc.TotalAddition.RemoveProperty(addition, true));
    }
}
