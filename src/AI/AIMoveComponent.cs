using System;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// Walks a robot to a destination over the ground, one frame per OnUpdate (master client),
    /// through the fighter's SmartMove, keeping to the floor tiles as an agent keeps to the floor
    /// its NavMesh was baked on. On arrival, or once the walk has taken clearly longer than
    /// the distance needs (blocked), it stops and calls the arrival callback.
    /// </summary>
    public class AIMoveComponent
    {
        /// <summary>
        /// Distance under which a destination counts as reached when no stop distance is given.
        /// </summary>
        private const float ArriveDistance = 0.3f;

        /// <summary>
        /// How far from the floor's edge the robot keeps (its width).
        /// </summary>
        private const float AgentRadius = 0.5f;

        private CharacterBaseCtrl _ctrl;
        private bool _moving;
        private Vector3 _destination;
        private float _stopDistance;
        private float _giveUpTime;
        private Action _onArrive;

        public AIMoveComponent(CharacterBaseCtrl ctrl)
        {
            _ctrl = ctrl;
        }

        /// <summary>
        /// Walks toward dest until within stopDistance, then calls onArrive (may be null). A new
        /// call replaces the walk in progress without calling its callback.
        /// </summary>
        public void Move(Vector3 dest, float stopDistance, Action onArrive)
        {
            _destination = dest;
            _stopDistance = Mathf.Max(stopDistance, ArriveDistance);
            _onArrive = onArrive;
            Vector3 offset = dest - _ctrl.transform.position;
            offset.y = 0;
            _giveUpTime = Time.time + offset.magnitude / Mathf.Max(_ctrl.MoveSpeed, 0.1f) + 2f;
            if (!_moving)
            {
                _moving = true;
                _ctrl.characterAni.SetFloat(CharacterBaseCtrl.Float_speed, 2f);
            }
        }

        /// <summary>
        /// Stops walking; the callback is not called.
        /// </summary>
        public void Stop()
        {
            _onArrive = null;
            if (_moving)
            {
                _moving = false;
                _ctrl.characterAni.SetFloat(CharacterBaseCtrl.Float_speed, 0f);
            }
        }

        public void OnUpdate()
        {
            if (!_moving)
            {
                return;
            }
            Vector3 offset = _destination - _ctrl.transform.position;
            offset.y = 0;
            if (offset.magnitude <= _stopDistance || Time.time > _giveUpTime)
            {
                Action onArrive = _onArrive;
                Stop();
                if (onArrive != null)
                {
                    onArrive();
                }
                return;
            }
            // A step past the floor's edge goes along the edge, or waits.
            Vector3 pos = _ctrl.transform.position;
            if (!OverFloor(pos + offset.normalized * AgentRadius) && OverFloor(pos))
            {
                Vector3 alongX = new Vector3(offset.x, 0f, 0f);
                Vector3 alongZ = new Vector3(0f, 0f, offset.z);
                offset = OverFloor(pos + alongX.normalized * AgentRadius) ? alongX : (OverFloor(pos + alongZ.normalized * AgentRadius) ? alongZ : Vector3.zero);
                if (offset.sqrMagnitude < 1e-6f)
                {
                    return;
                }
            }
            // On a sunk tile (in the lava) the robot climbs the side of a standing tile ahead that is lower
            // than itself, as an agent keeps to the floor its NavMesh was baked on.
            Bounds body = _ctrl.characterController.bounds;
            Vector3 step = pos + offset.normalized * (body.extents.x + AgentRadius);
            RaycastHit top;
            if (_ctrl.CanMove && OverFloor(pos) && Physics.Raycast(new Vector3(step.x, body.max.y, step.z), Vector3.down, out top, 2f * body.extents.y, 1 << LayerMask.NameToLayer("Wall")))
            {
                _ctrl.characterController.Move(Vector3.up * (top.point.y - body.min.y));
            }
            _ctrl.SmartMove(offset);
        }

        /// <summary>
        /// A floor tile (the "Wall" layer, risen or sunk) lies under the point.
        /// </summary>
        private static bool OverFloor(Vector3 point)
        {
            RaycastHit hit;
            return Physics.Raycast(point + Vector3.up, Vector3.down, out hit, 20f, 1 << LayerMask.NameToLayer("Wall"));
        }

        public void Clear()
        {
            Stop();
        }
    }
}
