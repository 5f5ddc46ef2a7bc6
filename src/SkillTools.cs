using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Target picking for skills cast without a player's aim (robots).
/// </summary>
public static class SkillTools
{
    /// <summary>
    /// The nearest living fighter of the target kind, seen from the caster, within range; null if
    /// none. With checkCanLock, fighters that cannot be locked on (Invisible) are skipped.
    /// </summary>
    public static CharacterBaseCtrl GetSkillTarget(CharacterBaseCtrl caster, SkillTargetEnum targetType, float range, bool checkCanLock)
    {
        List<PlayerPrivateData> list = RoomDataManager.instance.GetPlayersBySkillTarget(caster.SideID, caster.OwnerID, targetType);
        CharacterBaseCtrl target = null;
        float minDis = range * range;
        for (int i = 0; i < list.Count; i++)
        {
            CharacterBaseCtrl ctrl = list[i].BaseCtrl;
            if (ctrl == null || ctrl.HasDead || ctrl.Health <= 0)
            {
                continue;
            }
            if (checkCanLock && ctrl.playerStateNum[(int)PlayerState.Invisible] > 0)
            {
                continue;
            }
            float dis = Vector3.SqrMagnitude(ctrl.transform.position - caster.transform.position);
            if (dis <= minDis)
            {
                minDis = dis;
                target = ctrl;
            }
        }
        return target;
    }
}
