using Photon.Pun;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// A robot's hands, added by AI_Init: on the master client it holds the charge of its hero
    /// (up to MaxPressTime past its level's start) while the round runs and the robot has a skill
    /// and is ready to fire, and UseSkill turns the model to the aim and casts.
    /// </summary>
    public class AIControlComponent : MonoBehaviour
    {
        private CharacterBaseCtrl _ctrl;

        private CharacterBaseCtrl Ctrl
        {
            get
            {
                if (_ctrl == null)
                {
                    _ctrl = GetComponent<CharacterBaseCtrl>();
                }
                return _ctrl;
            }
        }

        private void Update()
        {
            PlayerCtrl pc = Ctrl as PlayerCtrl;
            if (pc == null || pc.AiComponent == null || pc.HasDead || !PhotonNetwork.IsMasterClient || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start)
            {
                return;
            }
            AISkillComponent skill = pc.SkillComponent as AISkillComponent;
            if (skill != null && skill.Skills.Count > 0 && skill.ReadyFire)
            {
                pc.PressTime = Mathf.Min(pc.PressTime + Time.deltaTime, pc.InitPressTime + PlayerCtrl.MaxPressTime);
            }
        }

        /// <summary>
        /// Casts the skill at aim (a world position; zero aims at the target, or straight ahead
        /// without one), facing it first, then releases the charge.
        /// </summary>
        public void UseSkill(string skillId, CharacterBaseCtrl target, Vector3 aim)
        {
            Transform model = Ctrl.characterAni.transform;
            if (aim == Vector3.zero)
            {
                aim = target != null ? target.transform.position : transform.position + model.forward;
            }
            Vector3 dir = aim - transform.position;
            dir.y = 0;
            if (dir != Vector3.zero)
            {
                model.rotation = Quaternion.LookRotation(dir);
            }
            ((AISkillComponent)Ctrl.SkillComponent).Fire(skillId, model.eulerAngles, aim, target != null ? target.OwnerID : "0");
            PlayerCtrl pc = Ctrl as PlayerCtrl;
            if (pc != null)
            {
                pc.PressTime = pc.InitPressTime;
            }
        }
    }
}
