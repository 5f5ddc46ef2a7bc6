/*
 * Action that moves the bot once to a fixed point read from its parameter and, on finishing, moves
 * the lava guide extension to step 2.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionGoToPos : AIActionBase
    {
        private bool _hasGo;
        private Vector3 _destination;


        public AIActionGoToPos(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
            // The first field of the parameter string is parsed as the destination vector.
            string[] strs = CommonFunction.ParseString(param);
            _destination = ValueParseTool.ToVector(strs[0]);
        }
        public override void Action()
        {
            // If sampling fails _hasGo stays false, so the move is retried on every call.
            if (!_hasGo)
            {
                GoToDestination();
            }
        }

        public void GoToDestination()
        {
            NavMeshHit hit;
            if (NavMesh.SamplePosition(_destination, out hit, 5, 1))
            {
                _hasGo = true;
                _ctrl.AiMoveComponent.Move(hit.position, 0.5f, Finish);
            }
        }

        public override void Finish()
        {
            _state = AiLogicState.Finished;
            (GameModeManager.Instance.Extension as MyGameMgr_Extensions_LavaGuide).SetStep(2);
        }
    }
}
