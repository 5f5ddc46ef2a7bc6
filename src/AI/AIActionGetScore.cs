/*
 * Action that keeps walking the bot to the nearest bean position held by the game manager,
 * searching again only after the last move has called Finish and 0.3 seconds have passed since the
 * last pick.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionGetScore : AIActionBase
    {
        private const float _intervalTime = 0.3f;
        private float _time = 0;
        private bool _gotoNextPoint = true;
        public AIActionGetScore(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {

        }
        public override void Action()
        {
            SearchPoint();
        }
        private void SearchPoint()
        {
            if (!_gotoNextPoint || Time.time < _time)
            {
                return;
            }
            Vector2 point = Vector2.zero;
            // Distances are squared and measured on the XZ plane, so beans 100 units or more away
            // are never chosen.
            float dis = 10000;
            foreach (var pos in MyGameManager.Instance.AllBeansPosDic_public.Values)
            {
                float tempDis = Vector2.SqrMagnitude(pos - new Vector2(_ctrl.transform.position.x, _ctrl.transform.position.z));
                if (dis > tempDis)
                {
                    point = pos;
                    dis = tempDis;
                }
            }
            // Vector2.zero stands for no bean found; then the throttle timer is not reset and the
            // search runs again on the next call.
            if (point != Vector2.zero)
            {
                _time = Time.time + _intervalTime;
                NavMeshHit hit;
                if (NavMesh.SamplePosition(new Vector3(point.x, 0, point.y), out hit, 4.0f, 1))
                {
                    _gotoNextPoint = false;
                    _ctrl.AiMoveComponent.Move(hit.position, 0, Finish);
                }
            }
        }
        /// <summary>
        /// Only re-arms the search; _state is never set, so this action does not report Finished on
        /// its own.
        /// </summary>
        public override void Finish()
        {
            _gotoNextPoint = true;
        }
    }
}
