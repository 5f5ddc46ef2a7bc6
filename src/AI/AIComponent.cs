using System.Collections.Generic;

namespace AI
{
    /// <summary>
    /// A robot's brain: one AIBase entry per AIData row of its configuration, in priority order.
    /// Each tick (master client) it starts the first entry whose conditions hold when none runs,
    /// lets an entry that may interrupt the running one take over when that one can be
    /// interrupted, runs the current entry, and re-arms it once finished.
    /// </summary>
    public class AIComponent
    {
        private CharacterBaseCtrl _ctrl;
        private List<AIBase> _aiList = new List<AIBase>();
        private AIBase _curAI;
        private bool _pause;

        /// <summary>
        /// Step of the lava guide told to this AI (3: jump right, 4: the hero has fired).
        /// </summary>
        public int ReceiveGuideMsg { get; set; }

        public CharacterBaseCtrl Ctrl
        {
            get { return _ctrl; }
        }

        /// <summary>
        /// Set while a skill that holds the robot still is cast; the AI waits until the robot's
        /// skill component is ready to fire again.
        /// </summary>
        public bool Pause
        {
            set { _pause = value; }
        }

        public AIComponent(CharacterBaseCtrl ctrl, List<AIData> dataList)
        {
            _ctrl = ctrl;
            for (int i = 0; i < dataList.Count; i++)
            {
                AIBase ai = new AIBase();
                ai.Init(this, dataList[i]);
                // An entry without an action has nothing to run.
                if (ai.ActionPart != null)
                {
                    _aiList.Add(ai);
                }
            }
        }

        public void OnUpdate()
        {
            if (_pause)
            {
                AISkillComponent skill = _ctrl.SkillComponent as AISkillComponent;
                if (skill != null && !skill.ReadyFire)
                {
                    return;
                }
                _pause = false;
            }
            AIBase next = null;
            for (int i = 0; i < _aiList.Count; i++)
            {
                AIBase ai = _aiList[i];
                if (ai == _curAI)
                {
                    continue;
                }
                if (_curAI != null && !(ai.CanInterruptOtherAI(_curAI) && _curAI.ActionPart.CanInterrupt()))
                {
                    continue;
                }
                if (ai.CheckCondition())
                {
                    next = ai;
                    break;
                }
            }
            if (next != null)
            {
                if (_curAI != null)
                {
                    _curAI.Reset();
                }
                _curAI = next;
                _curAI.StartAI();
            }
            if (_curAI == null)
            {
                return;
            }
            _curAI.Action();
            if (_curAI.State == AiLogicState.Finished)
            {
                _curAI.Reset();
                _curAI = null;
            }
        }

        /// <summary>
        /// Stops the running entry and the walk, and drops every entry.
        /// </summary>
        public void Clear()
        {
            if (_curAI != null)
            {
                _curAI.Reset();
                _curAI = null;
            }
            if (_ctrl.AiMoveComponent != null)
            {
                _ctrl.AiMoveComponent.Stop();
            }
            _aiList.Clear();
        }
    }
}
