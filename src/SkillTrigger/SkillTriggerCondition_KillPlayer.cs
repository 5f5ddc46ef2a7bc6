/*
 * Condition met when a player's character has zero health, looking the character up by stored id
 * on every check.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_KillPlayer : SkillTriggerConditionBase
    {
        private string _playerId = string.Empty;
        public SkillTriggerCondition_KillPlayer()
        {
        }

        public override void Init(string[] param)
        {
            // Only the first parameter is read; an empty array throws here.
            _playerId = param[0];
        }

        public override bool CheckCondition()
        {
            CharacterBaseCtrl characterBaseCtrl = RoomDataManager.instance.GetPlayerCtrl(_playerId);
            // A player missing from the room counts as not killed; only health exactly zero
            // passes.
            if (characterBaseCtrl != null && characterBaseCtrl.Health == 0)
            {
                return true;
            }

            return false;
        }
    }
}
