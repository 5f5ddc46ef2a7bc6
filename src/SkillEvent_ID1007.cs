/// <summary>
/// Skill 1007: a seeking shot that follows the nearest enemy in its range and hits only it (flies
/// straight when there is none).
/// </summary>
public class SkillEvent_ID1007 : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        SkillSystem ss = GetSkillObject(spd);
        CharacterBaseCtrl target = SkillTools.GetSkillTarget(_pc, SkillTargetEnum.Enemy, _info != null ? _info.skillRange : 10, true);
        if (target is PlayerCtrl)
        {
            ss.tracePlayerID = target.OwnerID;
            ss.tracePlayer_T = (PlayerCtrl)target;
        }
        ss.StartMove(NewPara(spd, SkillDamageType.Skill_Trace));
        AddBullet(ss);
    }
}
