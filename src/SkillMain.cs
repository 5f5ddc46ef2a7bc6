using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rune skill ready to cast: up to three stages of sub-skills. A cast plays the next stage; the
/// stage after it waits NextStageTime for the next press, then the skill starts over at stage one.
/// </summary>
public class SkillMain
{
    /// <summary>
    /// Seconds a later stage waits for its press.
    /// </summary>
    public const float NextStageTime = 3f;

    private string _skillId;
    private List<SubSkillBase[]> _stages = new List<SubSkillBase[]>();
    private bool _autoNextStage;
    private int _stageIndex;
    private float _stageEndTime;
    private RuneSkillData _data;
    private Vector3 _beforeScale = Vector3.one;
    private List<SubSkillBase.SkillRun> _runs = new List<SubSkillBase.SkillRun>();
    private List<SubSkillBase.SkillRun> _stageRuns = new List<SubSkillBase.SkillRun>();
    private CharacterBaseCtrl _caster;
    private SkillEntityBase _entity;
    private SkillTarget _castTarget;
    private float _chargeRate = 1f;

    public SkillMain()
    {
    }

    /// <summary>
    /// The skill's first stage. With autoNextStage each stage starts by itself once the one before
    /// has played out.
    /// </summary>
    public void Init(string skillId, SubSkillBase[] subSkills, bool autoNextStage)
    {
        _skillId = skillId;
        _autoNextStage = autoNextStage;
        _stages.Clear();
        _stages.Add(subSkills);
        _data = SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(skillId);
    }

    public void SetSkillSecond(SubSkillBase[] subSkills)
    {
        SetStage(1, subSkills);
    }

    public void SetSkillThird(SubSkillBase[] subSkills)
    {
        SetStage(2, subSkills);
    }

    private void SetStage(int index, SubSkillBase[] subSkills)
    {
        while (_stages.Count <= index)
        {
            _stages.Add(new SubSkillBase[0]);
        }
        _stages[index] = subSkills;
    }

    public string SkillId
    {
        get { return _skillId; }
    }

    public int StageCount
    {
        get { return _stages.Count; }
    }

    public SubSkillBase[] GetStage(int index)
    {
        return _stages[index];
    }

    /// <summary>
    /// A later stage is waiting for its press.
    /// </summary>
    public bool WaitingNextStage
    {
        get { return _stageIndex > 0 && Time.time < _stageEndTime; }
    }

    /// <summary>
    /// True while any part of the skill is still playing.
    /// </summary>
    public bool IsPlaying
    {
        get { return _runs.Count > 0; }
    }

    /// <summary>
    /// A skill aimed at a position (special pointer type 2) starts at the aim point.
    /// </summary>
    public bool AimAtPosition
    {
        get
        {
            SpecialRuneData special = _data != null ? _data.ActionData as SpecialRuneData : null;
            return special != null && special.PointerType == 2;
        }
    }

    /// <summary>
    /// The caster's scale when the skill's first stage began (ReturnToBeforeState).
    /// </summary>
    public Vector3 BeforeScale
    {
        get { return _beforeScale; }
    }

    /// <summary>
    /// Casts the skill's next stage; chargeRate is the charge of a charged cast (1 uncharged).
    /// </summary>
    public void StartSkill(CharacterBaseCtrl caster, SkillTarget castTarget, float chargeRate, SkillEntityBase entity)
    {
        if (!WaitingNextStage)
        {
            _stageIndex = 0;
            _beforeScale = caster.transform.localScale;
        }
        _caster = caster;
        _castTarget = castTarget;
        _chargeRate = chargeRate;
        _entity = entity;
        PlayStage();
    }

    private void PlayStage()
    {
        SubSkillBase[] stage = _stages[_stageIndex];
        _stageIndex = (_stageIndex + 1) % _stages.Count;
        _stageEndTime = Time.time + NextStageTime;
        _stageRuns.Clear();
        for (int i = 0; i < stage.Length; i++)
        {
            _stageRuns.Add(stage[i].Play(this, _entity, _caster, _castTarget, _chargeRate));
        }
    }

    /// <summary>
    /// Stops every part of the skill that is still playing and starts it over at stage one.
    /// </summary>
    public void StopSkill()
    {
        List<SubSkillBase.SkillRun> runs = new List<SubSkillBase.SkillRun>(_runs);
        for (int i = 0; i < runs.Count; i++)
        {
            runs[i].Stop();
        }
        _runs.Clear();
        _stageRuns.Clear();
        _stageIndex = 0;
    }

    public void AddRun(SubSkillBase.SkillRun run)
    {
        _runs.Add(run);
    }

    public void RemoveRun(SubSkillBase.SkillRun run)
    {
        _runs.Remove(run);
        if (!_autoNextStage || run.Stopped || _stageIndex == 0 || !_stageRuns.Contains(run))
        {
            return;
        }
        _stageRuns.Remove(run);
        if (_stageRuns.Count == 0 && _caster != null && !_caster.HasDead)
        {
            PlayStage();
        }
    }
}
