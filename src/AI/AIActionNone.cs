/*
 * Placeholder action that is already Finished when constructed, so the rule running it ends on its
 * first run.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionNone : AIActionBase
    {

        public AIActionNone(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
            Finish();
        }
        public override void Action()
        {

        }
        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
