/*
 * Pulls the owner toward _info.targetPos at _buffValue units per second. It finishes once within 1
 * unit of the target. Unlike BuffHaul, walls are checked only on arrival, not while travelling. It
 * holds slot 36 at 1 while active. Finish also ends every Invincible buff on the owner.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 牵引到指定位置
    /// </summary>
    public class BuffHaulToPosition : BuffBase
    {
        private bool _hasWall;
        private Vector3 _targetPos;
        private Vector3 _dir;
        private RaycastHit _hit;

        public BuffHaulToPosition() {
        }

        public override void StartLogic()
        {
            base.StartLogic();
            // Starts only if the owner can move or slot 20 is positive. Otherwise it finishes at
            // once, which also clears any Invincible buffs.
            if (_owner.CanMove || _owner.playerStateNum[20] > 0)
            {
                // Assigned, not incremented, and Finish resets it to 0.
                _owner.playerStateNum[36]=1;//牵引状态
                _targetPos = _info.targetPos;
                _targetPos = new Vector3(_targetPos.x, _owner.transform.position.y, _targetPos.z); //只取xz坐标
            }
            else
            {
                Finish();
            }
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();

            // A zero target skips movement, and so does a dead owner.
            if (_targetPos != Vector3.zero && !_owner.HasDead)
            {
                _dir = (_targetPos - _owner.transform.position).normalized;
                _dir.y = 0;
                // A step of _buffValue × deltaTime: at speed 8 and deltaTime 0.05, that is 0.4
                // units.
                Vector3 newPos = _owner.transform.position + _dir * _buffValue * Time.deltaTime;
                // Arrival means within 1 unit. The player snaps onto the target unless a Wall
                // lies within 1 unit back along the pull from it; then it stops where it
                // stands.
                if (Vector3.Distance(newPos, _targetPos) < 1f)
                {
                    if (!Physics.Raycast(new Ray(_targetPos, -_dir), out _hit, 1f, 1 << LayerMask.NameToLayer("Wall")))
                    {
                        _owner.transform.position = _targetPos;
                        Finish();
                    }
                    else Finish();
                }
                else
                {
                    _owner.transform.position = newPos;
                }
            }
        }

        public override void Finish()
        {
            // Runs Finish on every Invincible-type buff the owner holds, whichever buff granted
            // it.
            _owner.BuffManager.RemoveBuffByType(SkillEffectType.Invincible);
            if (_owner.playerStateNum[36] > 0)
            {
                _owner.playerStateNum[36] = 0;
            }
            base.Finish();
        }
    }
}
