using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using SkillTrigger.Buff;

/// <summary>
/// Base of every fighter in a battle room (PlayerCtrl: heroes and robots). It holds the player's
/// data, health, movement values, state counters (playerStateNum, indexed by PlayerState and
/// SkillTrigger.Buff.PlayerState.Type), the buff manager and stat total, the skill, AI and AI-move
/// components, its own event bus, and the RPCs shared by all fighters. Damage is taken on one
/// client (the master or the owner) and sent to all as a health change.
/// </summary>
public class CharacterBaseCtrl : MonoBehaviourPunCallbacks
{
    #region 常量
    /// <summary>
    /// Animator parameters: run speed (0 idle, 2 run), skill animation number (0 none, 1 basic
    /// attack, 2 skill 1, 3 skill 2), attack and hit triggers.
    /// </summary>
    public const string Float_speed = "Speed";
    public const string Integer_skill = "SkillNum";
    public const string Trigger_attack = "Attack";
    public const string Trigger_hit = "Hit";

    public const string Method_RPC_RunTrigger = "RPC_RunTrigger";
    public const string Method_RPC_HitEffectShow = "RPC_HitEffectShow";
    public const string Method_RPC_BuffAdd = "RPC_BuffAdd";

    /// <summary>
    /// Length of playerStateNum: every PlayerState, PlayerState.Type and PropertyIndex value is
    /// below it.
    /// </summary>
    public const int StateCount = 41;

    /// <summary>
    /// Seconds of invincibility after a reborn.
    /// </summary>
    private const float RebornProtectTime = 3f;
    #endregion

    #region 身份与数据
    public CharacterType characterType;
    public bool isRobot;
    /// <summary>
    /// The player id of this fighter (the Photon nickname of its owner); empty until known.
    /// </summary>
    public string OwnerID = string.Empty;
    /// <summary>
    /// The robot's AI configuration (AIConfigList id).
    /// </summary>
    public int AIConfigId { get; set; }
    /// <summary>
    /// Robot strength 1..5: aim chance, search rate and reaction delays of its AI.
    /// </summary>
    public int AiLevel = 1;
    [HideInInspector]
    public bool InitDown;
    private PlayerPrivateData _ppData = new PlayerPrivateData(JsonValue.Object());
    #endregion

    #region 血量
    public int maxHealth = 200;
    protected int health = 200;
    [HideInInspector]
    public bool HasDead;
    /// <summary>
    /// Damage taken in this battle.
    /// </summary>
    [HideInInspector]
    public float accumulationDamage;
    /// <summary>
    /// Skill id of the last hit taken, for the game mode's reaction; cleared by it.
    /// </summary>
    protected string RuneSkillId = string.Empty;
    protected int _maxOccupation;
    #endregion

    #region 移动
    [HideInInspector]
    public float moveSpeedDefault = 3.9f;
    [HideInInspector]
    public float moveSpeed = 3.9f;
    protected float _initSpeed = 3.9f;
    [HideInInspector]
    public bool canMoveButRotate;
    [HideInInspector]
    public bool isAttack;
    protected Vector2 lastDir = Vector2.zero;
    protected Vector3 _lastDirV3 = Vector3.zero;
    /// <summary>
    /// Heading of the walk; the body turns toward it.
    /// </summary>
    public Transform WalkingDir_T;
    private bool _inUnsafeArea;
    #endregion

    #region 组件
    public Animator characterAni;
    public CharacterController characterController;
    public Renderer smRender;
    /// <summary>
    /// Effect roots: on the body (not turning), on the model (turning with it) and on the bones.
    /// </summary>
    public GameObject effectObj;
    public GameObject effectObjInPlayerAni;
    public GameObject effectObjInPlayerBone;
    public Transform effectStay_T;
    public Transform bulletShotPoint_T;
    protected HpUIItem jh;
    protected ArmouredComBase armouredCom;
    #endregion

