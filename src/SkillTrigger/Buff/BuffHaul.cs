/*
 * Pulls the owner toward _info.targetPos at _buffValue units per second on each interval tick. It
 * stops on reaching the target or on meeting a Wall within 1 unit ahead. While pulling it holds
 * the MoveLock slot at 1.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 牵引
    /// </summary>
    public class BuffHaul : BuffBase
    {
        /// <summary>
        /// The target point with its height replaced by the owner's, so the pull stays level.
        /// </summary>
        private Vector3 _targetPos;
        private RaycastHit _hit;
        private Vector3 _dir;

        public BuffHaul() {
        }

        public override void StartLogic()
        {
             base.StartLogic();
            // Starts only if the owner can move or slot 20 is positive. Otherwise it finishes
            // immediately.
            if (_owner.CanMove || _owner.playerStateNum[20] > 0)
            {
                // Set to 1 rather than incremented, and Finish sets it back to 0.
                _owner.playerStateNum[(int)global::PlayerState.MoveLock]=1;//牵引状态
                _targetPos = _info.targetPos;
                //贴地处理
                _targetPos.y = _owner.transform.position.y;
            }
            else
            {
                Finish();
            }
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();

            // A zero target means nothing to pull toward, and a dead owner is left where it is.
            if (_targetPos != UnityEngine.Vector3.zero && !_owner.HasDead)
            {
                _dir = (_targetPos - _owner.transform.position).normalized;
                _dir.y = 0;
                // At speed 10 and deltaTime 0.02, this step is 0.2 units.
                Vector3 newPos = _owner.transform.position + _dir * _buffValue * Time.deltaTime;
                //障碍处理
                if (Physics.Raycast(new Ray(_owner.transform.position, _dir), out _hit, 1, 1<<LayerMask.NameToLayer("Wall")))
                {
                    // The owner is placed 1 unit short of the wall hit, and the pull ends.
                    _owner.transform.position = _hit.point - _dir * 1f;
                    Finish();
                }
                else if (Vector3.Distance(newPos, _targetPos) < _buffValue * Time.deltaTime)
                {
                    // When less than one step remains, the owner snaps onto the target instead of
                    // overshooting.
                    _owner.transform.position = _targetPos;
                    Finish();
                }
                else
                {
                    _owner.transform.position = newPos;
                }
            }

        }

        public override void Finish()
        {
            if (_owner.playerStateNum[(int)global::PlayerState.MoveLock] > 0)
            {
                // Cleared to 0 regardless of its count, matching the assignment in StartLogic.
                _owner.playerStateNum[(int)global::PlayerState.MoveLock] = 0;
            }
            base.Finish();
        }
    }


}
