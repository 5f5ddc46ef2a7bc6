using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// One part of a rune skill: a script of commands, its turn against the cast's heading
/// (SkillTarget), the performance that decides what follows it (SkillPerf) and the sub-skills
/// chained after it.
/// <para>
/// Script: one command a line, "Name(a0, a1, a2, a3, a4, a5...);". a0 is the channel: 100 runs on
/// the caster's timeline from the start of the sub-skill, 103 on the object that PlayStartFx spawned,
/// from its spawn. a1 is the delay in seconds on that channel (empty is 0); a2 to a4 are unused; the
/// command's own arguments start at a5. Empty slots read as 0 or empty text, "x|y|z" is a vector, "a|b"
/// a list. A PlayStartFx or PlayFxAtAtkPos with an extra delay (its fifth own argument) waits that
/// much longer.
/// </para>
/// <para>
/// Commands (own arguments): PlayStartFx / PlayStartFx_CustomDir (fx, offset, follow caster 0|1,
/// lifetime, extra delay, scale) spawn the skill object turned by the cast's heading and the
/// sub-skill's yaw (CustomDir: by the sub-skill's yaw alone); PlayFxByChargeAtk (fx) spawns it on the
/// caster sized by the charge; PlayFxAtAtkPos (fx, offset, follow, lifetime) and PlaySound (name,
/// volume, 1 2D | 2 3D) are for the look and ear; PlayAnimation (SkillNum) plays the attack;
/// DoubleFxFlyCurve (fx, side, fx, side, distance) sends two trails ahead; Jump (direction, distance,
/// seconds), Flash (distance), ActiveSelf (0|1), ReturnToBeforeState and JumpToBegin (back to the
/// start when the object ends) act on the caster; HideFx hides the object; SetUITab (sprite) puts up
/// the skill's second-press tab; PlayFly (mode, speed, distance, wave speed, width, left), BuffFly
/// (speed, distance), PlayCurveFollow (mode, speed, distance) and GoBackCurveDart (speed, angle,
/// distance, mirror) fly the object; CheckCollider (shape, layers, -, interval, delay, once) checks
/// it for targets; HitTarget and its variants (damage type, damage, hits, hit fx, thrust) say what a
/// target found gets.
/// </para>
/// </summary>
public class SubSkillBase
{
    public const int ChannelCast = 100;
    public const int ChannelObject = 103;

    /// <summary>
    /// Base radius of a skill object's hit check (CheckCollider shape 1) and of an area (shape 2),
    /// before the object's scale.
    /// </summary>
    public const float BodyRadius = 1f;
    public const float AreaRadius = 2.5f;

    /// <summary>
    /// Seconds an object that neither flies nor has a lifetime stays, when its hit check is not a
    /// single one.
    /// </summary>
    private const float DefaultObjectTime = 1f;
    private const float CosmeticTime = 1f;
    private const float ChargeFxTime = 0.5f;
    private const float CurveTime = 0.5f;
    /// <summary>
    /// Degrees a second a homing missile turns: at its speed of 16 it turns within 1.3 units, inside
    /// its reach, so it cannot circle a target it passes.
    /// </summary>
    private const float HomingTurnSpeed = 720f;
    private const float WallGap = 0.5f;

    /// <summary>
    /// One parsed script line.
    /// </summary>
    public class SkillCommand
    {
        public string Name;
        public int Channel;
        /// <summary>
        /// Seconds after the start of its channel.
        /// </summary>
        public float Delay;
        /// <summary>
        /// The command's own arguments (from a5 on), trimmed.
        /// </summary>
        public string[] Args;

        public string Text(int index)
        {
            return index < Args.Length ? Args[index] : string.Empty;
        }

        public float Float(int index)
        {
            return ParseFloat(Text(index));
        }

        public int Int(int index)
        {
            return Mathf.RoundToInt(Float(index));
        }

        public Vector3 Vector(int index)
        {
            string[] parts = Text(index).Split('|');
            return new Vector3(ParseFloat(parts[0]), parts.Length > 1 ? ParseFloat(parts[1]) : 0f, parts.Length > 2 ? ParseFloat(parts[2]) : 0f);
        }

        /// <summary>
        /// The layer mask of a "a|b|c" list of layer numbers.
        /// </summary>
        public int LayerMask(int index)
        {
            int mask = 0;
            foreach (string part in Text(index).Split('|'))
            {
                if (part.Trim().Length > 0)
                {
                    mask |= 1 << Mathf.RoundToInt(ParseFloat(part));
                }
            }
            return mask;
        }
    }

