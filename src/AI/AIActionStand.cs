using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    /// <summary>
    /// Action that stops the bot's movement and finishes on its first call.
    /// </summary>
    public class AIActionStand : AIActionBase
    {
        public AIActionStand(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
        }
        public override void Action()
        {
            // Stop runs before Finish, so the bot is halted even though the rule ends in the same
            // call.
            _ctrl.AiMoveComponent.Stop();
            Finish();
        }
        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
