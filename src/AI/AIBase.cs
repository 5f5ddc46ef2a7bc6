/*
 * Concrete rule that builds its two conditions and its action from AIData through AIHelper, runs
 * the action on each call and marks itself Finished when the action finishes. CheckCondition needs
 * both conditions to pass, and a missing condition counts as passed.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using SkillTrigger;
using AI;

namespace AI
{
    public class AIBase : AI
    {
        public AIBase()
        {
        }

        public override void Init(AIComponent component, AIData dt)
        {
            _aiComponent = component;
            _data = dt;
            _con1 = AIHelper.GetCondition((Condition)dt.Conditional1, dt.Con1Param);
            _con2 = AIHelper.GetCondition((Condition)dt.Conditional2, dt.Con2Param);
            _action = AIHelper.GetAIAction(component.Ctrl, dt);
            // When there is no action for this data, the rule is Finished at once.
            if (_action == null)
            {
                Destroy();
            }
        }
        public override void Action()
        {
            if (_action != null)
            {
                _action.Action();
                if (_action.State == AiLogicState.Finished)
                {
                    Destroy();
                }
            }
        }
        public bool CanInterruptOtherAI(AIBase ai)
        {
            // -1 lets this rule interrupt any other rule; otherwise only a rule whose action type
            // matches this rule's interrupt type.
            if (_data.InterruptActionType == -1)
            {
                return true;
            }
            else if (_data.InterruptActionType == ai.Data.ActionType)
            {
                return true;
            }
            return false;
        }

        public override bool CheckCondition()
        {
            bool check = true;
            if (_con1 != null)
            {
                check = _con1.CheckCondition(_aiComponent.Ctrl);
            }
            if (_con2 != null)
            {
                // && skips _con2 when _con1 has already failed.
                check = check && _con2.CheckCondition(_aiComponent.Ctrl);
            }
            return check;
        }
        public override void StartAI()
        {
            _state = AiLogicState.Running;
        }
        public override void Pause()
        {
            _state = AiLogicState.Pause;
        }
        public override void Reset()
        {
            _state = AiLogicState.Hold;
            // Requires a non-null _action, unlike Action, which checks for it.
            _action.Finish();
        }
        public override void Destroy()
        {
            _state = AiLogicState.Finished;
        }
    }
}
