using Photon.Pun;
using UnityEngine;

/// <summary>
/// A sticky patch on the ground left by skill 2003 (pooled "2003_1"): for lifeTime seconds the master slows
/// every living enemy of its caster within radius, renewing a short SpeedDown buff each interval, so the slow
/// lasts while they stay on it. Then it goes back to the pool.
/// </summary>
public class SpeedDownArea : MonoBehaviour
{
    public float radius = 2.5f;
    public float lifeTime = 3f;
    public float interval = 0.5f;
    /// <summary>
    /// The slow, as a fraction of the move speed.
    /// </summary>
    public float slowValue = 0.3f;

    private PlayerCtrl _owner;
    private float _endTime = float.MaxValue;
    private float _nextTime;

    public void Init(SkillCollider.ColliderInfo info, PlayerCtrl owner)
    {
        _owner = owner;
        _endTime = Time.time + lifeTime;
        _nextTime = Time.time;
    }

    private void Update()
    {
        if (Time.time >= _endTime)
        {
            _endTime = float.MaxValue;
            GamePool.instance.RecycleGO(gameObject.name, transform);
            return;
        }
        if (!PhotonNetwork.IsMasterClient || Time.time < _nextTime)
        {
            return;
        }
        _nextTime = Time.time + interval;
        foreach (CharacterBaseCtrl target in RoomDataManager.instance.GetNearPosPlayers(transform.position, radius, true, _owner.OwnerID))
        {
            if (target.HasDead || target.SideID == _owner.SideID)
            {
                continue;
            }
            SkillEffect se = new SkillEffect();
            se.skillId = "2003";
            se.shoterID = _owner.OwnerID;
            se.effectType = SkillEffectType.SpeedDown;
            se.effectValue = slowValue;
            se.effectTime = interval + 0.1f;
            se.effectInterval = -1;
            se.buffTarget = SkillEffect.BuffTargetType.Beatker;
            se.buffProbability = 100;
            se.SuperpositionMax = 1;
            se.FxName = string.Empty;
            target.Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, JsonUtilityPlus.ToStringForJS(se.ToJson()));
        }
    }
}
