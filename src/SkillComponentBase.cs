using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skills of a fighter: one SkillEntityBase per rune skill id, each with its own SkillMain (the
/// weapon's as a charged SkillEntityCharge), their cooldowns, the skill cast last and the passive
/// skills picked up.
/// </summary>
public class SkillComponentBase
{
    protected CharacterBaseCtrl _ctrl;
    protected List<SkillEntityBase> _skills = new List<SkillEntityBase>();
    protected List<string> _passives = new List<string>();
    protected SkillEntityCharge _skillEntityCharge;
    protected string _curUseSkillId = string.Empty;

    public List<SkillEntityBase> Skills
    {
        get { return _skills; }
    }

    /// <summary>
    /// The weapon's skill, or null when the fighter holds none.
    /// </summary>
    public SkillEntityCharge SkillEntityCharge
    {
        get { return _skillEntityCharge; }
    }

    /// <summary>
    /// The skill cast last while it still plays, else empty.
    /// </summary>
    public string CurUseSkillId
    {
        get { return _curUseSkillId; }
    }

    public List<string> Passives
    {
        get { return _passives; }
    }

    /// <summary>
    /// Builds the skills of the ids, each once; an id without a rune skill is left out (logged).
    /// </summary>
    public virtual void Init(CharacterBaseCtrl ctrl, string[] skillIds)
    {
        Clear();
        _ctrl = ctrl;
        PlayerCtrl pc = ctrl as PlayerCtrl;
        string weaponSkill = pc != null && pc.WponComponent != null && pc.WponComponent.WponData != null ? pc.WponComponent.WponData.SkillId : null;
        for (int i = 0; i < skillIds.Length; i++)
        {
            if (string.IsNullOrEmpty(skillIds[i]) || GetSkillItemBySkillId(skillIds[i]) != null)
            {
                continue;
            }
            SkillMain main = SkillTrigger.ParseSkillTxt.Instance.GetSkillMain(ctrl.OwnerID, skillIds[i]);
            if (main == null)
            {
                continue;
            }
            RuneSkillData dt = SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(skillIds[i]);
            if (skillIds[i] == weaponSkill)
            {
                _skillEntityCharge = new SkillEntityCharge(ctrl, dt, main);
                _skills.Add(_skillEntityCharge);
            }
            else
            {
                _skills.Add(new SkillEntityBase(ctrl, dt, main));
            }
        }
    }

    /// <summary>
    /// Forgets the skill cast last once it has played out.
    /// </summary>
    public virtual void OnUpdate()
    {
        if (_curUseSkillId.Length > 0)
        {
            SkillEntityBase entity = GetSkillItemBySkillId(_curUseSkillId);
            if (entity == null || !entity.SkillMain.IsPlaying)
            {
                _curUseSkillId = string.Empty;
            }
        }
    }

    /// <summary>
    /// Stops every skill and drops them all.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _skills.Count; i++)
        {
            _skills[i].Clear();
        }
        _skills.Clear();
        _skillEntityCharge = null;
        _curUseSkillId = string.Empty;
    }

    /// <summary>
    /// The fighter died: what its skills still play stops.
    /// </summary>
    public void Dead()
    {
        for (int i = 0; i < _skills.Count; i++)
        {
            _skills[i].Clear();
        }
        _curUseSkillId = string.Empty;
    }

    public SkillEntityBase GetSkillItemBySkillId(string skillId)
    {
        for (int i = 0; i < _skills.Count; i++)
        {
            if (_skills[i].SkillId == skillId)
            {
                return _skills[i];
            }
        }
        return null;
    }

    /// <summary>
    /// True while the skill cools down, and for a skill the fighter does not hold.
    /// </summary>
    public bool InSkillCD(string skillId)
    {
        SkillEntityBase entity = GetSkillItemBySkillId(skillId);
        return entity == null || entity.InCD;
    }

    /// <summary>
    /// Casts the skill toward the target (no cooldown check: the caller checks InSkillCD and starts
    /// the cooldown).
    /// </summary>
    public virtual void UseSkill(string skillId, SkillTarget target)
    {
        SkillEntityBase entity = GetSkillItemBySkillId(skillId);
        if (entity == null)
        {
            DebugGame.LogError("未拥有技能: " + skillId);
            return;
        }
        if (_ctrl.HasDead)
        {
            return;
        }
        entity.UseSkill(target);
        _curUseSkillId = skillId;
    }

    public void AddPassive(string passiveId)
    {
        _passives.Add(passiveId);
    }

    public void RemovePassive(string passiveId)
    {
        _passives.Remove(passiveId);
    }
}
