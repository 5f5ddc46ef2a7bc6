/*
 * Base for bot actions: each holds the controlled character, a logic state that callers poll for
 * Finished, and an interrupt setting read by CanInterrupt; subclasses parse the param string
 * themselves.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public abstract class AIActionBase
    {
        protected CharacterBaseCtrl _ctrl;
        protected AiLogicState _state;
        public AiLogicState State { get { return _state; } }
        protected int _interruptType;
        protected string _interruptParam;

        public virtual bool CanInterrupt()
        {
            // Only interrupt type 1 allows interruption; any other value blocks it.
            return _interruptType == 1;
        }
        public abstract void Action();
        public abstract void Finish();

        public AIActionBase(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam)
        {
            _ctrl = ctrl;
            _interruptType = interrupt;
            _interruptParam = interruptParam;
        }
    }
}