    /// <summary>
    /// One play of a sub-skill by one caster: where it starts, what it spawned and how its hits go.
    /// </summary>
    public class SkillRun
    {
        public SubSkillBase Sub;
        public SkillMain Main;
        public SkillEntityBase Entity;
        public CharacterBaseCtrl Caster;
        /// <summary>
        /// The target the skill was cast with.
        /// </summary>
        public SkillTarget CastTarget;
        /// <summary>
        /// The cast's target turned by the sub-skill's own.
        /// </summary>
        public SkillTarget Target;
        /// <summary>
        /// The run this one is chained after (null for a stage's own sub-skills).
        /// </summary>
        public SkillRun Parent;
        /// <summary>
        /// Set when the run starts at a point of its parent (where its object ended, whom it hit).
        /// </summary>
        public bool HasStartPoint;
        public Vector3 StartPoint;
        public Quaternion StartHeading;
        /// <summary>
        /// Charge of a charged cast (1 uncharged): it lengthens the reach of the skill.
        /// </summary>
        public float ChargeRate = 1f;
        public float DamageRate = 1f;
        public float RangeRate = 1f;
        public float SpeedRate = 1f;
        public float SizeRate = 1f;
        public float ThrustRate = 1f;
        /// <summary>
        /// The caster's position when the run began (JumpToBegin returns there).
        /// </summary>
        public Vector3 BeginPos;
        /// <summary>
        /// Where the caster's movement leads (DoubleFxFlyCurve).
        /// </summary>
        public Vector3 MoveTarget;
        public bool HasMoveTarget;
        public bool ReturnToBegin;

        public GameObject Obj;
        public string ObjName;
        public SkillCollider Collider;
        public bool ObjEnded;
        public Vector3 EndPos;
        public Quaternion EndHeading;
        public float ObjEndTime = float.MaxValue;
        public bool Hidden;
        /// <summary>
        /// Flights of the object under way.
        /// </summary>
        public int Moving;
        /// <summary>
        /// Caster movements and curves of the timeline under way.
        /// </summary>
        public int Busy;

        /// <summary>
        /// The last target the object hit, and a target the object passes over.
        /// </summary>
        public CharacterBaseCtrl LastHit;
        public CharacterBaseCtrl Ignore;
        public bool HasHit;
        public DamageType HitDamageType;
        public float HitDamage;
        public int HitsLeft;
        public string HitFx;
        public float HitThrust;
        public string HitVariant;

        public bool NextPlayed;
        public bool Started;
        public bool Finished;
        public bool Stopped;
        public Coroutine Routine;

        /// <summary>
        /// Ends the run at once: its timeline, its object and its chained sub-skills do not go on.
        /// </summary>
        public void Stop()
        {
            if (Finished)
            {
                return;
            }
            Stopped = true;
            if (Routine != null && Caster != null)
            {
                Caster.StopCoroutine(Routine);
            }
            Sub.EndObject(this);
            Sub.FinishRun(this);
        }
    }

    protected string _skillId;
    protected string _subId;
    protected List<SkillCommand> _commands = new List<SkillCommand>();
    protected SkillTarget _skillTarget;
    protected SubSkillBase[] _nextSkills = new SubSkillBase[0];
    protected float _startDelay;

    public SubSkillBase()
    {
    }

    /// <summary>
    /// Decides what follows the sub-skill (chained sub-skills, caster movement); plain when unset.
    /// </summary>
    public SkillPerfBase SkillPerf { get; set; }

    public string SkillId
    {
        get { return _skillId; }
    }

    public string SubId
    {
        get { return _subId; }
    }

    public List<SkillCommand> Commands
    {
        get { return _commands; }
    }

    public SubSkillBase[] NextSkills
    {
        get { return _nextSkills; }
    }

    public SkillTarget SkillTarget
    {
        get { return _skillTarget; }
    }

    public float StartDelay
    {
        get { return _startDelay; }
    }

