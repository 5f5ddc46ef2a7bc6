using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hit check of a rune skill object (CheckCollider): from its delay on, every physics step, the
/// sphere of the object is checked against its layers. Each fighter of the skill's target kind found
/// is reported (again only after the interval); anything else solid on those layers that rises above
/// the object (a wall) blocks it. A single check (Once) stops after its first step.
/// </summary>
public class SkillCollider : MonoBehaviour
{
    public class ColliderInfo
    {
        /// <summary>
        /// 1 the body of a shot, 2 an area.
        /// </summary>
        public int Shape = 1;
        public int LayerMask;
        /// <summary>
        /// Seconds before the same fighter is reported again; 999 reports it once.
        /// </summary>
        public float Interval = 999;
        public float Delay;
        public bool Once;
        /// <summary>
        /// Radius before the object's scale.
        /// </summary>
        public float Radius = 1f;
    }

    private const float OnceInterval = 999;

    private ColliderInfo _info;
    private CharacterBaseCtrl _caster;
    private SkillTargetEnum _targetType;
    private Action<CharacterBaseCtrl> _onTarget;
    private Action _onBlocked;
    private Action _onChecked;
    private float _startTime;
    private bool _running;
    private Dictionary<CharacterBaseCtrl, float> _hitTime = new Dictionary<CharacterBaseCtrl, float>();
    private SceneItem_HitBox _hitBox;

    public ColliderInfo Info
    {
        get { return _info; }
    }

    public void Init(ColliderInfo info, CharacterBaseCtrl caster, SkillTargetEnum targetType, Action<CharacterBaseCtrl> onTarget, Action onBlocked, Action onChecked)
    {
        _info = info;
        _caster = caster;
        _targetType = targetType;
        _onTarget = onTarget;
        _onBlocked = onBlocked;
        _onChecked = onChecked;
        _startTime = Time.time + info.Delay;
        _hitTime.Clear();
        _hitBox = null;
        _running = true;
    }

    public void Stop()
    {
        _running = false;
        _info = null;
        _hitTime.Clear();
    }

    /// <summary>
    /// Whether the fighter is of the kind the caster's skill works on.
    /// </summary>
    public static bool IsTarget(CharacterBaseCtrl caster, CharacterBaseCtrl target, SkillTargetEnum targetType)
    {
        switch (targetType)
        {
            case SkillTargetEnum.Self:
                return target == caster;
            case SkillTargetEnum.Teammate:
                return target != caster && target.SideID == caster.SideID;
            case SkillTargetEnum.SeldAndTeammate:
                return target.SideID == caster.SideID;
            default:
                return target.SideID != caster.SideID;
        }
    }

    private void FixedUpdate()
    {
        if (!_running || Time.time < _startTime || _caster == null)
        {
            return;
        }
        bool blocked = false;
        Collider[] cols = Physics.OverlapSphere(transform.position, _info.Radius * transform.lossyScale.x, _info.LayerMask);
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject == gameObject)
            {
                continue;
            }
            CharacterBaseCtrl target = cols[i].gameObject.GetComponentInParent<CharacterBaseCtrl>();
            if (target == null)
            {
                // A treasure box takes one hit from each skill object, for its caster.
                SceneItem_HitBox box = cols[i].GetComponent<SceneItem_HitBox>();
                if (box != null && box != _hitBox)
                {
                    _hitBox = box;
                    box.OnHit(_caster.OwnerID);
                }
                // Solid ground under the object (the floor) does not stop it; a wall rises above it.
                blocked |= !cols[i].isTrigger && cols[i].bounds.max.y > transform.position.y;
                continue;
            }
            if (target.HasDead || target.Health <= 0 || !IsTarget(_caster, target, _targetType))
            {
                continue;
            }
            float last;
            if (_hitTime.TryGetValue(target, out last) && (_info.Interval >= OnceInterval || Time.time - last < _info.Interval))
            {
                continue;
            }
            _hitTime[target] = Time.time;
            _onTarget(target);
            if (!_running)
            {
                return;
            }
        }
        if (blocked)
        {
            _onBlocked();
            if (!_running)
            {
                return;
            }
        }
        if (_info.Once)
        {
            _running = false;
            _onChecked();
        }
    }

    private void OnDisable()
    {
        _running = false;
    }
}
