using UnityEngine;

/// <summary>
/// One skill a fighter holds: its rune data, its SkillMain and its cooldown. A skill with a later
/// stage waiting, or with a second-press tab up (SetUITab), can be cast again before its cooldown.
/// </summary>
public class SkillEntityBase
{
    protected CharacterBaseCtrl _ctrl;
    protected RuneSkillData _data;
    protected SkillMain _skillMain;
    protected float _cdEndTime;
    private string _uiTab;
    private SubSkillBase.SkillRun _tabRun;

    public SkillEntityBase(CharacterBaseCtrl ctrl, RuneSkillData data, SkillMain skillMain)
    {
        _ctrl = ctrl;
        _data = data;
        _skillMain = skillMain;
    }

    public string SkillId
    {
        get { return _data.SkillId; }
    }

    public RuneSkillData Data
    {
        get { return _data; }
    }

    public SkillMain SkillMain
    {
        get { return _skillMain; }
    }

    /// <summary>
    /// The cooldown in seconds.
    /// </summary>
    public float CDTime
    {
        get { return _data.CD; }
    }

    public bool InCD
    {
        get { return Time.time < _cdEndTime && _tabRun == null && !_skillMain.WaitingNextStage; }
    }

    /// <summary>
    /// The sprite of the skill button's second-press tab while it is up, else null.
    /// </summary>
    public string UITab
    {
        get { return _uiTab; }
    }

    /// <summary>
    /// Starts the cooldown (shortened by the caster's SkillCd bonus), unless the skill still waits for
    /// a later press; false ends it.
    /// </summary>
    public void GoToCD(bool start)
    {
        if (!start)
        {
            _cdEndTime = 0;
            return;
        }
        if (_tabRun != null || _skillMain.WaitingNextStage)
        {
            return;
        }
        _cdEndTime = Time.time + CDTime * Mathf.Max(0, 1 - _ctrl.TotalAddition.Add.SkillCd);
    }

    /// <summary>
    /// Casts the skill; while a second-press tab is up, the press sets off the object that put it up
    /// instead.
    /// </summary>
    public void UseSkill(SkillTarget target)
    {
        if (_tabRun != null)
        {
            SubSkillBase.SkillRun run = _tabRun;
            run.Sub.EndObject(run);
            return;
        }
        _skillMain.StartSkill(_ctrl, target, GetChargeRate(), this);
    }

    /// <summary>
    /// How far the cast reaches against an uncharged one.
    /// </summary>
    protected virtual float GetChargeRate()
    {
        return 1f;
    }

    public void SetUITab(string spriteName, SubSkillBase.SkillRun run)
    {
        _uiTab = spriteName;
        _tabRun = run;
    }

    public void ClearUITab(SubSkillBase.SkillRun run)
    {
        if (_tabRun == run)
        {
            _uiTab = null;
            _tabRun = null;
        }
    }

    /// <summary>
    /// Stops what the skill still plays.
    /// </summary>
    public void Clear()
    {
        _skillMain.StopSkill();
        _uiTab = null;
        _tabRun = null;
    }
}