    /// <summary>
    /// Reads the script once.
    /// </summary>
    public void Init(string skillId, string subId, string script)
    {
        _skillId = skillId;
        _subId = subId;
        _commands.Clear();
        foreach (string raw in script.Split('\n', ';'))
        {
            string line = raw.Trim();
            int open = line.IndexOf('(');
            int close = line.LastIndexOf(')');
            if (line.Length == 0)
            {
                continue;
            }
            if (open <= 0 || close < open)
            {
                DebugGame.LogError("技能脚本无法解析: " + subId + " \"" + line + "\"");
                continue;
            }
            string[] slots = line.Substring(open + 1, close - open - 1).Split(',');
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i] = slots[i].Trim();
            }
            SkillCommand cmd = new SkillCommand();
            cmd.Name = line.Substring(0, open).Trim();
            cmd.Channel = Mathf.RoundToInt(ParseFloat(slots[0]));
            cmd.Delay = slots.Length > 1 ? ParseFloat(slots[1]) : 0f;
            cmd.Args = slots.Length > 5 ? slots.Skip(5).ToArray() : new string[0];
            if (cmd.Name == "PlayStartFx" || cmd.Name == "PlayStartFx_CustomDir" || cmd.Name == "PlayFxAtAtkPos")
            {
                cmd.Delay += cmd.Float(4);
            }
            _commands.Add(cmd);
        }
    }

    public void SetSkillTarget(SkillTarget skillTarget)
    {
        _skillTarget = skillTarget;
    }

    public void SetNextSkill(SubSkillBase[] nextSkills)
    {
        _nextSkills = nextSkills;
    }

    /// <summary>
    /// Seconds the sub-skill waits after its stage starts.
    /// </summary>
    public void SetStartParam(float delay)
    {
        _startDelay = delay;
    }

    /// <summary>
    /// Plays the sub-skill for the caster toward the cast's target (chargeRate 1 uncharged). The
    /// timeline runs on the caster.
    /// </summary>
    public SkillRun Play(SkillMain main, SkillEntityBase entity, CharacterBaseCtrl caster, SkillTarget castTarget, float chargeRate)
    {
        SkillRun run = new SkillRun();
        run.Main = main;
        run.Entity = entity;
        run.Caster = caster;
        run.CastTarget = castTarget;
        run.ChargeRate = chargeRate;
        StartRun(run);
        return run;
    }

    /// <summary>
    /// Plays the chained sub-skills of a run, from a point of it when given (where its object ended
    /// or hit, with the heading there), else from the caster.
    /// </summary>
    public void PlayNext(SkillRun run, bool fromPoint, Vector3 point, Quaternion heading, CharacterBaseCtrl ignore = null)
    {
        if (run.Stopped || run.Caster == null || run.Caster.HasDead)
        {
            return;
        }
        for (int i = 0; i < _nextSkills.Length; i++)
        {
            SkillRun next = new SkillRun();
            next.Main = run.Main;
            next.Entity = run.Entity;
            next.Caster = run.Caster;
            next.CastTarget = run.CastTarget;
            next.ChargeRate = run.ChargeRate;
            next.Parent = run;
            next.HasStartPoint = fromPoint;
            next.StartPoint = point;
            next.StartHeading = heading;
            next.Ignore = ignore;
            _nextSkills[i].StartRun(next);
        }
    }

    private void StartRun(SkillRun run)
    {
        run.Sub = this;
        SkillTarget cast = run.CastTarget;
        Vector3 euler = cast.Euler + (_skillTarget != null ? _skillTarget.Euler : Vector3.zero);
        run.Target = new SkillTarget(euler, cast.Pos, cast.TargetId, _skillTarget != null ? _skillTarget.TargetType : cast.TargetType, cast.FollowTarget);
        BufferAddition add = run.Caster.TotalAddition.Add;
        run.RangeRate = run.ChargeRate * (1 + add.AddSkillRange);
        run.SpeedRate = 1 + add.AddSkillSpeed;
        run.DamageRate = 1 + add.AddSkillDamage;
        run.ThrustRate = 1 + add.AddSkillThrust;
        run.SizeRate = 1 + add.AddSkillSize;
        if (run.Main != null)
        {
            run.Main.AddRun(run);
        }
        run.Routine = run.Caster.StartCoroutine(RunTimeline(run));
    }

    private IEnumerator RunTimeline(SkillRun run)
    {
        if (_startDelay > 0)
        {
            yield return new WaitForSeconds(_startDelay);
        }
        run.BeginPos = run.Caster.transform.position;
        run.Started = true;
        if (SkillPerf != null)
        {
            SkillPerf.OnStart(run);
        }
        float startTime = Time.time;
        foreach (SkillCommand cmd in _commands.Where(c => c.Channel != ChannelObject).OrderBy(c => c.Delay))
        {
            while (Time.time - startTime < cmd.Delay)
            {
                yield return null;
            }
            Execute(cmd, run);
        }
        while (run.Busy > 0 || (run.Obj != null && !run.ObjEnded))
        {
            yield return null;
        }
        if (SkillPerf != null)
        {
            SkillPerf.OnFinish(run);
        }
        else
        {
            PlayNext(run, false, Vector3.zero, Quaternion.identity);
        }
        FinishRun(run);
    }

    private void FinishRun(SkillRun run)
    {
        if (run.Finished)
        {
            return;
        }
        run.Finished = true;
        if (SkillPerf != null && run.Started)
        {
            SkillPerf.OnEnd(run);
        }
        if (run.Main != null)
        {
            run.Main.RemoveRun(run);
        }
    }

    #region 命令
    /// <summary>
    /// Runs one command now.
    /// </summary>
    protected virtual void Execute(SkillCommand cmd, SkillRun run)
    {
        CharacterBaseCtrl caster = run.Caster;
        switch (cmd.Name)
        {
            case "PlayStartFx":
                SpawnObject(run, cmd.Text(0), GetHeading(run) * cmd.Vector(1), GetHeading(run), cmd.Int(2) == 1, cmd.Float(3), cmd.Float(5));
                break;
            case "PlayStartFx_CustomDir":
                Quaternion custom = Quaternion.Euler(_skillTarget != null ? _skillTarget.Euler : Vector3.zero);
                SpawnObject(run, cmd.Text(0), custom * cmd.Vector(1), custom, cmd.Int(2) == 1, cmd.Float(3), cmd.Float(5));
                break;
            case "PlayFxByChargeAtk":
                SpawnObject(run, cmd.Text(0), Vector3.zero, GetHeading(run), true, ChargeFxTime, run.ChargeRate);
                break;
            case "PlayFxAtAtkPos":
                Transform parent = cmd.Int(2) == 1 ? caster.transform : null;
                PlayCosmetic(cmd.Text(0), GetOrigin(run) + GetHeading(run) * cmd.Vector(1), GetHeading(run), parent, cmd.Float(3) > 0 ? cmd.Float(3) : CosmeticTime, run.SizeRate);
                break;
            case "PlaySound":
                if (cmd.Text(0).Length > 0)
                {
                    MgrMusic.Instance.PlaySound(run.Obj != null ? run.Obj.transform.position : caster.transform.position, cmd.Text(0), cmd.Float(1), cmd.Int(2) == 2 ? MgrMusic.SoundType.Sound3D : MgrMusic.SoundType.Sound2D);
                }
                break;
            case "PlayAnimation":
                if (caster.characterAni != null)
                {
                    caster.characterAni.SetInteger(CharacterBaseCtrl.Integer_skill, cmd.Int(0));
                    caster.characterAni.SetTrigger(CharacterBaseCtrl.Trigger_attack);
                }
                break;
            case "DoubleFxFlyCurve":
                run.MoveTarget = caster.transform.position + GetHeading(run) * Vector3.forward * (cmd.Float(4) * run.RangeRate);
                run.HasMoveTarget = true;
                run.Busy += 2;
                caster.StartCoroutine(FlyCurve(run, cmd.Text(0), cmd.Vector(1), cmd.Float(4)));
                caster.StartCoroutine(FlyCurve(run, cmd.Text(2), cmd.Vector(3), cmd.Float(4)));
                break;
            case "Jump":
                run.Busy++;
                caster.StartCoroutine(Jump(run, GetHeading(run) * cmd.Vector(0).normalized, cmd.Float(1) * run.RangeRate, cmd.Float(2)));
                break;
            case "Flash":
                Flash(caster, GetHeading(run) * Vector3.forward, cmd.Float(0) * run.RangeRate);
                break;
            case "ActiveSelf":
                SetCasterVisible(caster, cmd.Int(0) == 1);
                break;
            case "HideFx":
                SetObjectHidden(run, true);
                break;
            case "ReturnToBeforeState":
                if (run.Main != null)
                {
                    caster.transform.localScale = run.Main.BeforeScale;
                }
                SetCasterVisible(caster, true);
                caster.Base_ContinueSkillStop();
                break;
            case "JumpToBegin":
                run.ReturnToBegin = true;
                break;
            case "SetUITab":
                if (run.Entity != null)
                {
                    run.Entity.SetUITab(cmd.Text(0), run);
                }
                break;
            case "PlayFly":
                StartFlight(run, Fly(run, cmd.Int(0), cmd.Float(1), cmd.Float(2), cmd.Float(3), cmd.Float(4), cmd.Int(5)));
                break;
            case "BuffFly":
                StartFlight(run, Fly(run, 1, cmd.Float(0), cmd.Float(1), 0, 0, 0));
                break;
            case "PlayCurveFollow":
                StartFlight(run, CurveFollow(run, cmd.Float(1), cmd.Float(2)));
                break;
            case "GoBackCurveDart":
                StartFlight(run, Dart(run, cmd.Float(0), cmd.Float(1), cmd.Float(2), cmd.Int(3) == 1));
                break;
            case "CheckCollider":
                StartCollider(run, cmd);
                break;
            case "HitTarget":
            case "HitTarget_FireSprint":
            case "HitTarget_NormalSprint":
            case "HitTarget_LightningSprint":
            case "HitTarget_FireControl":
            case "HitTarget_LightningControl":
            case "HitTarget_LightControl":
            case "HitTarget_NullBuff":
            case "HitTarget_Landmine":
                run.HasHit = true;
                run.HitVariant = cmd.Name;
                run.HitDamageType = (DamageType)cmd.Int(0);
                run.HitDamage = cmd.Float(1);
                run.HitsLeft = cmd.Int(2) > 0 ? cmd.Int(2) : 1;
                run.HitFx = cmd.Text(3);
                run.HitThrust = cmd.Float(4);
                break;
            default:
                DebugGame.LogError("未知技能命令: " + cmd.Name + " (" + _subId + ")");
                break;
        }
    }

    /// <summary>
    /// Where the sub-skill's effects start: the parent's point, the aim point of a skill aimed at a
    /// position, or the caster.
    /// </summary>
    protected Vector3 GetOrigin(SkillRun run)
    {
        if (run.HasStartPoint)
        {
            return run.StartPoint;
        }
        if (run.Parent == null && run.Main != null && run.Main.AimAtPosition && run.Target.Pos != Vector3.zero)
        {
            return new Vector3(run.Target.Pos.x, run.Caster.transform.position.y, run.Target.Pos.z);
        }
        return run.Caster.transform.position;
    }

    protected Quaternion GetHeading(SkillRun run)
    {
        if (run.HasStartPoint)
        {
            return run.StartHeading * Quaternion.Euler(0, _skillTarget != null ? _skillTarget.Euler.y : 0, 0);
        }
        return Quaternion.Euler(0, run.Target.Euler.y, 0);
    }

    /// <summary>
    /// Whether the object follows the caster (the script's attach flag, unless the sub-skill decides).
    /// </summary>
    protected virtual bool AttachObject(bool scriptAttach)
    {
        return scriptAttach;
    }

    /// <summary>
    /// Called once the object of a run is out and its own commands have started.
    /// </summary>
    protected virtual void OnObjectSpawned(SkillRun run)
    {
    }

    /// <summary>
    /// Spawns the skill object (a pooled object by effect name carrying a SkillSystem and a trigger
    /// collider) at the start point plus offset, and starts its own commands. A lifetime of 0 lasts as
    /// long as its flight, or its single hit check, or DefaultObjectTime.
    /// </summary>
    private void SpawnObject(SkillRun run, string fxName, Vector3 offset, Quaternion heading, bool attach, float lifetime, float scale)
    {
        if (run.Obj != null)
        {
            EndObject(run);
        }
        GameObject obj = GamePool.instance.GetGO(fxName, true);
        if (obj.GetComponent<Collider>() == null)
        {
            SphereCollider sphere = obj.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = BodyRadius;
        }
        SkillSystem system = obj.GetComponent<SkillSystem>();
        if (system == null)
        {
            system = obj.AddComponent<SkillSystem>();
        }
        run.Collider = obj.GetComponent<SkillCollider>();
        if (run.Collider == null)
        {
            run.Collider = obj.AddComponent<SkillCollider>();
        }
        float size = (scale > 0 ? scale : 1f) * run.SizeRate;
        PlayerCtrl pc = run.Caster as PlayerCtrl;
        if (pc != null)
        {
            size = Mathf.Min(size, pc.CustomMaxFxScale);
        }
        obj.transform.position = GetOrigin(run) + offset;
        obj.transform.rotation = heading;
        obj.transform.localScale = Vector3.one * size;
        if (AttachObject(attach))
        {
            obj.transform.SetParent(run.Caster.transform, true);
        }
        run.Obj = obj;
        run.ObjName = fxName;
        run.ObjEnded = false;
        run.Hidden = false;
        run.ObjEndTime = lifetime > 0 ? Time.time + lifetime : float.MaxValue;
        system.StartCoroutine(ObjectTimeline(run, system));
        OnObjectSpawned(run);
        if (SkillPerf != null)
        {
            SkillPerf.OnObjectStart(run);
        }
    }

    private IEnumerator ObjectTimeline(SkillRun run, SkillSystem system)
    {
        GameObject obj = run.Obj;
        float startTime = Time.time;
        List<SkillCommand> later = new List<SkillCommand>();
        foreach (SkillCommand cmd in _commands)
        {
            if (cmd.Channel != ChannelObject)
            {
                continue;
            }
            if (cmd.Delay <= 0)
            {
                Execute(cmd, run);
            }
            else
            {
                later.Add(cmd);
            }
        }
        if (run.ObjEndTime == float.MaxValue && run.Moving == 0 && (run.Collider.Info == null || !run.Collider.Info.Once))
        {
            run.ObjEndTime = Time.time + DefaultObjectTime;
        }
        foreach (SkillCommand cmd in later.OrderBy(c => c.Delay))
        {
            while (Time.time - startTime < cmd.Delay && !run.ObjEnded)
            {
                yield return null;
            }
            if (run.ObjEnded)
            {
                yield break;
            }
            Execute(cmd, run);
        }
        while (run.Obj == obj && !run.ObjEnded)
        {
            if (Time.time >= run.ObjEndTime)
            {
                EndObject(run);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Ends the run's object: its end point is kept, the performance reacts (chained sub-skills from
    /// there), a sprint that goes back returns the caster, and the object goes back to its pool.
    /// </summary>
    public void EndObject(SkillRun run)
    {
        if (run.Obj == null || run.ObjEnded)
        {
            return;
        }
        run.ObjEnded = true;
        GameObject obj = run.Obj;
        run.EndPos = obj.transform.position;
        run.EndHeading = obj.transform.rotation;
        run.Collider.Stop();
        if (run.Entity != null)
        {
            run.Entity.ClearUITab(run);
        }
        if (!run.Stopped)
        {
            if (run.ReturnToBegin)
            {
                Flash(run.Caster, run.BeginPos - run.Caster.transform.position, Vector3.Distance(run.BeginPos, run.Caster.transform.position));
            }
            if (SkillPerf != null)
            {
                SkillPerf.OnObjectEnd(run);
            }
        }
        SetObjectHidden(run, false);
        GamePool.instance.RecycleGO(run.ObjName, obj.transform);
    }

    private void SetObjectHidden(SkillRun run, bool hidden)
    {
        if (run.Obj == null || run.Hidden == hidden)
        {
            return;
        }
        run.Hidden = hidden;
        for (int i = 0; i < run.Obj.transform.childCount; i++)
        {
            run.Obj.transform.GetChild(i).gameObject.SetActive(!hidden);
        }
    }

    /// <summary>
    /// Shows a hidden object again (a mine that goes off).
    /// </summary>
    public void ShowObject(SkillRun run)
    {
        SetObjectHidden(run, false);
    }

    /// <summary>
    /// A look-only effect by name for some seconds (nothing when the name is empty).
    /// </summary>
    protected static void PlayCosmetic(string fxName, Vector3 pos, Quaternion rot, Transform parent, float time, float scale)
    {
        if (string.IsNullOrEmpty(fxName))
        {
            return;
        }
        GameObject fx = GamePool.instance.GetGO(fxName, true);
        fx.transform.position = pos;
        fx.transform.rotation = rot;
        fx.transform.localScale = Vector3.one * scale;
        if (parent != null)
        {
            fx.transform.SetParent(parent, true);
        }
        GamePool.instance.StartCoroutine(RecycleLater(fxName, fx, time));
    }

    private static IEnumerator RecycleLater(string fxName, GameObject fx, float time)
    {
        yield return new WaitForSeconds(time);
        if (fx != null)
        {
            GamePool.instance.RecycleGO(fxName, fx.transform);
        }
    }

    private static void SetCasterVisible(CharacterBaseCtrl caster, bool visible)
    {
        PlayerCtrl pc = caster as PlayerCtrl;
        if (pc != null)
        {
            pc.PlayerBodyActive(visible);
        }
        else if (caster.smRender != null)
        {
            caster.smRender.enabled = visible;
        }
    }

    /// <summary>
    /// Puts the caster distance further along dir at once, stopping short of a wall.
    /// </summary>
    private static void Flash(CharacterBaseCtrl caster, Vector3 dir, float distance)
    {
        dir.y = 0;
        if (dir == Vector3.zero || distance <= 0)
        {
            return;
        }
        dir.Normalize();
        RaycastHit hit;
        int wallMask = (1 << LayerMask.NameToLayer("Wall")) | (1 << LayerMask.NameToLayer("AirWall"));
        if (Physics.Raycast(caster.transform.position, dir, out hit, distance, wallMask))
        {
            distance = Mathf.Max(0, hit.distance - WallGap);
        }
        caster.transform.position += dir * distance;
    }

    private IEnumerator Jump(SkillRun run, Vector3 dir, float distance, float duration)
    {
        CharacterBaseCtrl caster = run.Caster;
        dir.y = 0;
        float time = 0;
        duration = Mathf.Max(duration, Time.deltaTime);
        while (time < duration && !run.Stopped)
        {
            float step = Mathf.Min(Time.deltaTime, duration - time);
            time += step;
            Vector3 motion = dir * (distance * step / duration);
            if (caster.characterController != null && caster.characterController.enabled)
            {
                caster.characterController.Move(motion);
            }
            else
            {
                caster.transform.position += motion;
            }
            yield return null;
        }
        run.Busy--;
    }

    /// <summary>
    /// A trail effect from the caster to the run's move target, bowed to the side (local) by half
    /// the distance.
    /// </summary>
    private IEnumerator FlyCurve(SkillRun run, string fxName, Vector3 side, float distance)
    {
        Vector3 start = run.Caster.transform.position;
        Vector3 end = run.MoveTarget;
        Vector3 mid = (start + end) * 0.5f + GetHeading(run) * side * (distance * 0.5f);
        GameObject fx = string.IsNullOrEmpty(fxName) ? null : GamePool.instance.GetGO(fxName, true);
        float time = 0;
        while (time < CurveTime && !run.Stopped)
        {
            time += Time.deltaTime;
            float t = Mathf.Clamp01(time / CurveTime);
            if (fx != null)
            {
                fx.transform.position = Vector3.Lerp(Vector3.Lerp(start, mid, t), Vector3.Lerp(mid, end, t), t);
            }
            yield return null;
        }
        if (fx != null)
        {
            GamePool.instance.RecycleGO(fxName, fx.transform);
        }
        run.Busy--;
    }

    private void StartFlight(SkillRun run, IEnumerator flight)
    {
        if (run.Obj == null)
        {
            return;
        }
        run.Moving++;
        run.Obj.GetComponent<SkillSystem>().StartCoroutine(flight);
    }

    private void FlightDone(SkillRun run)
    {
        run.Moving--;
        if (run.Moving <= 0)
        {
            EndObject(run);
        }
    }

    /// <summary>
    /// Flies the object forward at speed (units a second) for distance. Mode 1 goes straight, 7 slows
    /// down toward the end, 8 turns by a random yaw up to 20° first, 9 waves to the side: width a9,
    /// a8 degrees of wave a second, to the left when a10 is 1.
    /// </summary>
    private IEnumerator Fly(SkillRun run, int mode, float speed, float distance, float waveSpeed, float width, int isLeft)
    {
        GameObject obj = run.Obj;
        Transform tr = obj.transform;
        speed *= run.SpeedRate;
        distance *= run.RangeRate;
        if (mode == 8)
        {
            tr.rotation = tr.rotation * Quaternion.Euler(0, Random.Range(-20f, 20f), 0);
        }
        Vector3 start = tr.position;
        Quaternion heading = tr.rotation;
        float travelled = 0;
        float time = 0;
        while (travelled < distance && speed > 0 && run.Obj == obj && !run.ObjEnded)
        {
            float step = speed * Time.deltaTime;
            if (mode == 7)
            {
                step *= Mathf.Max(0.2f, 1 - travelled / distance);
            }
            travelled = Mathf.Min(distance, travelled + step);
            time += Time.deltaTime;
            Vector3 pos = start + heading * Vector3.forward * travelled;
            if (mode == 9)
            {
                pos += heading * Vector3.right * ((isLeft == 1 ? -1 : 1) * width * Mathf.Sin(waveSpeed * time * Mathf.Deg2Rad));
            }
            tr.position = pos;
            yield return null;
        }
        if (run.Obj == obj)
        {
            FlightDone(run);
        }
    }

    /// <summary>
    /// Flies the object for distance, turning toward the aimed player (or the nearest enemy in reach).
    /// </summary>
    private IEnumerator CurveFollow(SkillRun run, float speed, float distance)
    {
        GameObject obj = run.Obj;
        Transform tr = obj.transform;
        speed *= run.SpeedRate;
        distance *= run.RangeRate;
        CharacterBaseCtrl target = null;
        if (run.Target.TargetId != null && run.Target.TargetId.Length > 3 && RoomDataManager.instance != null)
        {
            target = RoomDataManager.instance.GetPlayerCtrl(run.Target.TargetId);
        }
        if ((target == null || target.HasDead) && RoomDataManager.instance != null)
        {
            target = SkillTools.GetSkillTarget(run.Caster, SkillTargetEnum.Enemy, distance, true);
        }
        float travelled = 0;
        while (travelled < distance && speed > 0 && run.Obj == obj && !run.ObjEnded)
        {
            if (target != null && !target.HasDead)
            {
                Vector3 to = target.transform.position - tr.position;
                to.y = 0;
                if (to != Vector3.zero)
                {
                    float yaw = tr.rotation.eulerAngles.y;
                    float turn = ((Quaternion.LookRotation(to).eulerAngles.y - yaw) % 360 + 540) % 360 - 180;
                    float maxTurn = HomingTurnSpeed * Time.deltaTime;
                    tr.rotation = Quaternion.Euler(0, yaw + Mathf.Clamp(turn, -maxTurn, maxTurn), 0);
                }
            }
            float step = speed * Time.deltaTime;
            travelled += step;
            tr.position += tr.forward * step;
            yield return null;
        }
        if (run.Obj == obj)
        {
            FlightDone(run);
        }
    }

    /// <summary>
    /// A boomerang: out along a curve bowed by angle degrees to distance, then back to the caster,
    /// bowed to the other side when mirrored.
    /// </summary>
    private IEnumerator Dart(SkillRun run, float speed, float angle, float distance, bool mirror)
    {
        GameObject obj = run.Obj;
        Transform tr = obj.transform;
        speed *= run.SpeedRate;
        distance *= run.RangeRate;
        Vector3 start = tr.position;
        Quaternion heading = tr.rotation;
        Vector3 far = start + heading * Vector3.forward * distance;
        Vector3 outMid = start + heading * Quaternion.Euler(0, angle, 0) * Vector3.forward * (distance * 0.6f);
        Vector3 backMid = start + heading * Quaternion.Euler(0, mirror ? -angle : angle, 0) * Vector3.forward * (distance * 0.6f);
        float legTime = speed > 0 ? distance / speed : 0;
        float time = 0;
        while (time < legTime * 2 && run.Obj == obj && !run.ObjEnded)
        {
            time += Time.deltaTime;
            if (time <= legTime)
            {
                float t = time / legTime;
                tr.position = Vector3.Lerp(Vector3.Lerp(start, outMid, t), Vector3.Lerp(outMid, far, t), t);
            }
            else
            {
                float t = Mathf.Clamp01((time - legTime) / legTime);
                Vector3 home = run.Caster.transform.position;
                tr.position = Vector3.Lerp(Vector3.Lerp(far, backMid, t), Vector3.Lerp(backMid, home, t), t);
            }
            yield return null;
        }
        if (run.Obj == obj)
        {
            FlightDone(run);
        }
    }

    /// <summary>
    /// CheckCollider(shape, layers, -, interval, delay, once): checks the object's sphere against the
    /// layers every physics step from delay on (once: a single check). A target is hit again only
    /// after interval seconds (999: never).
    /// </summary>
    private void StartCollider(SkillRun run, SkillCommand cmd)
    {
        if (run.Obj == null)
        {
            return;
        }
        SkillCollider.ColliderInfo info = new SkillCollider.ColliderInfo();
        info.Shape = cmd.Int(0);
        info.LayerMask = cmd.LayerMask(1);
        info.Interval = cmd.Float(3);
        info.Delay = cmd.Float(4);
        info.Once = cmd.Int(5) == 1;
        info.Radius = info.Shape == 2 ? AreaRadius : BodyRadius;
        SphereCollider sphere = run.Obj.GetComponent<SphereCollider>();
        if (sphere != null)
        {
            sphere.radius = info.Radius;
        }
        run.Collider.Init(info, run.Caster, run.Target.TargetType, target => OnTarget(run, target), () => OnBlocked(run), () => OnChecked(run));
    }

    private void OnTarget(SkillRun run, CharacterBaseCtrl target)
    {
        if (run.ObjEnded || target == run.Ignore)
        {
            return;
        }
        if (!run.HasHit)
        {
            // A check without a hit ends at the first one it touches (the guided ball).
            EndObject(run);
            return;
        }
        HitTarget(run, target);
        run.LastHit = target;
        run.HitsLeft--;
        if (SkillPerf != null && !run.Stopped)
        {
            SkillPerf.OnHit(run, target);
        }
        if (run.HitsLeft <= 0)
        {
            EndObject(run);
        }
    }

    private void OnBlocked(SkillRun run)
    {
        if (run.Moving > 0)
        {
            PlayCosmetic(run.HitFx, run.Obj.transform.position, run.Obj.transform.rotation, null, CosmeticTime, 1f);
            EndObject(run);
        }
    }

    private void OnChecked(SkillRun run)
    {
        if (run.ObjEndTime == float.MaxValue && run.Moving == 0)
        {
            EndObject(run);
        }
    }

    /// <summary>
    /// One hit: on the caster's own client an enemy takes the damage (raised by the caster's skill
    /// bonuses, doubled by a critical) with the variant's effects and the thrust, an ally is healed by
    /// it; every client shows the hit effect.
    /// </summary>
    private void HitTarget(SkillRun run, CharacterBaseCtrl target)
    {
        CharacterBaseCtrl caster = run.Caster;
        PlayCosmetic(run.HitFx, target.transform.position, Quaternion.identity, null, CosmeticTime, 1f);
        if (!caster.photonView.IsMine)
        {
            return;
        }
        float damage = FightTools.GetDamage(run.HitDamageType, caster, target, run.HitDamage * run.DamageRate);
        if (Random.value < caster.TotalAddition.Add.SkillCriticalPer)
        {
            damage *= 2;
        }
        if (target.SideID == caster.SideID)
        {
            target.photonView.RPC("RPC_AddHP", RpcTarget.All, Mathf.CeilToInt(damage), caster.OwnerID);
            return;
        }
        int skillId;
        int.TryParse(_skillId, out skillId);
        target.OnDamage(Mathf.RoundToInt(damage), caster.OwnerID, GetHitEffects(run, damage), skillId, caster.transform, run.HitThrust * run.ThrustRate);
    }

    /// <summary>
    /// The effects a HitTarget variant puts on the one it hits: fire burns (damage over time),
    /// lightning stuns, light slows, the mine freezes; the others add none.
    /// </summary>
    private List<SkillEffect> GetHitEffects(SkillRun run, float damage)
    {
        List<SkillEffect> list = new List<SkillEffect>();
        switch (run.HitVariant)
        {
            case "HitTarget_FireSprint":
            case "HitTarget_FireControl":
                list.Add(NewEffect(run, SkillEffectType.Poison, damage * 0.1f, 0.5f, 2f));
                break;
            case "HitTarget_LightningSprint":
            case "HitTarget_LightningControl":
                list.Add(NewEffect(run, SkillEffectType.Stun, 0, -1, 1f));
                break;
            case "HitTarget_LightControl":
                list.Add(NewEffect(run, SkillEffectType.SpeedDown, 0.3f, -1, 1.5f));
                break;
            case "HitTarget_Landmine":
                list.Add(NewEffect(run, SkillEffectType.Freeze, 0, -1, 2f));
                break;
        }
        return list;
    }

    private SkillEffect NewEffect(SkillRun run, SkillEffectType type, float value, float interval, float time)
    {
        SkillEffect se = new SkillEffect();
        se.skillId = _skillId;
        se.shoterID = run.Caster.OwnerID;
        se.FxName = string.Empty;
        se.effectType = type;
        se.buffTarget = SkillEffect.BuffTargetType.Beatker;
        se.damageType = run.HitDamageType;
        se.buffProbability = 100;
        se.SuperpositionMax = 1;
        se.effectValue = value;
        se.effectInterval = interval;
        se.effectTime = time;
        return se;
    }
    #endregion

    private static float ParseFloat(string text)
    {
        float value;
        if (string.IsNullOrEmpty(text) || !float.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        {
            return 0f;
        }
        return value;
    }
}
