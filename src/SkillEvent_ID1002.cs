using UnityEngine;

/// <summary>
/// Skill 1002: a cone of bullets, ConeShots of them spread over the cast's width (degrees) around its
/// centre yaw (the cast's angle when it gives no width).
/// </summary>
public class SkillEvent_ID1002 : BaseSkillEvent
{
    public const int ConeShots = 5;

    public override void SkillActionLocal(SkillParameterData spd)
    {
        float center = spd.width > 0 ? spd.center : spd.skillAngle.y;
        float width = spd.width > 0 ? spd.width : 25;
        Vector3 angle = spd.skillAngle;
        for (int i = 0; i < ConeShots; i++)
        {
            spd.skillAngle = new Vector3(angle.x, center - width * 0.5f + width * i / (ConeShots - 1), angle.z);
            Shot(spd, SkillDamageType.Skill_Bullet);
        }
        spd.skillAngle = angle;
    }
}
