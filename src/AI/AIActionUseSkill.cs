/*
 * Attack action: it picks a target, follows it across the navmesh and fires a configured skill
 * once nothing blocks the line and the target is within a range that grows with the bot's press
 * time. Action drives three timers: following every 0.2 seconds, searching every 3 divided by the
 * AI level seconds, and hazard checks that back off 0.4 seconds while the bot cannot attack. After
 * a cast the skill sits in cooldown, and the action reports Finished when _finishTime passes;
 * CanInterrupt refuses until then.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using SkillTrigger;

namespace AI
{
    public class AIActionUseSkill : AIActionBase
    {
        private float _searchTime;
        private float _followTime;
        /// <summary>
        /// Set only while the bot cannot attack, so hazard checks otherwise run on every call that
        /// has a target.
        /// </summary>
        private float _raycastTime;
        private float _finishTime;
        /// <summary>
        /// Press time the bot must exceed before a distant target is checked; 0 for skills that are
        /// not weapons.
        /// </summary>
        private float _skillPressTime;
        private float _range;
        private string _skillIdStr;
        private CharacterBaseCtrl _target;
        private RuneSkillData _runeSkillDt = null;


        public AIActionUseSkill(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
            string[] strs = CommonFunction.ParseString(param);
            _skillIdStr = strs[0];
            _runeSkillDt = SkillTrigger.ParseSkillTxt.Instance.AddRuneSkillData(_skillIdStr);
            // The starting range is the skill distance plus 3; SearchTarget replaces it once a
            // target is found.
            _range = _runeSkillDt.Distance + 3;
        }
        public override bool CanInterrupt()
        {
            return base.CanInterrupt() && Time.time >= _finishTime;
        }
        public override void Action()
        {
            // In cooldown, or with no controller, the action waits out _finishTime and then
            // reports Finished.
            if (_ctrl == null || _ctrl.SkillComponent.InSkillCD(_skillIdStr))
            {
                if (Time.time >= _finishTime)
                {
                    Finish();

                }
                return;
            }
            if (_target != null)
            {
                if (Time.time > _followTime)
                {
                    FollowTarget();
                }
                if (Time.time > _raycastTime)
                {
                    // Within squared distance 2, about 1.41 units, the check runs at once; farther
                    // targets wait until the bot's press time exceeds _skillPressTime.
                    if ((_target != null) && Vector3.SqrMagnitude(_ctrl.transform.position - _target.transform.position) < 2)
                    {
                        CheckHazard();
                    }
                    else
                    if (((PlayerCtrl)_ctrl).TrullyPressTime > _skillPressTime)
                    {
                        CheckHazard();
                    }
                }
            }
            // Search runs after the follow and hazard steps, so a newly found target is first
            // followed on the next call.
            if (Time.time > _searchTime)
            {
                SearchTarget();
            }
        }

        private void SearchTarget()
        {
            if (PlayerCtrl.LocalPlayerInstance == null)
            {
                Finish();
                _finishTime = 0;
                return;
            }
            // Example: AI level 3 searches every second, level 6 every half second.
            _searchTime = Time.time + 3.0f / _ctrl.AiLevel;
            bool hit = false;
            float rate = UnityEngine.Random.Range(0, 1f);

            // Above level 3 the bot locks onto the local player with chance (level minus 3) times
            // 0.1, e.g. 20 percent at level 5.
            if (_ctrl.AiLevel > 3)
            {
                if ((_ctrl.AiLevel - 3) * 0.1f >= rate)
                {
                    hit = true;
                }
            }
            else
            {
                if (PlayerCtrl.LocalPlayerInstance.InLavaTime > 0)
                {
                    if ((_ctrl.AiLevel - 3) * 0.1f >= rate)
                    {
                        hit = true;
                    }
                }
            }
            // The player is taken only when a linecast on layer mask 1024 finds nothing in
            // between; otherwise SkillTools supplies a target of the skill's target kind.
            if (hit && !Physics.Linecast(_ctrl.transform.position, PlayerCtrl.LocalPlayerInstance.transform.position, 1024))
            {
                _target = PlayerCtrl.LocalPlayerInstance;
            }
            else
            {
                _target = SkillTools.GetSkillTarget(_ctrl, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, 200, true);
            }

            if (_target != null)
            {
                // For the local player the range becomes the length along the bot-to-player
                // direction that spans 3 units along the camera's right axis (under 45 or over 135
                // degrees) or across it (45 to 135 degrees), capped at the skill distance.
                if (_target == PlayerCtrl.LocalPlayerInstance)
                {
                    Vector3 fromVec = _target.transform.position - _ctrl.transform.position;
                    fromVec.y = 0;
                    Vector3 toVec = Camera.main.transform.right;
                    toVec.y = 0;
                    var ang = Vector3.Angle(fromVec.normalized, toVec);
                    if (ang < 45)
                    {
                        // Example: at 30 degrees 3 / cos 30 is about 3.46, so a skill distance of
                        // 6 gives a range of 3.46.
                        _range = Mathf.Min(Mathf.Abs(3 / Mathf.Cos(ang * Mathf.Deg2Rad)), _runeSkillDt.Distance);
                    }
                    else if (ang >= 45 && ang < 90)
                    {
                        _range = Mathf.Min(Mathf.Abs(3 / Mathf.Sin(ang * Mathf.Deg2Rad)), _runeSkillDt.Distance);
                    }
                    else if (ang > 90 && ang <= 135)
                    {
                        _range = Mathf.Min(Mathf.Abs(3 / Mathf.Sin(ang * Mathf.Deg2Rad)), _runeSkillDt.Distance);
                    }
                    else if (ang > 135 && ang <= 180)
                    {
                        _range = Mathf.Min(Mathf.Abs(3 / Mathf.Cos(ang * Mathf.Deg2Rad)), _runeSkillDt.Distance);
                    }
                }
                else
                {
                    _range = _runeSkillDt.Distance;
                }
                float distanceToEnemy = (Vector3.Distance((_target.transform.position), _ctrl.transform.position));
                // Weapon skills need a press time of 0.35 plus a tenth of the distance, capped at
                // 5.35; e.g. 20 units gives 2.35 seconds.
                bool isWeapon = BaseRefDataSingleton<RefWeaponList>.Instance.IsWeapon(_runeSkillDt.SkillId);
                if (isWeapon)
                {
                    _skillPressTime = Mathf.Min(5.35f, 0.35f + distanceToEnemy / 10);
                }
                else
                {
                    _skillPressTime = 0;
                }
            }
            else
            {
                // With no target the action finishes and _finishTime drops to 0, so CanInterrupt
                // and the cooldown wait pass at once.
                Finish();
                _finishTime = 0;
            }
        }

        private void FollowTarget()
        {
            if (_target.HasDead)
            {
                // A dead target is dropped and a new one is picked at the next search.
                _target = null;
                return;
            }
            if ((_target != null) && (!_target.HasDead))
            {
                NavMeshHit hit;
                if (NavMesh.SamplePosition(new Vector3(_target.transform.position.x, 1.4f, _target.transform.position.z), out hit, 4, 1))
                {
                    _ctrl.AiMoveComponent.Move(hit.position, 0, null);
                    // The follow timer is pushed only after a successful sample, so a failed
                    // sample is retried on the next call.
                    _followTime = Time.time + 0.2f;
                }
            }
        }

        /// <summary>
        /// 射线检测当前是否被挡住。
        /// </summary>
        private void CheckHazard()
        {
            if (_target == null)
            {
                return;
            }
            if (!_ctrl.CanAttack)
            {
                // While the bot cannot attack, checks back off for 0.4 seconds.
                _raycastTime = Time.time + 0.4f;
                return;
            }
            bool isCanAttack = true;
            // When the bot targets itself, the ray and range tests are skipped.
            if (_ctrl != _target)
            {
                // The allowed distance is _range scaled by press time: range 4 and press time 1.5
                // allow up to 4 × 1.3 = 5.2 units.
                float distance = Vector3.Magnitude(_ctrl.transform.position - _target.transform.position);
                Ray ray = new Ray(_ctrl.transform.position, (_target.transform.position - _ctrl.transform.position).normalized);
                // Any hit on layer mask 9216 between bot and target blocks the shot.
                if (Physics.Raycast(ray, distance, 9216))
                {

                    isCanAttack = false;
                }
                else
                {
                    //仇敌自己的范围先判定。。一次
                    if (distance > _range * (1.0f + ((PlayerCtrl)_ctrl).TrullyPressTime * 0.2f))
                    {
                        isCanAttack = false;
                    }
                }
            }
            if (isCanAttack)
            {
                if (_runeSkillDt != null)
                {
                    // The default aim point is the target's position; Area type 1, Special skills
                    // whose pointer type is not 2, and Ball skills send Vector3.zero instead.
                    Vector3 target = _target.transform.position;
                    if (_runeSkillDt.SkillType == RuneSkillType.Area)
                    {
                        AreaRune data = _runeSkillDt.ActionData as AreaRune;

                        if (data.AreaType == 1)
                        {
                            target = Vector3.zero;
                        }
                    }
                    else if (_runeSkillDt.SkillType == RuneSkillType.Special)
                    {
                        SpecialRuneData aimData = _runeSkillDt.ActionData as SpecialRuneData;
                        if (aimData.PointerType == 2)
                        {
                            target = _target.transform.position;
                        }
                        else
                        {
                            target = Vector3.zero;
                        }
                        if (aimData.Type == 2)
                        {
                            // Special type 2 delays following by the cast time plus margin and
                            // pauses the AI component.
                            _followTime = Time.time + _runeSkillDt.RuneFxData.Delay + _runeSkillDt.GetDuration() + UnityEngine.Random.Range(1.4f - _ctrl.AiLevel * 0.2f, 1.7f - _ctrl.AiLevel * 0.2f);
                            _ctrl.AiComponent.Pause = true;
                        }
                    }
                    else if (_runeSkillDt.SkillType == RuneSkillType.Ball)
                    {
                        target = Vector3.zero;
                    }
                    // Cast and cooldown happen only when the skill component reports ReadyFire;
                    // otherwise _raycastTime is unchanged and the next call checks again.
                    if (((AISkillComponent)_ctrl.SkillComponent).ReadyFire)
                    {
                        _ctrl.GetComponent<AIControlComponent>().UseSkill(_runeSkillDt.SkillId, _target, target);
                        _ctrl.SkillComponent.GetSkillItemBySkillId(_runeSkillDt.SkillId).GoToCD(true);
                        // Example: delay 0.2, duration 0.8 and level 3 give 1.0 plus 0.8 to 1.1
                        // seconds.
                        float delay = _runeSkillDt.RuneFxData.Delay + _runeSkillDt.GetDuration() + UnityEngine.Random.Range(1.4f - _ctrl.AiLevel * 0.2f, 1.7f - _ctrl.AiLevel * 0.2f);
                        _finishTime = Time.time + delay;
                    }
                    // In the lava guide room the local player's guide message becomes 4 and the
                    // action ends after the first check that reaches here, whether or not the
                    // skill fired.
                    if (GameDataManager.RoomType == RoomType.LavaGuide)
                    {
                        PlayerCtrl.LocalPlayerInstance.AiComponent.ReceiveGuideMsg = 4;
                        Finish();
                    }
                    
                }
            }
        }

        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
