/*
 * Action that reports Finished whenever a random cooldown has run out, then starts a new cooldown.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionExpression : AIActionBase
    {
        private float _cdTime;



        public AIActionExpression(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {

        }
        public override void Action()
        {
            if (Time.time > _cdTime)
            {
                Finish();
                // The int overload of Random.Range excludes its max, so the next cooldown is 10 to
                // 19 whole seconds; _cdTime starts at 0, so the first call finishes at once.
                _cdTime = Time.time + UnityEngine.Random.Range(10, 20);
            }
        }
        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