    #region 状态与子系统
    public int[] playerStateNum = new int[StateCount];
    protected AI.AIFightState _fightState = AI.AIFightState.Normal;
    protected float _beAttackTime;
    protected BuffManager _buffManager = new BuffManager();
    protected BufferTotalAddition _totalAddition = new BufferTotalAddition();
    protected SkillComponentBase _skillComponent;
    protected AI.AIComponent _aiComponent;
    protected AI.AIMoveComponent _aiMoveComponent;
    protected INotify _notify;
    private NetSync _netSync;
    private WeaponCtrl _weaponCtrl = new WeaponCtrl();
    /// <summary>
    /// Skills reflected while a reflect state is on.
    /// </summary>
    public List<ReflectData> ReflectionSkills = new List<ReflectData>();
    #endregion

    #region 属性
    public PlayerPrivateData ppData
    {
        get { return _ppData; }
        set { _ppData = value; }
    }

    /// <summary>
    /// The team key: players with the same SideID are teammates.
    /// </summary>
    public int SideID
    {
        get { return _ppData.TeamID; }
    }

    public int Health
    {
        get { return health; }
    }

    /// <summary>
    /// Walk speed: the base speed times the buff total's speed multiplier.
    /// </summary>
    public float MoveSpeed
    {
        get { return moveSpeed * _totalAddition.Add.PlayerSpeedPer; }
    }

