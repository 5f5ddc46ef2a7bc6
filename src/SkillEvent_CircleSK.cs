/// <summary>
/// An area skill: an area at the cast's birth point, sized by the skill's range. The lasting areas
/// (6007, 6103, 7003, 7004, 3103) hit every half second, the others once.
/// </summary>
public class SkillEvent_CircleSK : BaseSkillEvent
{
    public override void SkillActionLocal(SkillParameterData spd)
    {
        switch (_skillId)
        {
            case RefParameterOutPut.SKILL_ID_6007:
            case RefParameterOutPut.SKILL_ID_6103:
            case RefParameterOutPut.SKILL_ID_7003:
            case RefParameterOutPut.SKILL_ID_7004:
            case RefParameterOutPut.SKILL_ID_3103:
                Circle(spd, SkillDamageType.Skill_AreaContinueHit);
                break;
            default:
                Circle(spd, SkillDamageType.Skill_Once);
                break;
        }
    }
}
