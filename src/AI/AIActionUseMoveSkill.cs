/*
 * Action that casts a movement skill toward a random idle lava ground, then holds until the
 * skill's delay, duration and a level-based margin have passed. While the skill is in cooldown it
 * waits for that finish time and then reports Finished, and CanInterrupt refuses until the same
 * time. Without a WarLockScene it finishes at once.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionUseMoveSkill : AIActionBase
    {
        private WarLockScene _warlockScene;
        private string _skillIdStr;
        private float _finishTime;
        private RuneSkillData _runeSkillDt = null;
        public AIActionUseMoveSkill(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
            if (MyGameMgr_Extensions_Normal.instance != null)
            {
                _warlockScene = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>();
            }
            string[] strs = CommonFunction.ParseString(param);
            // The first param field is the skill id; its rune data is registered here and the
            // string is kept for cooldown checks.
            _runeSkillDt = SkillTrigger.ParseSkillTxt.Instance.AddRuneSkillData(strs[0]);
            _skillIdStr = strs[0];
        }
        public override bool CanInterrupt()
        {
            // Even an interruptible action holds until the current cast's finish time.
            return base.CanInterrupt() && Time.time >= _finishTime;
        }
        public override void Action()
        {
            if (_ctrl.SkillComponent.InSkillCD(_skillIdStr))
            {
                if (Time.time >= _finishTime)
                {
                    Finish();
                }
                return;
            }

            if (_warlockScene != null)
            {
                // _finishTime starts at 0, so the first call casts at once.
                if (Time.time >= _finishTime)
                {
                    UseSkilltoLand();
                }
            }
            else
            {
                Finish();
            }
        }

        protected void UseSkilltoLand()
        {
            List<LavaGround> safeLandList = new List<LavaGround>();
            LavaGround _curLand = null;
            int count = _warlockScene.DropAreaList.Count;
            for (int i = 0; i < count; i++)
            {
                if (_warlockScene.DropAreaList[i].State == LavaGroundStateEnum.Idle)
                {
                    safeLandList.Add(_warlockScene.DropAreaList[i]);
                }
            }
            // With no idle ground left there is nowhere to go.
            if (safeLandList.Count == 0)
            {
                Finish();
                return;
            }
            int landIndex = UnityEngine.Random.Range(0, safeLandList.Count);
            _curLand = safeLandList[landIndex];
            if (_runeSkillDt != null)
            {
                // Skills other than Special are cast with Vector3.zero as the target point.
                Vector3 target = Vector3.zero;

                if (_runeSkillDt.SkillType == RuneSkillType.Special)
                {
                    SpecialRuneData sr = _runeSkillDt.ActionData as SpecialRuneData;
                    // Guide message 3 aims one unit along the character model's right, flattened
                    // to y 0, instead of toward the ground.
                    if (_ctrl.AiComponent.ReceiveGuideMsg == 3)
                    {
                        target = _ctrl.transform.position + _ctrl.characterAni.transform.right;
                        target.y = 0;
                    }
                    else
                    {
                        // The skill distance from the bot toward the ground, as a world point.
                        target = _ctrl.transform.position + (_curLand.Vec.position - _ctrl.transform.position).normalized * _runeSkillDt.Distance;
                    }
                    // Special type 2 also sets Pause on the bot's AI component.
                    if (sr.Type == 2)
                    {
                        _ctrl.AiComponent.Pause = true;
                    }
                }
                _ctrl.GetComponent<AIControlComponent>().UseSkill(_runeSkillDt.SkillId, null, target);
                _ctrl.SkillComponent.GetSkillItemBySkillId(_runeSkillDt.SkillId).GoToCD(true);
                // Example: delay 0.5, duration 1 and AI level 2 give 1.5 plus 1.0 to 1.3 seconds,
                // so the finish time is 2.5 to 2.8 seconds from now; each level trims the margin
                // by 0.2.
                _finishTime = Time.time + _runeSkillDt.RuneFxData.Delay + _runeSkillDt.GetDuration() + UnityEngine.Random.Range(1.4f - _ctrl.AiLevel * 0.2f, 1.7f - _ctrl.AiLevel * 0.2f);
            }
        }
        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