    /// <summary>
    /// Alive and not frozen, pulled, stunned or imprisoned.
    /// </summary>
    public bool CanMove
    {
        get
        {
            return !HasDead && health > 0
                && playerStateNum[(int)PlayerState.Freeze] <= 0
                && playerStateNum[(int)PlayerState.Translucent] <= 0
                && playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.Stun] <= 0
                && playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.StateImprisoned] <= 0;
        }
    }

    /// <summary>
    /// Alive and not frozen, stunned, silenced or forbidden to attack.
    /// </summary>
    public bool CanAttack
    {
        get
        {
            return !HasDead && health > 0
                && playerStateNum[(int)PlayerState.Freeze] <= 0
                && playerStateNum[(int)PlayerState.Silent] <= 0
                && playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.Stun] <= 0
                && playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.ForbidAttack] <= 0;
        }
    }

    /// <summary>
    /// True while standing on lava (set by the lava trigger).
    /// </summary>
    public bool InUnsafeArea
    {
        get { return _inUnsafeArea; }
        set { _inUnsafeArea = value; }
    }

    public BuffManager BuffManager
    {
        get { return _buffManager; }
    }

    public BufferTotalAddition TotalAddition
    {
        get { return _totalAddition; }
    }

    public SkillComponentBase SkillComponent
    {
        get { return _skillComponent; }
    }

    public AI.AIComponent AiComponent
    {
        get { return _aiComponent; }
    }

    public AI.AIMoveComponent AiMoveComponent
    {
        get { return _aiMoveComponent; }
    }

    /// <summary>
    /// This fighter's own event bus; null until Init.
    /// </summary>
    public INotify Notify
    {
        get { return _notify; }
    }

    /// <summary>
    /// Fire rate of the hero's weapon, set by the game mode.
    /// </summary>
    public WeaponCtrl weaponCtrl
    {
        get { return _weaponCtrl; }
    }

    public NetSync NetSync
    {
        get
        {
            if (_netSync == null)
            {
                _netSync = new NetSync(photonView);
            }
            return _netSync;
        }
    }
    #endregion

    protected virtual void Update()
    {
        _buffManager.OnUpdate();
    }

    /// <summary>
    /// Once the fighter's id is known: a new event bus and a calm fight state.
    /// </summary>
    protected virtual void Init()
    {
        _notify = new Notify();
        _fightState = AI.AIFightState.Normal;
        GameModeManager.Instance.GameMode.Notify.add<SkillTrigger.ConditionType, PassiveItemParam>((ushort)MessageType.TriggerPassiveSkill, TriggerPassiveSkill);
    }

    /// <summary>
    /// A passive condition happened to this fighter: on its own client, each of its passives that
    /// waits for it puts its effect on the fighter when the condition, made for the event's target,
    /// passes its check.
    /// </summary>
    private void TriggerPassiveSkill(SkillTrigger.ConditionType type, PassiveItemParam param)
    {
        if (param.OwnerId != OwnerID || !photonView.IsMine)
        {
            return;
        }
        foreach (string id in ppData.PassiveSkillList)
        {
            PassiveData data = BaseRefDataSingleton<RefPassiveDataList>.Instance.GetDataByID(id);
            if (data != null && data.Effect != null && data.Condition == type
                && SkillTrigger.SkillTriggerConditionFactory.Create(type, new string[] { param.Target.TargetId }).CheckCondition())
            {
                SkillEffectSelfCheck(new List<SkillEffect> { data.Effect });
            }
        }
    }

    /// <summary>
    /// Builds the robot brain from AIConfigId: a skill component holding the skills its AI rows
    /// use, the move component, the AIControlComponent that casts, and the AI component.
    /// </summary>
    public virtual void AI_Init()
    {
        if (_aiComponent != null)
        {
            _aiComponent.Clear();
        }
        if (_skillComponent != null)
        {
            _skillComponent.Clear();
        }
        List<AIData> dataList = BaseRefDataSingleton<AIConfigList>.Instance.GetAIDataList(AIConfigId);
        _skillComponent = new AI.AISkillComponent();
        _skillComponent.Init(this, AI.AIHelper.GetSkillIds(dataList));
        if (_aiMoveComponent == null)
        {
            _aiMoveComponent = new AI.AIMoveComponent(this);
        }
        else
        {
            _aiMoveComponent.Stop();
        }
        if (GetComponent<AI.AIControlComponent>() == null)
        {
            gameObject.AddComponent<AI.AIControlComponent>();
        }
        _aiComponent = new AI.AIComponent(this, dataList);
    }

    #region 移动
    public virtual void JoyStickMoveStart()
    {
        characterAni.SetFloat(Float_speed, 2f);
    }

    public virtual void JoyStickMoveEnd(bool empty)
    {
        characterAni.SetFloat(Float_speed, 0f);
    }

    /// <summary>
    /// Walks along the stick direction taken in the camera's frame.
    /// </summary>
    public virtual void JoyStickControlMove(Vector2 direction)
    {
        if (!CanMove || direction == Vector2.zero)
        {
            return;
        }
        Vector3 dir = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0) * new Vector3(direction.x, 0, direction.y);
        SmartMove(dir);
    }

    /// <summary>
    /// Walks one frame along a world direction (the AI's move).
    /// </summary>
    public virtual void SmartMove(Vector3 lookAtV3)
    {
        if (!CanMove)
        {
            return;
        }
        lookAtV3.y = 0;
        characterController.Move(lookAtV3.normalized * MoveSpeed * Time.deltaTime);
    }
    #endregion

    #region 伤害与死亡
    /// <summary>
    /// Takes a hit on this client: applies the hit's effects (Beatker to this fighter, Atker to the
    /// shooter), then, unless invincible or shielded, lowers health by the damage after this
    /// fighter's reduction and increase (an Athanasy state keeps 1), records the attacker, heals a
    /// blood-sucking shooter, and sends the new health (which starts OnDeath at 0) and the hurt show
    /// to all, then lets the game mode react.
    /// </summary>
    public virtual void OnDamage(int damage, string shoterID, List<SkillEffect> skillEffectList, int __skillId, Transform shoter_T = null, float thrust = 0)
    {
        if (HasDead || health <= 0)
        {
            return;
        }
        CharacterBaseCtrl shoter = null;
        if (shoterID.Length > 3)
        {
            shoter = RoomDataManager.instance.GetPlayerCtrl(shoterID);
        }
        if (skillEffectList != null)
        {
            for (int i = 0; i < skillEffectList.Count; i++)
            {
                SkillEffect se = skillEffectList[i];
                if (se.buffTarget == SkillEffect.BuffTargetType.Atker)
                {
                    if (shoter != null)
                    {
                        shoter.SkillEffectSelfCheck(new List<SkillEffect> { se });
                    }
                }
                else if (Random.Range(0, 100) < se.buffProbability)
                {
                    if (string.IsNullOrEmpty(se.shoterID))
                    {
                        se.shoterID = shoterID;
                    }
                    Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, JsonUtilityPlus.ToStringForJS(se.ToJson()));
                }
            }
        }
        if (damage <= 0 || playerStateNum[(int)PlayerState.Invincible] > 0 || playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.BeInvincible] > 0)
        {
            return;
        }
        BufferAddition add = _totalAddition.Add;
        int finalDamage = Mathf.Max(0, Mathf.RoundToInt(damage * (1 - add.DamageReductionValue + add.BeDamageInCreaseValue)));
        int newHealth = Mathf.Max(0, health - finalDamage);
        if (newHealth == 0 && playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.WaitZeroHp] > 0)
        {
            newHealth = 1;
        }
        finalDamage = health - newHealth;
        accumulationDamage += finalDamage;
        RuneSkillId = __skillId > 0 ? __skillId.ToString() : string.Empty;
        if (shoter != null)
        {
            ppData.lastHitPlayerID = shoterID;
            int taken;
            ppData.DamageList.TryGetValue(shoterID, out taken);
            ppData.DamageList[shoterID] = taken + finalDamage;
            float suck = shoter.TotalAddition.Add.SuckBlood;
            if (suck > 0 && finalDamage > 0)
            {
                shoter.photonView.RPC("RPC_AddHP", RpcTarget.All, Mathf.CeilToInt(finalDamage * suck), OwnerID);
            }
            shoter.photonView.RPC("RPC_DamageCallBack", RpcTarget.All, 1, shoterID, __skillId, finalDamage);
        }
        photonView.RPC("RPC_HealthChange", RpcTarget.All, newHealth, shoterID);
        photonView.RPC("RPC_HitBulletEffectShow", RpcTarget.All);
        OnGameModeDamageReceive(finalDamage, shoterID, RuneSkillId, thrust);
    }

    /// <summary>
    /// Hook for the game mode's reaction to a hit taken (knock-back in the lava modes).
    /// </summary>
    protected virtual void OnGameModeDamageReceive(int dmg, string shoterID, string skillId, float thrust)
    {
    }

    /// <summary>
    /// Death on every client: no health, no walking.
    /// </summary>
    protected virtual IEnumerator OnDeath(string shoterID)
    {
        HasDead = true;
        health = 0;
        moveSpeed = 0;
        yield break;
    }

    /// <summary>
    /// Hook run when the fighter comes back to life.
    /// </summary>
    protected virtual void OnReborn()
    {
    }

    /// <summary>
    /// Post-reborn protection: the owner gives itself an Invincible buff for RebornProtectTime.
    /// </summary>
    protected IEnumerator rebornStateAdd()
    {
        while (!InitDown)
        {
            yield return new WaitForEndOfFrame();
        }
        if (photonView.IsMine)
        {
            SkillEffect protect = new SkillEffect();
            protect.skillId = OwnerID + "_Reborn";
            protect.shoterID = OwnerID;
            protect.effectType = SkillEffectType.Invincible;
            protect.buffTarget = SkillEffect.BuffTargetType.Atker;
            protect.effectInterval = -1;
            protect.effectTime = RebornProtectTime;
            protect.buffProbability = 100;
            protect.FxName = string.Empty;
            protect.SuperpositionMax = 1;
            SkillEffectSelfCheck(new List<SkillEffect> { protect });
        }
    }

    /// <summary>
    /// Heals (or hurts, if negative) up to maxHealth while alive.
    /// </summary>
    public virtual void Base_AddBlood(int add, bool dontShowMaterial = false)
    {
        if (health <= 0 || HasDead)
        {
            return;
        }
        health = Mathf.Clamp(health + add, 0, maxHealth);
    }
    #endregion

    #region 技能效果
    /// <summary>
    /// Puts effects on this fighter itself: each one that passes its probability is sent to all as a
    /// buff, credited to this fighter when it names no shooter.
    /// </summary>
    public void SkillEffectSelfCheck(List<SkillEffect> skillEffectList)
    {
        for (int i = 0; i < skillEffectList.Count; i++)
        {
            SkillEffect se = skillEffectList[i];
            if (Random.Range(0, 100) >= se.buffProbability)
            {
                continue;
            }
            if (string.IsNullOrEmpty(se.shoterID))
            {
                se.shoterID = OwnerID;
            }
            Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, JsonUtilityPlus.ToStringForJS(se.ToJson()));
        }
    }

    /// <summary>
    /// The armour this fighter wears from now on.
    /// </summary>
    public void AddArmouredCom(ArmouredComBase com)
    {
        armouredCom = com;
    }

    /// <summary>
    /// Drops a bullet of this caster from its registry of flying bullets (the bullet ends itself).
    /// </summary>
    public void DestroyBullet(int skillid, long tempid)
    {
        PlayerCtrl pc = this as PlayerCtrl;
        if (pc != null && pc.bulletDic.ContainsKey(skillid))
        {
            pc.bulletDic[skillid].RemoveAll(item => item.SSP.instanceID == tempid);
        }
    }

    /// <summary>
    /// A pooled hit effect at the position.
    /// </summary>
    public virtual void CreateOneHitEffect(Vector3 pos, HitPoolType hpType, string fromplayerID)
    {
        GameObject obj = WeaponPool.instance.GetHitGO(hpType);
        obj.transform.SetParent(effectStay_T);
        obj.transform.position = pos;
        obj.GetComponent<HitPoolTick>().DestorySelf(1);
    }
    #endregion

    #region 基础RPC发送
    public virtual void Base_RPC_SkillAction(RpcTarget rpcTarget, string jsonStr)
    {
        photonView.RPC("RPC_SkillAction", rpcTarget, jsonStr);
    }

    public virtual void Base_RPC_HitEffectShow(RpcTarget rpcTarget, Vector3 targetPos, HitPoolType hitPoolType, string ownerID, int skillID)
    {
        photonView.RPC(Method_RPC_HitEffectShow, rpcTarget, targetPos, hitPoolType, ownerID, skillID);
    }

    public virtual void Base_RPC_RunTrigger(RpcTarget rpcTarget)
    {
        photonView.RPC(Method_RPC_RunTrigger, rpcTarget);
    }

    public virtual void Base_RPC_ChangeTargetState(RpcTarget rpcTarget, int[][] playerStateNum)
    {
        photonView.RPC("RPC_ChangeTargetState", rpcTarget, (object)playerStateNum);
    }

    public virtual void Base_RPC_BuffAdd(RpcTarget rpcTarget, string buffID, string jsonStr)
    {
        photonView.RPC(Method_RPC_BuffAdd, rpcTarget, buffID, jsonStr);
    }

    /// <summary>
    /// Ends a running channelled skill: back to the run animation.
    /// </summary>
    public virtual void Base_ContinueSkillStop()
    {
        characterAni.SetInteger(Integer_skill, 0);
        isAttack = false;
    }

    /// <summary>
    /// Applies the states to the model: the animation stops while frozen or pulled.
    /// </summary>
    public virtual void Base_RefreshState(bool isAttack = false)
    {
        bool stop = playerStateNum[(int)PlayerState.Freeze] > 0 || playerStateNum[(int)PlayerState.Translucent] > 0;
        characterAni.speed = stop ? 0 : 1;
    }
    #endregion

    #region RPC
    /// <summary>
    /// The attack animation is over: back to running.
    /// </summary>
    [PunRPC]
    private void RPC_RunTrigger()
    {
        characterAni.SetInteger(Integer_skill, 0);
    }

    [PunRPC]
    private void RPC_HitEffectShow(Vector3 pos, HitPoolType hitPoolType, string ownerID, int skillID)
    {
        CreateOneHitEffect(pos, hitPoolType, ownerID);
    }

    /// <summary>
    /// Was hit: the AI's fight state turns to BeAttack (PlayerCtrl calms it after a second).
    /// </summary>
    [PunRPC]
    protected virtual void RPC_HitBulletEffectShow()
    {
        _fightState = AI.AIFightState.BeAttack;
        _beAttackTime = Time.time;
    }

    /// <summary>
    /// A buff on this fighter, on every client. Debuffs are refused while dead, invincible or
    /// immune; the SkillEffect of the JSON becomes a buff through BuffFactory, crediting its
    /// shooter.
    /// </summary>
    [PunRPC]
    private void RPC_BuffAdd(string buffID, string jsonStr)
    {
        if (HasDead)
        {
            return;
        }
        SkillEffect effect = new SkillEffect(JsonUtilityPlus.ToObjectFromJS(jsonStr));
        if (_buffManager.IsDeBuff(effect.effectType)
            && (playerStateNum[(int)SkillTrigger.Buff.PlayerState.Type.ImmuneControl] > 0 || playerStateNum[(int)PlayerState.Invincible] > 0))
        {
            return;
        }
        CharacterBaseCtrl attacker = string.IsNullOrEmpty(effect.shoterID) ? null : RoomDataManager.instance.GetPlayerCtrl(effect.shoterID);
        _buffManager.AddBuff(BuffFactory.Create(effect, this, attacker, buffID));
    }

    /// <summary>
    /// A kill, death or assist for this fighter: {kills, deaths, assists[, exp]} goes to its AddScore
    /// handler.
    /// </summary>
    [PunRPC]
    private void RPC_AddScoreToPlayer(int[] scoreArray)
    {
        if (_notify != null)
        {
            _notify.broadcast<int[]>((ushort)MessageType.AddScore, scoreArray);
        }
    }

    /// <summary>
    /// Plays the attack animation of a skill button (2 skill 1, 3 skill 2).
    /// </summary>
    [PunRPC]
    private void DisplayButtonAnim(int aniNum)
    {
        characterAni.SetInteger(Integer_skill, aniNum);
        characterAni.SetTrigger(Trigger_attack);
    }

    /// <summary>
    /// Casts a skill with no skill or cooldown check (a scene item's shot sent through NetSync):
    /// the skill starts at pos toward the player targetId. The last value is not used.
    /// </summary>
    [PunRPC]
    private void RPC_UseSkillNoConditgion(string skillId, Vector3 pos, Vector3 dir, string targetId, SkillTargetEnum targetType, int count)
    {
        if (_skillComponent != null && _skillComponent.GetSkillItemBySkillId(skillId) != null)
        {
            _skillComponent.UseSkill(skillId, new SkillTarget(dir, pos, targetId, targetType, false));
            return;
        }
        // A skill the fighter does not hold (the needle tower's shot) is built for this cast and,
        // sent with no direction, turned from pos to the target.
        CharacterBaseCtrl target = RoomDataManager.instance.GetPlayerCtrl(targetId);
        Vector3 to = target != null ? target.transform.position - pos : Vector3.zero;
        to.y = 0;
        if (dir == Vector3.zero && to != Vector3.zero)
        {
            dir = Quaternion.LookRotation(to).eulerAngles;
        }
        SkillMain main = SkillTrigger.ParseSkillTxt.Instance.GetSkillMain(OwnerID, skillId);
        if (main != null && !HasDead)
        {
            main.StartSkill(this, new SkillTarget(dir, pos, targetId, targetType, false), 1f, null);
        }
    }
    #endregion
}
