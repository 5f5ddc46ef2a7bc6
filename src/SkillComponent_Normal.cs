using System.Collections.Generic;
using Photon.Pun;

/// <summary>
/// The skills of a player on its own client: each cast also plays on the other clients' copies of
/// the player (RPC_UseSkillNoConditgion); ActiveSkills are the skills its buttons cast.
/// </summary>
public class SkillComponent_Normal : SkillComponentBase
{
    public List<RuneSkillData> ActiveSkills
    {
        get
        {
            List<RuneSkillData> list = new List<RuneSkillData>();
            for (int i = 0; i < _skills.Count; i++)
            {
                list.Add(_skills[i].Data);
            }
            return list;
        }
    }

    public override void UseSkill(string skillId, SkillTarget target)
    {
        base.UseSkill(skillId, target);
        if (GetSkillItemBySkillId(skillId) != null && !_ctrl.HasDead)
        {
            _ctrl.photonView.RPC("RPC_UseSkillNoConditgion", RpcTarget.Others, skillId, target.Pos, target.Euler, target.TargetId, target.TargetType, 0);
        }
    }
}
