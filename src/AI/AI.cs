/*
 * Abstract rule that holds one AI entry's data, its owning component, its logic state, up to two
 * gating conditions and one action, with abstract hooks for setup, running, condition checks,
 * pausing, starting, resetting and teardown.
 */
using UnityEngine;
using UnityEngine.Events;
using AI;

namespace AI
{
    public abstract class AI : AIInterface
    {
        protected AIData _data;
        protected AIComponent _aiComponent;
        protected AiLogicState _state;
        /// <summary>
        /// The two conditions gate the rule and the action is the work it performs; subclasses fill
        /// all three during Init.
        /// </summary>
        protected ConditionBase _con1;
        protected ConditionBase _con2;
        protected AIActionBase _action;
        public AIData Data { get { return _data; } }
        public AiLogicState State { get { return _state; } }
        public AIActionBase ActionPart { get { return _action; } }
        public abstract void Init(AIComponent component, AIData dt);
        public abstract void Action();
        public abstract bool CheckCondition();
        public abstract void Destroy();
        public abstract void Pause();
        public abstract void StartAI();
        public abstract void Reset();
    }
}
