/*
 * Runs one networked character, human or robot, through its Photon view. Awake and Start set
 * defaults. addObjectInSceneLoaded then waits for the owner's nickname, rebuilds ppData from room
 * JSON, builds skills or AI, UI and buffs, and sets InitDown last; Update, SetHurtMaterial and the
 * IE_ coroutines wait on that flag. Each frame, Update runs AI on the master, lerps scale from
 * charge time, toggles the controller on death and revival, and mirrors stats into ppData. Damage,
 * death drops, rebirth and buffs go through playerStateNum counters and the RPC handlers, and
 * OnPhotonSerializeView streams the owner's core numbers to the other clients.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Photon.Pun;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Extends CharacterBaseCtrl, so playerStateNum, ppData, health, _buffManager, characterAni and the
/// RPC helpers it uses come from the base class. IPunObservable makes PUN call
/// OnPhotonSerializeView on this component with the owner writing and every other client reading.
/// </summary>
public class PlayerCtrl : CharacterBaseCtrl, IPunObservable {
    /// <summary>
    /// Set in addObjectInSceneLoaded only for the object whose photonView is mine and that was not
    /// a robot at that point. DelayAddOneTeamPlayer waits for it to be non-null, while
    /// AddCrystalNum, CalculateCustomAdd_Ai and the visibility pass in Update read it directly.
    /// </summary>
    public static PlayerCtrl LocalPlayerInstance;
    //缩放
    private float _scale;
    //固定变量
    public Texture normalTexture;
    //变量——闪烁/攻击/连续射击
    private Material _hurtMaterial;
    private Material _curMaterial;
    /// <summary>
    /// The three hurt textures are swapped into the "_MatCap" slot of the cloned _hurtMaterial by
    /// SetHurtMaterial: Self when this object is LocalPlayerInstance, Other for everyone else, and
    /// AddHp for a heal flash.
    /// </summary>
    public Texture HurtTexture_Other;
    public Texture HurtTexture_Self;
    public Texture HurtTexture_AddHp;
    public Material normalMaterial, freezeMaterial, InvisibleMaterial;
    [HideInInspector]
    public bool UsingSkill;
    /// <summary>
    /// Callbacks added through RegisterCrystalUpdate; AddCrystalNum invokes them with the new total
    /// only on the local player's own object, and initialisation resets the list to null when this
    /// object becomes the local instance.
    /// </summary>
    private System.Action<int> crystalUpdateDelegate;
    public bool InGrass;
    public float InLavaTime;
    /// <summary>
    /// Counts hits whose shooter id is shorter than three characters (OnDamage). LavaDamage uses it
    /// capped at 5 as a multiplier, so lava damage ramps up over the first five such hits and then
    /// stays flat.
    /// </summary>
    public int LavaDamageCount;
    /// <summary>
    /// Applied in Update as a fixed downward displacement per frame, not as an acceleration: at 60
    /// fps the controller moves 10 * 0.0167, about 0.17 units down each frame while movement is
    /// allowed.
    /// </summary>
    public float Gravity = 10f;

    #region Face事件
    /// <summary>
    /// Kept so FaceShow can kill a still-playing scale tween before starting a new one on the same
    /// face root, which stops two tweens fighting over its scale.
    /// </summary>
    private Tweener faceTweener;
    #endregion
    [HideInInspector]
    public Vector3 randomV3;

    #region 角色参数
    //方向记录
    [HideInInspector]
    public Vector2 walkingAimDirV2 = Vector2.zero;//记录移动角度
    #endregion

    #region 组件
    /// <summary>
    /// 豆子吸收器
    /// </summary>
    public SphereCollider beanCollector;
    //施法特效
    protected GameObject _castFx;
    //满威力施法特效
    private GameObject FullPowerFx;
    #endregion

    #region UI相关
    /// <summary>
    /// Instantiated once for the owning human player during initialisation; JoyStick_T keeps the
    /// instance so RPC_ChangePos can reactivate it on rebirth.
    /// </summary>
    public GameObject PlayerJoyStickPrefab;
    private Transform JoyStick_T;
    /// <summary>
    /// Baseline charge that RPC_RefreshLevel sets to (level - 1) * 5 / 4, giving 0 at level 1 and 5
    /// at level 5. Update uses it for scaling whenever TrullyPressTime is 0, and CastFxFadeout
    /// resets PressTime back to it.
    /// </summary>
    public float InitPressTime;

    public float PressTime;


    #endregion

    #region 技能用目标
    [HideInInspector]
    public Transform AimAtTarget_T;
    /*************暂时圆形瞄准盘上正中点（技能瞄准用）:CircleAimRoot*********************/
    public Transform CircleAimRoot_T;
    public Transform CircleAimTarget_T;
    public Transform WeaponTrans;
    /**************************************************
     * 施法点（技能发射点）:CastTransform
     * **********************************************/
    public Transform CastTransform;
    public Transform search_T;
    /// <summary>
    /// 继续技能用的打断回调
    /// </summary>
    [HideInInspector]
    public System.Action continueSkillBreakOffCallback;
    /// <summary>
    /// 反射子弹集合
    /// </summary>
    public Dictionary<int, List<SkillSystem>> bulletDic = new Dictionary<int, List<SkillSystem>>();
    /// <summary>
    /// 事件型技能集合
    /// </summary>
    [HideInInspector]
    public Dictionary<int, BaseSkillEvent> baseSkillEventDic = new Dictionary<int, BaseSkillEvent>();
    /// <summary>
    /// Per skill id, the most recent reflection records (at most five) that CanReflect checks so
    /// one bullet is not reflected twice by the same shooter.
    /// </summary>
    private Dictionary<int, List<ReflectData>> reflectSkillDic = new Dictionary<int, List<ReflectData>>();
    #endregion
    /// <summary>
    /// 击飞特效
    /// </summary>
    public GameObject HitBackFx;
    #region 被动技能
    private bool _isCreateRandomSkill;
    #endregion
    #region 攻击特效池
    // 减速效果特效
    private HitPoolTick decelerationEffectPoolTick;
    /// <summary>
    /// Captured when the 2101 attack effect is created in CreateOneAttackEffect so
    /// Remove_Skill_2101Buff can recycle that effect immediately instead of waiting for its timer.
    /// </summary>
    private AttackPoolTick Skill2101_EffectPoolTick;
    /// <summary>
    /// Persistent silence and shove effects are created at most once while the field is null;
    /// Delay_Hero_Death recycles them and sets the fields back to null.
    /// </summary>
    private HitPoolTick silentEffectPoolTick;
    private HitPoolTick newShoveEffectPoolTick;
    #endregion
    /// <summary>
    /// Byte so it can be streamed as one byte in OnPhotonSerializeView; Update copies any change
    /// into ppData.Level through lastPlayerLevel.
    /// </summary>
    private byte playerLevel = 1;
    /// <summary>
    /// Recomputed by CalculateCustomAdd_Player and CalculateCustomAdd_Ai as MaxFxScale plus the
    /// accumulated AddSkillSize.
    /// </summary>
    public float CustomMaxFxScale = MaxFxScale;

    [HideInInspector]
    public List<string> AreaNumberList = new List<string>();

    /// <summary>
    /// Raised by EatBean, AddScore and Kill_AddScore. On clients that do not own the view,
    /// OnPhotonSerializeView overwrites them with the owner's values, and Update then mirrors them
    /// into ppData.
    /// </summary>
    private int playerExp, playerScore;
    private byte lastPlayerLevel = 1;
    /// <summary>
    /// Starts at the top of the 1..255 range that Update clamps the measured ping into; only the
    /// owning human client measures it, and everyone else receives it through the stream.
    /// </summary>
    private byte playerPing = 255;
    [HideInInspector]
    public string ppDataScoreStr = string.Empty;
    private string lastScoreStr = string.Empty;
    /// <summary>
    /// Highest y position seen, sampled every sixth frame in Update; RobotDelayReborn uses it as
    /// the spawn height on the chosen ground.
    /// </summary>
    private float maxY_Value = 0;

    private string playerFlagTimeValue = string.Empty;
    /// <summary>
    /// One zero entry per capture flag, created in Awake from
    /// LaunchManager.instance.CaptureFlagCount.
    /// </summary>
    private List<float> flagTimeList = new List<float>();

    /// <summary>
    /// Threshold for TrullyPressTime: the charge counts only once PressTime exceeds InitPressTime
    /// by at least this much.
    /// </summary>
    public const float ReloadTime = 0.35f;
    public const float MaxPressTime = 5;
    public const float MaxFxScale = 3.5f;
    public const float MaxPlayerScale = 2.2f;

    [HideInInspector]
    public int AreaNumber = 0;
    /// <summary>
    /// Change detectors for Update, so the health bar, ppData exp and ppData score are only written
    /// when the value actually changed.
    /// </summary>
    private int lastHP, lastExp, lastScore;
    #region 流光角色实参变量
    /// <summary>
    /// 玩家已有金钥匙累计
    /// </summary>
    public int playerCrystalNum = 0;
    #endregion
    protected WeaponComponent _wponComponent;
    //更新刷新参数
    private int updateCountStep = 0;
    /// <summary>
    /// Offset added to the measured ping every 0.2 seconds. Starting from 1 it becomes 2, 3, 4, 5,
    /// 6, then resets to 0 and is incremented again, so the added amount cycles 1 to 6 after the
    /// first tick.
    /// </summary>
    private int pingAdjust = 1;
    private float pingAdjustTime;
    /// <summary>
    /// While true, PlayerBodyActive forces the body hidden. RPC_ChangePos sets it on rebirth, and
    /// the RPC_SetHealthUIActive(true) that it then broadcasts clears it again.
    /// </summary>
    private bool onRebornHide = false;
    /// <summary>
    /// Set by DelayAddOneTeamPlayer after this character is registered with RoomDataManager;
    /// OnDeath waits for it before running the death bookkeeping.
    /// </summary>
    private bool addPlayerDataDown = false;
    /// <summary>
    /// Accumulates how long Invincible has been counted without a matching buff; the correction in
    /// Update zeroes the state once this passes 0.5.
    /// </summary>
    private float stateProtectCounterTime;
    private bool _rebornIsOver = true;
    private float transValue = 1f;

    #region 充能功能
    public GameObject ChargeFx;
    #endregion
    #region 角色被动技能

    [HideInInspector]
    public BaseHeroPassiveSkill baseHeroPassiveSkill;
    private float UnnaturalTime;

    #endregion
    #region 自定义-等效化的属性增幅
    /// <summary>
    /// Last logged move speed of the local player, so the speed log in Update fires only when
    /// MoveSpeed changes.
    /// </summary>
    private float currMoveSpeed;
    public static string AddtionalContent = string.Empty;
    /// <summary>
    /// Incremented at the start of each RobotDelayReborn and reset to 0 when CalculateCustomAdd_Ai
    /// runs with isReborn.
    /// </summary>
    private int _rebornTimes;
    #endregion
    #region 特殊渲染
    /// <summary>
    /// Heal-flash flag: Base_AddBlood sets it and SetHurtMaterial clears it through a 200 ms timer.
    /// </summary>
    private bool isTreat;
    #endregion
    #region 机器人专有
    /// <summary>
    /// Coroutine names are used as strings so RPC_ShoveNewAdd and RPC_FaceShow can start them by
    /// name, and StopCoroutine with the same string can cancel a running shove.
    /// </summary>
    public const string Method_NewShoveStateAdd = "ShoveNewAdd";
    #endregion
    #region 脸型显示参数
    public const string Method_FaceShow = "FaceShow";
    #endregion
    #region PUN同步标志位声明
    ////RPC需要的临时变量
    private bool _beAtk;
    #endregion
    #region 机器人参数
    /// <summary>
    /// Zero means no saved AI config; SetAIConfig fills it once and ResumeConfigId restores from
    /// it.
    /// </summary>
    private int _oldConfigId;
    #endregion

    public const string Method_SwitchMaster = "IE_SwitchMaster";
    /// <summary>
    /// These strings are passed to photonView.RPC, which finds the [PunRPC] method by name, so each
    /// must match its method name exactly or the call fails at runtime.
    /// </summary>
    public const string Method_RPC_DestroyBullet = "RPC_DestroyBullet";
    public const string Method_RPC_DestroyBullet_WithNoEffect = "RPC_DestroyBullet2";
    public const string Method_RPC_BulletSkillReflect = "RPC_BulletSkillReflect";
    public const string Method_RPC_SkillBounce = "RPC_SkillBounce";
    public const string Method_RPC_AttackTrigger = "RPC_AttackTrigger";
    public const string Method_RPC_SkillAction = "RPC_SkillAction";
    public const string Method_RPC_SetHealthUIActive = "RPC_SetHealthUIActive";
    public const string Method_RPC_RefreshStateUI = "RPC_RefreshStateUI";
    public const string Method_RPC_ChangeTargetState = "RPC_ChangeTargetState";
    public const string Method_RPC_ChangePos = "RPC_ChangePos";
    public const string Method_RPC_ConstraintMove = "RPC_ConstraintMove";
    public const string Method_RPC_CreateBeansOnConnected = "RPC_CreateBeansOnConnected";
    public const string Method_RPC_RefreshLevel = "RPC_RefreshLevel";
    public const string Method_RPC_RefreshStars = "RPC_RefreshStars";
    public const string Method_RPC_DamageCallBack = "RPC_DamageCallBack";
    public const string Method_RPC_SetPassiveSkillIdList = "RPC_SetPassiveSkillIdList";
    public const string Method_RPC_RemovePassiveSkillById = "RPC_RemovePassiveSkillById";
    public const string Method_RPC_SetMaxHealth = "RPC_SetMaxHealth";
    public const string Method_RPC_RemoveSkillID_2101_Buff = "RPC_RemoveSkillID_2101_Buff";
    public const string Method_RPC_HealthChange = "RPC_HealthChange";
    public const string Method_RPC_AddHP = "RPC_AddHP";
    public const string Method_RPC_ShoveNewAdd = "RPC_ShoveNewAdd";
    public const string Method_RPC_FaceShow = "RPC_FaceShow";
    public const string Method_RPC_SuperEvolve = "RPC_SuperEvolve";
    public const string Method_RPC_GetCharacterAni = "RPC_GetCharacterAni";
    public GameObject CastFx {
        get { return _castFx; }
    }
    /// <summary>
    /// Charge measured beyond the reload window. With InitPressTime 0, PressTime 0.3 gives 0 and
    /// PressTime 1.0 gives 0.65. ReloadTime is subtracted from PressTime itself, so InitPressTime
    /// 1.25 and PressTime 1.7 give 1.35.
    /// </summary>
    public float TrullyPressTime {
        get {
            return System.Math.Round(PressTime, 2) - InitPressTime >= ReloadTime ? PressTime - ReloadTime : 0;
        }
    }

    public int PlayerScore {
        get {
            return playerScore;
        }
    }

    /// <summary>
    /// 隐身状态
    /// </summary>
    public bool IsInvisible {
        // These flags read playerStateNum as counters: any positive count means the state is
        // active, and RefreshPlayerStateTo or RPC_RefreshStateUI can overwrite the whole array at
        // once.
        get { return playerStateNum[(int)PlayerState.Invisible] > 0; }
    }

    /// <summary>
    /// 反射状态
    /// </summary>
    public bool IsReflect {
        get { return playerStateNum[(int)PlayerState.ReflectBullet] > 0; }
    }

    /// <summary>
    /// 超反射状态
    /// </summary>
    public bool IsSuperReflect {
        get { return playerStateNum[(int)PlayerState.SuperReflectBullet] > 0; }
    }

    /// <summary>
    /// 沉默状态
    /// </summary>
    public bool IsSilent {
        get { return playerStateNum[(int)PlayerState.Silent] > 0; }
    }

    /// <summary>
    /// 加速状态
    /// </summary>
    public bool IsSprint {
        get { return playerStateNum[(int)PlayerState.Sprinting] > 0; }
    }

    //新加状态
    public bool IsSelfIgnition {
        get { return playerStateNum[(int)PlayerState.SelfIgnition] > 0; }
    }

    public byte PlayerLevel {
        get {
            return playerLevel;
        }
    }

    public int PlayerPing {
        get {
            return playerPing;
        }
    }

    public WeaponComponent WponComponent {
        get { return _wponComponent; }
    }

    public bool RebornIsOver {
        get {
            return _rebornIsOver;
        }
        protected set {
            _rebornIsOver = value;
        }
    }

    #region 工具方法
    /// <summary>
    /// Sets defaults before ppData is replaced during initialisation. BaseCtrl and isConnected are
    /// set again there because the new ppData object starts without them. DontDestroyOnLoad keeps
    /// the object across scene loads, which is why Start subscribes to SceneManager.sceneLoaded.
    /// </summary>
    private void Awake() {
        //characterType
        characterType = CharacterType.Player;
        ppData.BaseCtrl = this;
        ppData.isConnected = true;

        //初始化属性
        RefreshPlayerStateTo(PlayerState.Normal);
        health = maxHealth;
        _curMaterial = normalMaterial;
        moveSpeedDefault = 3.9f;
        moveSpeed = moveSpeedDefault;
        // Requires LaunchManager.instance to exist already when the prefab wakes.
        for (int i = 0; i < LaunchManager.instance.CaptureFlagCount; i++) {
            flagTimeList.Add(0);
        }
        DontDestroyOnLoad(this.gameObject);

    }
    #endregion
    /// <summary>
    /// On the master client, a non-robot object whose view has no owner is destroyed over the
    /// network, and the loop waits a frame between checks. Otherwise the object is registered with
    /// LaunchManager and initialisation continues in addObjectInSceneLoaded.
    /// </summary>
    private IEnumerator Start() {
        while (!isRobot && this.photonView.Owner == null && PhotonNetwork.IsMasterClient) {
            DebugGame.Log("出现被遗弃的预制体gameObject.name = " + this.gameObject.name, DebugColor.Custom_PurplePlus);
            PhotonNetwork.Destroy(this.gameObject);
            yield return new WaitForEndOfFrame();
        }

        LaunchExtensions_Player.AddPlayerObj(LaunchManager.instance, gameObject);
        onRebornHide = false;
        // Paired with the unsubscribe in OnDisable so a disabled object stops receiving scene-load
        // callbacks.
        SceneManager.sceneLoaded += OnSceneLoaded;
        StartCoroutine(addObjectInSceneLoaded());
    }

    /// <summary>
    /// 杀敌加分（原用于多人游戏GameMode1，现行游戏类型无用）
    /// </summary>
    /// <param name="score"></param>
    public void Kill_AddScore(int score) {
        // Adds score only, not exp, and does not check ownership. AddScoreToPlayer calls it with
        // the fourth element of its array.
        playerScore += score;
    }

    /// <summary>
    /// Runs on every client for every character; everything after the ping section runs only on the
    /// owning client.
    /// </summary>
    protected override void Update() {
        base.Update();

        #region AI
        // AI, AI movement and the skill component are ticked only on the master client, only while
        // alive and only while the mode is in Start, so robots are simulated in one place.
        if (PhotonNetwork.IsMasterClient && !HasDead && GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.Start) {
            if (_aiComponent != null) {
                _aiComponent.OnUpdate();
            }

            if (_aiMoveComponent != null) {
                _aiMoveComponent.OnUpdate();
            }

            if (_skillComponent != null) {
                _skillComponent.OnUpdate();
            }
        }
        #endregion
        // A BeAttack fight state drops back to Normal one second after _beAttackTime.
        if (_fightState == AI.AIFightState.BeAttack && Time.time >= this._beAttackTime + 1) {
            _fightState = AI.AIFightState.Normal;
        }

        if (ppData.PlayerID == GameDataManager.PlayerID && currMoveSpeed != MoveSpeed) {
            currMoveSpeed = MoveSpeed;
            DebugGame.Log("当前速度：" + MoveSpeed, DebugColor.Blue);
        }

        #region 人物缩放
        // Scale eases toward _scale plus charge times a factor (0.5 in LavaGuide, 0.24 elsewhere)
        // at 5 * deltaTime per frame. With _scale 1, no extra charge and InitPressTime 2.5, a
        // normal room targets 1.6, closing about 8% of the gap per frame at 60 fps.
        if (GameDataManager.RoomType == RoomType.LavaGuide) {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * (_scale + ((TrullyPressTime > 0 ? TrullyPressTime : InitPressTime) * 0.5f)), 5 * Time.deltaTime);
        }
        else {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * (_scale + ((TrullyPressTime > 0 ? TrullyPressTime : InitPressTime) * 0.24000001f)), 5 * Time.deltaTime);
        }
        #endregion
        #region 死亡判断
        // Dead characters get their controller disabled and scale forced to zero after the lerp
        // above, so they stay invisible and cannot move.
        if (health <= 0 || HasDead) {
            if (characterController.enabled) {
                DebugGame.Log("玩家Id：" + OwnerID + "死亡!", DebugColor.Blue);
                characterController.enabled = false;
            }
            if (this.transform.localScale.x > 0) {
                transform.localScale = Vector3.zero;
            }
        }
        else if (health > 0) {
            // When the scale is still zero, _scale is reloaded from ppData.playerScaleRate (1 if
            // that is not positive) so the lerp has a real target. The controller is re-enabled
            // only once the scale has become positive.
            if (transform.localScale.x <= 0) {
                float f_playerScaleRate = ppData.playerScaleRate;
                if (f_playerScaleRate <= 0) {
                    f_playerScaleRate = 1;
                }
                _scale = f_playerScaleRate;
            }
            if (!characterController.enabled) {
                if (transform.localScale.x > 0) {
                    DebugGame.Log("玩家Id：" + OwnerID + "复活!", DebugColor.Blue);
                    characterController.enabled = true;
                }
            }
        }

        #endregion

        /*******************屬性同步*******************/
        if (lastHP != Health) {
            // Health fraction for the bar, capped at 1: 150 of 200 gives 0.75, and an overheal
            // above max still shows full.
            float f_hp = (float)this.Health / this.maxHealth;
            if (f_hp > 1) {
                f_hp = 1;
            }
            if (jh != null) {
                jh.Hp.fillAmount = f_hp;
            }
            lastHP = this.Health;
            if (jh != null) {
                jh.HpText.text = this.Health.ToString();
            }
        }

        if (lastExp != this.playerExp) {
            ppData.PlayerExp = playerExp;
            float f_exp = (float)playerExp / ppData.playerMaxExp;
            if (f_exp > 1) {
                f_exp = 1;
            }
            lastExp = this.playerExp;
        }

        if (lastScore != playerScore) {
            ppData.PlayerScore = playerScore;
            lastScore = playerScore;
        }

        if (lastScoreStr != ppDataScoreStr) {
            lastScoreStr = ppDataScoreStr;
            // Requires exactly three parts; any other count leaves ScoreArray untouched, and
            // int.Parse throws if a part is not an integer.
            string[] scoreStrArray = ppDataScoreStr.Split('@');
            if (scoreStrArray.Length == 3) {
                ppData.ScoreArray[0] = int.Parse(scoreStrArray[0]);
                ppData.ScoreArray[1] = int.Parse(scoreStrArray[1]);
                ppData.ScoreArray[2] = int.Parse(scoreStrArray[2]);
            }
        }

        if (lastPlayerLevel != playerLevel) {
            lastPlayerLevel = playerLevel;
            ppData.Level = playerLevel;
        }

        #region 排行统计
        updateCountStep++;
        if (updateCountStep >= 6) {
            updateCountStep = 0;
            maxY_Value = transform.position.y > maxY_Value ? transform.position.y : maxY_Value;
            if (LocalPlayerInstance != null && InitDown) {
                #region 装甲技能起效修正逻辑
                // Guards against a stuck Invincible count once GuideLevel is above 2.
                // Time.deltaTime * 6 approximates the time since the last sixth-frame check, so
                // after about 0.5 s with no Invincible buff the count is zeroed; a matching buff
                // resets the timer.
                if (playerStateNum[(int)PlayerState.Invincible] > 0 && GameDataManager.GuideLevel > 2) {
                    bool buffExisted = BuffManager.IsBuffExistByType(SkillEffectType.Invincible);
                    if (!buffExisted) {
                        stateProtectCounterTime += Time.deltaTime * 6;
                        if (stateProtectCounterTime > 0.5f) {
                            Debug.LogError("修正无敌状态！");
                            playerStateNum[(int)PlayerState.Invincible] = 0;
                        }
                    }
                    else {
                        stateProtectCounterTime = 0;
                    }
                }
                #endregion

                #region 角色隐藏的表现逻辑
                // Teammates of the local player are always shown; only their material changes.
                // isInvisible ends true only when no area entry qualifies (numeric entries always
                // qualify, others only if IsTeamMate) and the Invisible state is off. True applies
                // the normal or hurt material; otherwise InvisibleMaterial is used, so a teammate
                // in area "3" gets InvisibleMaterial.
                if (ppData.TeamID == LocalPlayerInstance.ppData.TeamID) {
                    // Frozen characters are skipped so the freeze material from Base_RefreshState
                    // is not replaced.
                    if (playerStateNum[(int)PlayerState.Freeze] <= 0) {
                        bool isInvisible = true;
                        if (AreaNumberList.Count > 0) {
                            for (int i = 0; i < AreaNumberList.Count; i++) {
                                int roomNo = 0;
                                if (!int.TryParse(AreaNumberList[i], out roomNo)) {
                                    DebugGame.Log("=====================================AreaNumberList[i]" + AreaNumberList[i], DebugColor.Null);
                                    if (RoomDataManager.instance.IsTeamMate(ppData.PlayerID, AreaNumberList[i])) {
                                        isInvisible = false;
                                    }
                                }
                                if (int.TryParse(AreaNumberList[i], out roomNo)) {
                                    isInvisible = false;
                                }
                            }
                        }

                        if (IsInvisible) {
                            isInvisible = false;
                        }
                        if (isInvisible) {
                            SetHurtMaterial(false);
                        }
                        else {
                            smRender.material = InvisibleMaterial;
                        }
                    }
                    PlayerBodyActive(true);
                }
                else {
                    // Enemies are hidden by an area entry that IsTeamMate accepts, by the
                    // Invisible state, or by being in a numeric area (honGrass) that no local-team
                    // player lists. An enemy in area "7" is hidden unless a local teammate also
                    // has "7".
                    bool isHide = false;
                    bool isSelfVisible = false;
                    bool honGrass = false;
                    if (AreaNumberList.Count > 0) {
                        for (int i = 0; i < AreaNumberList.Count; i++) {
                            int roomNo = 0;
                            if (!int.TryParse(AreaNumberList[i], out roomNo)) {
                                if (RoomDataManager.instance.IsTeamMate(ppData.PlayerID, AreaNumberList[i])) {
                                    isHide = true;
                                }
                            }
                            else {
                                honGrass = true;
                                List<PlayerCtrl> localTeamList = RoomDataManager.instance.GetTeamPlayerCtrl(LocalPlayerInstance.SideID);
                                for (int localTeamIndex = 0; localTeamIndex < localTeamList.Count; localTeamIndex++) {
                                    for (int j = 0; j < localTeamList[localTeamIndex].AreaNumberList.Count; j++) {
                                        // The break leaves only the inner loop over one teammate's
                                        // areas; the other teammates are still checked, which does
                                        // not change the result once isSelfVisible is true.
                                        if (localTeamList[localTeamIndex].AreaNumberList[j] == AreaNumberList[i]) {
                                            isSelfVisible = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (!isHide && honGrass && !isSelfVisible) {
                            isHide = true;
                        }
                    }

                    if (IsInvisible) {
                        isHide = true;
                    }

                    PlayerBodyActive(!isHide);

                    #region 其他玩家的反光和隐身
                    if (!isHide) {
                        // An enemy visible only because a local teammate shares its area is drawn
                        // with InvisibleMaterial; other visible enemies get the normal or hurt
                        // material unless frozen.
                        if (isSelfVisible) {
                            
                            smRender.material = InvisibleMaterial;
                        }
                        else if (playerStateNum[(int)PlayerState.Freeze] <= 0) {
                            SetHurtMaterial(false);
                        }
                    }
                    #endregion
                }
                #endregion

            }
        }

        if (jh != null && InitDown) {
            jh.RefreshPos(transform.position);
        }
        #endregion

        // Gravity is applied where the character is simulated: robots on the master client, humans
        // on their owner. Humans also require the Unbale count to be zero.
        if (isRobot && PhotonNetwork.IsMasterClient) {
            if (CanMove && InitDown && characterController.enabled) {
                Vector3 movementDir = Vector3.down * Gravity * Time.deltaTime;
                characterController.Move(movementDir);
            }
        }
        else if (!isRobot && photonView.IsMine) {
            if (CanMove && InitDown && characterController.enabled && playerStateNum[(int)PlayerState.Unbale] == 0) {
                Vector3 movementDir = Vector3.down * Gravity * Time.deltaTime;
                characterController.Move(movementDir);
            }
        }

        #region 网络延迟同步

        // Everything below touches only owner-side state, so non-owners stop here.
        if (!photonView.IsMine) {
            return;
        }

        if (!isRobot) {
            pingAdjustTime += Time.deltaTime;
            if (pingAdjustTime > 0.2f) {
                pingAdjustTime -= 0.2f;
                pingAdjust++;
                playerPing = (byte)Mathf.Clamp(PhotonNetwork.GetPing() + pingAdjust, 1, 255);
                if (pingAdjust > 5) {
                    pingAdjust = 0;
                }
            }
        }
        #endregion

        // Falling below y = -2 kills through OnDamage with shooter "0". That id is shorter than
        // three characters, so the fall also increments LavaDamageCount.
        if (transform.position.y < -2 && !HasDead) {
            OnDamage(99999, "0", null, 0);
        }
    }

    /// <summary>
    /// Flying counts as grounded. Otherwise a 0.5 unit downward ray from the mesh renderer's
    /// position is tested against layer mask 1, which selects Unity's Default layer only.
    /// </summary>
    private bool IsGround() {
        if (playerStateNum[(int)PlayerState.Flying] != 0) {
            return true;
        }
        if (Physics.Raycast(new Ray(smRender.transform.position, Vector3.up * -1), 0.5f, 1)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the full-power effect to GamePool and releases the message subscriptions held by
    /// _notify.
    /// </summary>
    private void OnDestroy() {
        if (FullPowerFx != null) {
            GamePool.instance.RecycleGO(FullPowerFx.name, FullPowerFx.transform);
        }
        if (_notify != null) {
            _notify.CleanUp();
        }
    }
    #region 移动
    #region 虚拟摇杆控制移动设置
    public override void JoyStickMoveStart() {
        characterAni.SetFloat(Float_speed, 2f);
    }

    public override void JoyStickMoveEnd(bool empty) {
        characterAni.SetFloat(Float_speed, 0f);
    }

    /// <summary>
    /// Moves the human player from stick input. The stick vector becomes a look rotation combined
    /// with the camera's yaw, so input is camera-relative: stick (0, 1) with camera yaw 90 walks
    /// along world +X. With canMoveButRotate the walking direction turns but the model is not
    /// lerped. While attacking, there is no movement and only the animator speed is restored to 1.
    /// A non-zero MoveLock count blocks the displacement in both moving branches.
    /// </summary>
    public override void JoyStickControlMove(Vector2 direction) {
        if (!CanMove || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start) {
            return;
        }
        if (canMoveButRotate) {
            if (direction != Vector2.zero && direction != lastDir) {
                lastDir = direction;
                WalkingDir_T.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
            }
            if (playerStateNum[(int)PlayerState.MoveLock] == 0) {
                var movementDir = WalkingDir_T.forward * Time.deltaTime * MoveSpeed;
                characterController.Move(movementDir);
            }
        }
        else if (!isAttack) {
            if (direction != Vector2.zero) {
                if (direction != lastDir) {
                    lastDir = direction;
                    WalkingDir_T.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
                }
                if (!UsingSkill) {
                    // The model turns 60% of the remaining angle per frame toward the walking
                    // direction, unless a skill is using the facing.
                    characterAni.transform.rotation = Quaternion.Lerp(characterAni.transform.rotation, WalkingDir_T.rotation, 0.6f);
                }
            }
            if (playerStateNum[(int)PlayerState.MoveLock] == 0) {
                var movementDir = WalkingDir_T.forward * Time.deltaTime * MoveSpeed;
                characterController.Move(movementDir);
            }
        }
        else if (characterAni.speed < 1) {
            characterAni.speed = 1;
        }
    }
    #endregion
    /// <summary>
    /// AI 移动方式设置
    /// </summary>
    /// <param name="lookAtV3"></param>
    public override void SmartMove(Vector3 lookAtV3) {
        if (characterAni == null || WalkingDir_T == null || characterController == null) {
            return;
        }
        if (!CanMove) {
            return;
        }
        if (canMoveButRotate) {
            if (lookAtV3 != Vector3.zero && lookAtV3 != _lastDirV3) {
                lastDir = lookAtV3;
                WalkingDir_T.rotation = Quaternion.LookRotation(new Vector3(lookAtV3.x, 0, lookAtV3.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
            }
            if (playerStateNum[(int)PlayerState.MoveLock] == 0) {
                var movementDir = WalkingDir_T.forward * Time.deltaTime * MoveSpeed;
                characterController.Move(movementDir);
            }
        }
        else if (!isAttack) {
            if (lookAtV3 != Vector3.zero) {
                lookAtV3.y = 0;
                WalkingDir_T.rotation = Quaternion.LookRotation(lookAtV3);
            }

            characterAni.transform.rotation = Quaternion.Lerp(characterAni.transform.rotation, WalkingDir_T.rotation, 0.1f);

            if (playerStateNum[(int)PlayerState.MoveLock] == 0) {
                var movementDir = WalkingDir_T.forward * Time.deltaTime * MoveSpeed;
                if (characterController.enabled) {
                    characterController.Move(movementDir);
                }
            }
        }
        else if (characterAni.speed < 1) {
            characterAni.speed = 1;
        }
    }

    /// <summary>
    /// 强制方向移动
    /// </summary>
    /// <param name="Dir"></param>
    /// <param name="rate"></param>
    /// <param name="isSelf"></param>
    public void ConstraintMove(Vector3 Dir, float rate, bool isSelf = false) {
        if (playerStateNum[(int)PlayerState.Invincible] > 0) {
            return;
        }
        if (!isSelf && !CanMove) {
            return;
        }
        Vector3 movementDir = Dir * Time.deltaTime * _initSpeed * rate;
        if (isSelf) {
            characterController.Move(movementDir);
        }
        else {
            photonView.RPC(Method_RPC_ConstraintMove, RpcTarget.All, movementDir);
        }
    }

    /// <summary>
    /// 自己受击方向、力度直接移动
    /// </summary>
    /// <param name="Dir">受力方向</param>
    /// <param name="power">移动力度</param>
    public void ConstraintMove(Vector3 Dir, float power) {
        Vector3 movementDir = Dir * Time.deltaTime * _initSpeed * power;
        characterController.Move(movementDir);
    }
    #endregion

    /// <summary>
    /// Returns the live array, not a copy; callers that write to it change this character's state
    /// directly.
    /// </summary>
    public int[] GetPlayerState() {
        return playerStateNum;
    }
    #region 原版相关
    /// <summary>
    /// Extends the base initialisation by subscribing CreateSpeedDownArea to
    /// MessageType.CreateSpeedDownArea on _notify.
    /// </summary>
    protected override void Init() {
        base.Init();
        //自定义减速区
        _notify.add<string, Vector3>((ushort)MessageType.CreateSpeedDownArea, CreateSpeedDownArea);
    }
    /// <summary>
    /// 2003技能优化生成减速区范围内带发粘贴地面减速区
    /// </summary>
    /// <param name="name"></param>
    /// <param name="pos"></param>
    private void CreateSpeedDownArea(string name, Vector3 pos) {
        GameObject SDA = GamePool.instance.GetGO("2003_1", true);
        SpeedDownArea sd = SDA.GetComponent<SpeedDownArea>();
        sd.Init(new SkillCollider.ColliderInfo(), this);
        SDA.transform.position = pos;
    }
    #endregion
    /// <summary>
    /// 由草丛处理
    /// </summary>
    /// <param name="areaNum">草丛名</param>
    public void PlayerChangeArea(string areaNum, bool isEnter) {
        if (isEnter) {
            this.AreaNumberList.Add(areaNum);
        } else {
            AreaNumberList.Remove(areaNum);
        }
    }

    /// <summary>
    /// Main initialisation. Every 0.1 s it copies the view owner's nickname into OwnerID while
    /// OwnerID is under three characters. The inner loop keeps waiting while LaunchManager.nowLevel
    /// is 0 outside LavaGuide, and the outer loop repeats until OwnerID has at least three
    /// characters. InitDown is set only at the very end.
    /// </summary>
    private IEnumerator addObjectInSceneLoaded() {

        do {
            do {
                yield return new WaitForSeconds(0.1f);
                if (OwnerID.Length < 3 && photonView != null && photonView.Owner != null) {
                    OwnerID = photonView.Owner.NickName;
                }
            } while (LaunchManager.nowLevel == 0 && GameDataManager.RoomType != RoomType.LavaGuide);

        } while (OwnerID.Length < 3);
        // The object whose OwnerID matches this device's PlayerID takes ownership of both the root
        // and animator views and carries the AudioListener.
        if (OwnerID == GameDataManager.PlayerID) {
            photonView.TransferOwnership(PhotonNetwork.LocalPlayer);
            characterAni.GetComponent<PhotonView>().TransferOwnership(PhotonNetwork.LocalPlayer);
            this.gameObject.AddComponent<AudioListener>();
        }
        _maxOccupation = 10000;
        characterAni.transform.localPosition = new Vector3(0, -0.834f, 0);
        if (photonView.IsMine && !isRobot) {
            MgrMusic.Instance.BGMPlay(4, 1f);
            DebugGame.Log("本地玩家初始化ID成功:" + photonView.Owner.NickName, DebugColor.Null);
        }
        Init();
        jh = HpUIRoot.Instance.Get(OwnerID);
        string jsonStr = null;

        if (PhotonNetwork.CurrentRoom != null) {
            // Player data comes from the room's JSON stored under "ID_" plus OwnerID. When it is
            // missing, the coroutine stops here, so InitDown never becomes true and everything
            // gated on it keeps waiting.
            jsonStr = PhotonNetwork.CurrentRoom.GetJson("ID_" + OwnerID);
        }
        if (jsonStr != null) {
            DebugGame.Log("获取到初始化数据：\n" + jsonStr, DebugColor.Null);
        } else {
            Debug.LogError("玩家数据初始化失败导致初始化进程停止，请检查！" + OwnerID);
            yield break;
        }
        JsonValue _jsonData = JsonUtilityPlus.ToObjectFromJS(jsonStr);
        // ppData is replaced wholesale, so BaseCtrl and isConnected set in Awake must be applied
        // again to the new object.
        ppData = new PlayerPrivateData(_jsonData);
        ppData.BaseCtrl = this;
        ppData.isConnected = true;
        AIConfigId = _jsonData.Get("AIConfig").GetInt();
        // The score string is rebuilt and lastScoreStr set equal to it, so Update does not
        // re-parse a value ppData already holds.
        ppDataScoreStr = ppData.ScoreArray[0] + "@" + ppData.ScoreArray[1] + "@" + ppData.ScoreArray[2];
        lastScoreStr = ppDataScoreStr;
        playerLevel = (byte)ppData.Level;
        playerExp = ppData.PlayerExp;
        lastExp = playerExp;
        playerScore = ppData.PlayerScore;
        lastScore = playerScore;

        //添加的处理
        ppData.NameColor = MyGameManager.Instance.GetNameColor();
        _notify.add<int[]>((ushort)MessageType.AddScore, AddScoreToPlayer);

        #region 这部分不应该放在regist里面的，而应该提到前面来
        isRobot = ppData.isRobot;
        // A fresh copy of normalMaterial is made so that swapping the hurt texture never alters
        // the shared normal material.
        _hurtMaterial = new Material(normalMaterial);
        _hurtMaterial.SetTexture("_MatCap", HurtTexture_Other);
        _hurtMaterial.name = "HurtMaterial";
        //被动技能
        ppData.heroPassiveSkillID = 0;
        InitBaseHeroPassiveSkillByID(ppData.heroPassiveSkillID);
        #endregion

        DebugGame.Log("预制体初始化PlayerID:" + OwnerID + "  昵称：" + ppData.NickName + "   photonView.IsMine=" + photonView.IsMine, DebugColor.Null);
        // In LavaRankDeadFight, models with ModelId 45 or more get a random AiLevel and others get
        // 1. In LavaRank and LaveSeason only robots take the mode's GetAI value. The clamp then
        // keeps AiLevel within 1 to 5.
        if (GameDataManager.RoomType == RoomType.LavaRankDeadFight) {
            if (ppData.ModelId >= 45) {
                AiLevel = RandomTool.Range(2, 6);
            } else {
                AiLevel = 1;
            }
        } else if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LaveSeason) {
            if (isRobot) {
                AiLevel = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetAI();
            }
        } else {
            AiLevel = 1;
        }
        AiLevel = Mathf.Clamp(AiLevel, 1, 5);
        if (isRobot && GameDataManager.RoomType != RoomType.LavaGuide) {
            // Robots outside LavaGuide lose 5% of base speed per level below 5: AiLevel 1 gives
            // 3.9 * 0.8 = 3.12, and AiLevel 5 keeps 3.9.
            moveSpeedDefault = 3.9f * (1 - (5 - AiLevel) * 0.05f);
        }
        _initSpeed = moveSpeedDefault;
        // The owning human becomes LocalPlayerInstance and the camera target. In LavaGuide it is
        // then flagged as a robot, so the branch below gives it AI config 22 while other guide
        // characters get 21.
        if (photonView.IsMine && !isRobot) {
            LocalPlayerInstance = this;
            crystalUpdateDelegate = null;
            LaunchManager.instance.LocalPlayerCtrl = this;
            FollowTarget.instance.SetTarget(transform);
            if (GameDataManager.RoomType == RoomType.LavaGuide) {
                isRobot = true;
            }
        }
        effectStay_T = MyGameManager.Instance.EffectStay_T;
        //状态重置
        System.Array.Clear(playerStateNum, 0, 20);
        //技能相关
        if (AreaNumber != 0) {
            jh.Active(false);
        }
        if (isRobot) {
            search_T.gameObject.SetActive(false);
            if (GameDataManager.RoomType == RoomType.LavaGuide) {
                if (LocalPlayerInstance == this) {
                    AIConfigId = 22;
                } else {
                    AIConfigId = 21;
                }
                AI_Init();
            } else {
                AI_Init();
            }
        } else {
            InitPlayerSkill();
        }

        // On the owning client, humans get the search system, early-guide invincibility and the
        // joystick UI. On a reconnect the passive panel also reloads the owned passives. Robots
        // simulated here become invincible in early guide levels when on the local player's side
        // or when the local guide level is 8 or more.
        if (photonView.IsMine) {
            if (!isRobot) {
                search_T.gameObject.AddComponent<SearchSystem>().BeginSearch(this, search_T);
                if (GameDataManager.GuideLevel < 2) {
                    // RefreshPlayerStateTo zeroes every other state, so this also clears anything
                    // set before it.
                    RefreshPlayerStateTo(PlayerState.Invincible);
                }
                //摇杆
                if (PlayerJoyStickPrefab != null) {
                    GameObject tempJoyStick = Instantiate(PlayerJoyStickPrefab);
                    JoyStick_T = tempJoyStick.transform;
                    if (LaunchManager.instance != null) {
                        if (!LaunchManager.instance.onReconnect) {
                            tempJoyStick.GetComponent<PlayerButtonEventReg>().Init(this);
                            tempJoyStick.GetComponent<PlayerButtonEventReg>().PassivePanel.InitPassiveSkill();
                        } else {
                            tempJoyStick.GetComponent<PlayerButtonEventReg>().Init(this);
                            tempJoyStick.GetComponent<PlayerButtonEventReg>().PassivePanel.InitPassiveSkill();
                            tempJoyStick.GetComponent<PlayerButtonEventReg>().PassivePanel.UpdateMyPassiveSkillList();
                        }
                    }
                } else {
                    DebugGame.LogError("摇杆预制件未设置");
                }
            } else {
                if (GameDataManager.GuideLevel < 2 && LocalPlayerInstance.SideID == SideID) {
                    RefreshPlayerStateTo(PlayerState.Invincible);
                }
                if (GameDataManager.GuideLevel < 2 && MyGameManager.Instance.GuideLevel >= 8) {
                    RefreshPlayerStateTo(PlayerState.Invincible);
                }
            }
        } else {
            search_T.gameObject.SetActive(false);
            // A remote character that arrives with no health is shown dead straight away instead
            // of going through OnDeath.
            if (Health <= 0) {
                OtherPlayerDeathOnStart();
            }
        }
        jh.NameText.text = ppData.NickName;


        // Outside the guide, robots start with a random score, and every character gets the
        // ModelId-based bonuses from CalculateCustomAdd_Player.
        if (GameDataManager.RoomType != RoomType.LavaGuide) {
            if (isRobot) {
                playerScore = RandomTool.Range(1, 30);
                ppData.PlayerScore = playerScore;
            }
            CalculateCustomAdd_Player();

        }

        // Sets maxHealth and level display; on level 1 this also refills health to the new max.
        RefreshLevelInfo(playerLevel);

        transform.localScale = Vector3.one * ppData.playerScaleRate;
        transform.position = new Vector3(transform.position.x, 1.69f, transform.position.z);

        // The owner turns off rigidbody gravity because Update already moves the controller down
        // by Gravity.
        if (photonView.IsMine) {
            GetComponent<Rigidbody>().useGravity = false;
        }
        // Seeding lastHP with maxHealth means Update redraws the bar on the first frame where
        // health differs from max.
        lastHP = maxHealth;
        jh.HpText.text = Health.ToString();

        #region 目前只有天梯模式需要用到的头像免，故先保持此处的头像变色
        if (GameDataManager.RoomType != RoomType.TeamRank) {
            if (ppData.PlayerID == GameDataManager.PlayerID) {
                jh.NameText.color = CommonFunction.HexToColor("5EEE3CFF");
                jh.Hp.sprite = CommonFunction.loadSprite("Combat_2");
            } else {
                jh.NameText.color = CommonFunction.HexToColor("FF8400FF");
                jh.Hp.sprite = CommonFunction.loadSprite("Combat_5");
            }
        } else {
            // In team rank rooms only teams 1 to 3 are coloured; any other TeamID keeps the
            // prefab's default colours.
            switch (ppData.TeamID) {
                case 1:
                    jh.NameText.color = CommonFunction.HexToColor(LaunchManager.instance.teamColor_Dic[1]);
                    jh.Hp.color = CommonFunction.HexToColor(LaunchManager.instance.teamColor_Dic[1]);
                    break;
                case 2:
                    jh.NameText.color = CommonFunction.HexToColor(LaunchManager.instance.teamColor_Dic[2]);
                    jh.Hp.color = CommonFunction.HexToColor(LaunchManager.instance.teamColor_Dic[2]);
                    break;
                case 3:
                    jh.NameText.color = CommonFunction.HexToColor(LaunchManager.instance.teamColor_Dic[3]);
                    jh.Hp.color = CommonFunction.HexToColor(LaunchManager.instance.teamColor_Dic[3]);
                    break;
            }
        }
        #endregion
        StartCoroutine(DelayAddOneTeamPlayer());
        // Uses the cooldown of the skill at index 1 of the skill component, or 9999 when it holds
        // fewer than two skills.
        jh.Init(this, _skillComponent.Skills.Count > 1 ? _skillComponent.Skills[1].CDTime : 9999);
        if (GameDataManager.RoomType != RoomType.LavaGuide) {
            // Outside the guide, each initialisation that reaches this point consumes one
            // GameDataLevelUpCardNum while any remain and sets HadBattleBuffFormAds.
            if (GameDataManager.GameDataLevelUpCardNum > 0) {
                GameDataManager.GameDataLevelUpCardNum--;
                LaunchManager.instance.HadBattleBuffFormAds = true;
            }
        }
        //血条战力展示状态
        if (jh != null) {
            if (GameDataManager.RoomType == RoomType.LavaRankDeadFight) {
                ppData.Stars = 2;
                if (playerStateNum[(int)PlayerState.Idle] > 0) {
                    jh.Active(false);
                }
            }
        }
        //加翅膀
        AddWings();

        //增加战斗Buff（广告或分享）
        BuffInit();

        // Marks initialisation complete; Update's visibility and UI refresh, SetHurtMaterial,
        // IE_ChangeHP, IE_AddHP and IE_SwitchMaster all wait for this flag.
        InitDown = true;
    }

    /// <summary>
    /// Grants one of three +15% buffs (skill damage, HP or speed) for a human, by
    /// GameDataManager.PlayerBattleBuffType. RefreshPPData then heals by the max-health increase:
    /// if max was 260 and PlayerHpPer reads 0.45 afterwards in a rank room, max becomes round(200 *
    /// 1.45) = 290 and 30 HP is added. The type is reset to 0 so the buff applies once.
    /// </summary>
    private void BuffInit() {
        if (!isRobot && GameDataManager.PlayerBattleBuffType > 0) {
            BufferAddition buff = new BufferAddition();
            switch (GameDataManager.PlayerBattleBuffType) {
                case 1:
                    buff.SkillDamagePer = 0.15f;
                    break;
                case 2:
                    buff.PlayerHpPer = 0.15f;
                    break;
                case 3:
                    buff.PlayerSpeedPer = 0.15f;
                    break;
            }
            _totalAddition.AddProperty(buff);
            RefreshPPData(ppData.playerMaxHealth);
            GameDataManager.PlayerBattleBuffType = 0;
        }
    }

    /// <summary>
    /// Robots take weapon 1 in the guide, otherwise the weapon listed for their model. The
    /// WeaponComponent must exist before base.AI_Init runs.
    /// </summary>
    public override void AI_Init() {
        if (GameDataManager.RoomType == RoomType.LavaGuide) {
            ppData.WeaponId = 1;
        } else {
            ppData.WeaponId = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(ppData.ModelId).WeaponId;
        }
        _wponComponent = new WeaponComponent();
        _wponComponent.Init(this, ppData.WeaponId);
        base.AI_Init();
    }
    #region 充能相关
    /// <summary>
    /// Resets the charge: animator skill index back to 0 and PressTime back to the level baseline.
    /// </summary>
    public void CastFxFadeout() {
        ActiveReloadFx(false);
        ActiveCastFx(false);
        characterAni.SetInteger(Integer_skill, 0);
        PressTime = InitPressTime;
    }

    public void ActiveReloadFx(bool active) {
    }

    public void ActiveCastFx(bool active) {
    }

    /// <summary>
    /// After 0.1 s, attaches a disabled full-power effect under the animator's effect root and
    /// creates the cast effect. Other players and weapons of type 2 get a bare "Cast" object; the
    /// local player otherwise gets the pooled cast effect. A pooled charge effect is then added at
    /// the shot point with its children disabled.
    /// </summary>
    private IEnumerator CreateCastFx() {
        yield return new WaitForSeconds(0.1f);
        FullPowerFx = GamePool.instance.GetGO("Rune_5020_Cast11", true);
        FullPowerFx.transform.parent = this.effectObjInPlayerAni.transform;
        FullPowerFx.transform.localRotation = Quaternion.identity;
        FullPowerFx.transform.localScale = Vector3.one;
        FullPowerFx.transform.localPosition = Vector3.zero;
        FullPowerFx.SetActive(false);
        if (LocalPlayerInstance != this || _wponComponent.WponData.WponType == 2) {
            _castFx = new GameObject("Cast");
            _castFx.transform.SetParent(bulletShotPoint_T.transform);
        } else {
            _castFx = GamePool.instance.GetGO("Rune_5020_Cast", true);
            _castFx.transform.SetParent(bulletShotPoint_T.transform);
        }

        _castFx.transform.localRotation = Quaternion.identity;
        _castFx.transform.localScale = Vector3.one;
        _castFx.transform.localPosition = Vector3.zero;
        _castFx.SetActive(false);

        CreateCastFx(_castFx.transform, "Rune_5020_Cast_", bulletShotPoint_T);
    }
    #endregion
    #region 充能相关
    /// <summary>
    /// The first parameter is not used; the pooled object named by name is parented to parent,
    /// reset to identity, and every child is deactivated so the charge stages start hidden.
    /// </summary>
    private void CreateCastFx(Transform trans, string name, Transform parent) {
        GameObject temp_mc = GamePool.instance.GetGO(name, true);
        Transform rechargeTran = temp_mc.transform;
        rechargeTran.SetParent(parent);
        rechargeTran.localRotation = Quaternion.identity;
        rechargeTran.localScale = Vector3.one;
        rechargeTran.localPosition = Vector3.zero;
        for (int i = 0; i < rechargeTran.transform.childCount; i++) {
            Transform rech = rechargeTran.GetChild(i);
            rech.gameObject.SetActive(false);
        }
    }
    #endregion
    #region 非正常RPC交换机制
    /// <summary>
    /// 测试修改技能
    /// </summary>
    /// <param name="wponId"></param>
    private void TestChangeSkill(string[] wponId) {
        if (this == LocalPlayerInstance) {
            _totalAddition.Clear();
            _buffManager.RemoveAllBuff(true);
            _wponComponent.Clear();
            ppData.WeaponId = ValueParseTool.ToInt(wponId[0]);
            _wponComponent.Init(this, ValueParseTool.ToInt(wponId[0]));
            if ((SkillComponent as SkillComponent_Normal).SkillEntityCharge != null && (SkillComponent as SkillComponent_Normal).SkillEntityCharge.SkillMain != null) {
                (SkillComponent as SkillComponent_Normal).SkillEntityCharge.SkillMain.StopSkill();
            }
            (SkillComponent as SkillComponent_Normal).Clear();
            (SkillComponent as SkillComponent_Normal).Init(this, new string[] { _wponComponent.WponData.SkillId, "3002400100000000" });
            FindObjectOfType<PlayerButtonEventReg>().Init(LocalPlayerInstance);
        }
    }

    /// <summary>
    /// Local players use SkillComponent_Normal and others SkillComponent_Normal_Third, matching the
    /// type chosen in InitPlayerSkill; each path clears additions and buffs, stops any running
    /// charge skill, then reloads the given skill ids.
    /// </summary>
    private void SyncTestSkill(string[] skills) {
        if (this == LocalPlayerInstance) {
            _totalAddition.Clear();
            _buffManager.RemoveAllBuff(true);
            if ((SkillComponent as SkillComponent_Normal).SkillEntityCharge != null && (SkillComponent as SkillComponent_Normal).SkillEntityCharge.SkillMain != null) {
                (SkillComponent as SkillComponent_Normal).SkillEntityCharge.SkillMain.StopSkill();
            }
            (SkillComponent as SkillComponent_Normal).Clear();
            (SkillComponent as SkillComponent_Normal).Init(this, skills);
            FindObjectOfType<PlayerButtonEventReg>().Init(LocalPlayerInstance);
        } else {
            _totalAddition.Clear();
            _buffManager.RemoveAllBuff(true);
            if ((SkillComponent as SkillComponent_Normal_Third).SkillEntityCharge != null && (SkillComponent as SkillComponent_Normal_Third).SkillEntityCharge.SkillMain != null) {
                (SkillComponent as SkillComponent_Normal_Third).SkillEntityCharge.SkillMain.StopSkill();
            }
            (SkillComponent as SkillComponent_Normal_Third).Clear();
            (SkillComponent as SkillComponent_Normal_Third).Init(this, skills);
        }
    }
    #endregion
    /// <summary>
    /// Adds this character's current three score parts into the incoming array in place, so the
    /// caller's array is modified. An optional fourth element is added to score through
    /// Kill_AddScore. With "2@0@5" and {1, 0, 0, 1} the string becomes "3@0@5" and score rises by
    /// 1; Update later parses the string into ppData.
    /// </summary>
    private void AddScoreToPlayer(int[] scoreArray) {
        string[] str = ppDataScoreStr.Split('@');
        scoreArray[0] += int.Parse(str[0]);
        scoreArray[1] += int.Parse(str[1]);
        scoreArray[2] += int.Parse(str[2]);
        if (scoreArray.Length == 4) {
            int exp = scoreArray[3];
            Kill_AddScore(exp);
        }

        string ppDataScore = scoreArray[0] + "@" + scoreArray[1] + "@" + scoreArray[2];
        this.ppDataScoreStr = ppDataScore;
    }

    /// <summary>
    /// The skill list is built in a fixed order (rune skills, weapon skill, model move skill, first
    /// SkillIDList entry). The owner gets SkillComponent_Normal and remote copies
    /// SkillComponent_Normal_Third.
    /// </summary>
    private void InitPlayerSkill() {
        if (_skillComponent != null) {
            _skillComponent.Clear();
        }
        _wponComponent = new WeaponComponent();
        ppData.WeaponId = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(ppData.ModelId).WeaponId;
        _wponComponent.Init(this, ppData.WeaponId);

        if (photonView.IsMine) {
            _skillComponent = new SkillComponent_Normal();
        } else {
            _skillComponent = new SkillComponent_Normal_Third();
        }
        List<string> allSkillsList = new List<string>();

        allSkillsList.AddRange(ppData.RuneSkillIDList);
        WeaponData wd = BaseRefDataSingleton<RefWeaponList>.Instance.GetDataByID(ppData.WeaponId);
        allSkillsList.Add(wd.SkillId);
        ModelData md = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(ppData.ModelId);
        allSkillsList.Add(md.MoveSkillId);
        allSkillsList.Add(ppData.SkillIDList[0].ToString());


        _skillComponent.Init(this, allSkillsList.ToArray());
    }

    /// <summary>
    /// Characters initialised before the local player wait here until LocalPlayerInstance exists.
    /// Local-side teammates other than the local player are added to HpUIRoot, everyone is
    /// registered with RoomDataManager, and addPlayerDataDown releases a waiting OnDeath.
    /// </summary>
    private IEnumerator DelayAddOneTeamPlayer() {
        DebugGame.Log("玩家" + ppData.NickName + "开始等待本地玩家", DebugColor.Custom_PurplePlus);
        while (LocalPlayerInstance == null) {
            DebugGame.Log("玩家" + ppData.NickName + "正在等待本地玩家。。。", DebugColor.Null);
            yield return new WaitForEndOfFrame();
        }
        DebugGame.Log("玩家" + ppData.NickName + "等待本地玩家初始化完毕！", DebugColor.Green);
        if (LocalPlayerInstance.SideID == SideID && LocalPlayerInstance.OwnerID != OwnerID) {
            HpUIRoot.Instance.AddPlayer(this);
        }
        RoomDataManager.instance.AddPlayer(this, true);

        addPlayerDataDown = true;
    }
    /// <summary>
    /// 死亡特效
    /// </summary>
    /// <param name="killPlayer"></param>
    private void DeathFx(CharacterBaseCtrl killPlayer) {
        #region 死亡特效
        for (int i = 0; i < 3; i++) {
            GameObject fxGO = GamePool.instance.GetGO("Ghost_trail", true);
            // Unity's integer Random.Range excludes the upper bound, so each trail lands 2 to 6
            // units out, rotated i times an angle of 35 to 71 degrees; the first trail (i = 0)
            // always goes straight ahead.
            Vector3 tarPos = transform.position + (Quaternion.Euler(0, i * Random.Range(35, 72), 0) * transform.forward * Random.Range(2, 7));
            GhostTrail gt = fxGO.GetComponent<GhostTrail>();
            gt.Init(transform.position, tarPos, killPlayer);
        }
        #endregion
    }

    /// <summary>
    /// Runs on each client that receives a zero-health change. It first marks the character dead
    /// and hidden, then waits until DelayAddOneTeamPlayer has finished. StopAllCoroutines follows,
    /// so face, shove, hurt and reborn coroutines on this component stop; the rest of this method
    /// contains no further yield and runs to the end.
    /// </summary>
    protected override IEnumerator OnDeath(string shoterID) {
        DebugGame.Log("本地死亡调用：Player：" + ppData.NickName, DebugColor.Cyan);
        HasDead = true;
        moveSpeed = 0;
        health = 0;
        characterAni.speed = 1f;
        characterAni.SetFloat(Float_speed, 0);
        characterAni.SetInteger(Integer_skill, 0);
        transform.localScale = Vector3.zero;


        #region 死亡时处理新机制持续技能
        string skill = _skillComponent.CurUseSkillId;
        SkillEntityBase skillEntityBase = _skillComponent.GetSkillItemBySkillId(skill);
        if (skillEntityBase != null && skillEntityBase.SkillMain != null) {

        }
        #endregion
        // Called directly, not over the network, so only this client runs the death cleanup in
        // Delay_Hero_Death here.
        RPC_SetHealthUIActive(false);
        SetBuffObjActive(false);
        while (!addPlayerDataDown) {
            yield return new WaitForEndOfFrame();
        }
        StopAllCoroutines();
        Base_RefreshState();
        RefreshPlayerStateTo(PlayerState.Normal);
        TombstoneAdd();

        // Only the owner credits the kill. When shoterID resolves to no character, lava rooms fall
        // back to ppData.lastHitPlayerID.
        if (photonView.IsMine) {
            CharacterBaseCtrl killPlayer = RoomDataManager.instance.GetPlayerCtrl(shoterID);
            if (killPlayer == null) {
                if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide || GameDataManager.RoomType == RoomType.LaveSeason) {
                    killPlayer = RoomDataManager.instance.GetPlayerCtrl(ppData.lastHitPlayerID);
                } else {
                    DebugGame.LogError("添加分数时无法获取到对应玩家，请检查shoterID=" + shoterID);
                }
            }
            int oldLevel = ppData.Level;

            if (GameDataManager.RoomType == RoomType.LavaRankDeadFight) {
                oldLevel = ppData.Stars;
            }

            if (killPlayer != null) {
                Photon.Realtime.Player targetPlayer = killPlayer.photonView.Owner;
                // In lava rooms the killer's level rises by one, capped at 5, on all clients. The
                // ghost trails and happy face play only if the killer is alive. The guide room
                // also advances its text and drops a lava tile three seconds later.
                if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide || GameDataManager.RoomType == RoomType.LaveSeason) {
                    byte level = (byte)(killPlayer.ppData.Level + 1);
                    byte star = (byte)(killPlayer.ppData.Stars + 1);
                    if (!killPlayer.HasDead) {
                        DeathFx(killPlayer);
                        if (killPlayer.characterType == CharacterType.Player) {
                            ((PlayerCtrl)killPlayer).RPC_FaceShow(1);
                        }
                    }
                    if (GameDataManager.RoomType == RoomType.LavaGuide) {
                        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.SetGuideTxtStep(2);
                        TimerSystem.Inst.AddModeTimer(3000, () => {
                            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.SetGuideTxtStep(3);
                            LavaGround targetGround = GameModeManager.Instance.Extension.GetComponent<WarLockScene>().DropAreaList[8];
                            targetGround.State = LavaState.Down;
                            targetGround.GetComponent<LavaCubeSystem>().FallWarnning(2);
                        });
                    }
                    int maxLevel = Mathf.Min(level, 5);
                    killPlayer.photonView.RPC(Method_RPC_RefreshLevel, RpcTarget.All, maxLevel);
                }
                killPlayer.photonView.RPC("RPC_AddScoreToPlayer", RpcTarget.All, new int[] { 1, 0, 0, 1 });
            }

            // The kill feed is broadcast only once GuideLevel is at least 2 and outside the guide
            // room; AddContinuousKill runs as part of building the arguments.
            if (GameDataManager.GuideLevel < 2) {

            } else {
                if (killPlayer != null && GameDataManager.RoomType != RoomType.LavaGuide) {
                    LaunchManager.instance.photonView.RPC("RPC_AddDyingMsg", RpcTarget.All, killPlayer.ppData.NickName, ppData.NickName, killPlayer.ppData.AddContinuousKill(), killPlayer.ppData.ModelId, ppData.ModelId, killPlayer.Health, killPlayer.maxHealth);
                }
            }

            if (!isRobot) {
                RoomDataManager.instance.OnDeath(OwnerID);
                

                // Only the local player in non-lava rooms gets the death screen, with OnReborn
                // passed as the continuation; lava rooms revive through RobotDelayReborn or
                // PlayerDelayReborn instead.
                if (LocalPlayerInstance.OwnerID == OwnerID && GameDataManager.RoomType != RoomType.LavaRank && GameDataManager.RoomType != RoomType.LavaRankDeadFight && GameDataManager.RoomType != RoomType.LavaGuide && GameDataManager.RoomType != RoomType.LaveSeason) {
                    MyGameManager.Instance.Death(OnReborn);
                }
                MgrMusic.Instance.SoundAllPause();
                MgrMusic.Instance.SoundPlayShot(5);

            } else {
                RoomDataManager.instance.OnRobotDeath(OwnerID);
            }

        }
        //死讯广播
        GameModeManager.Instance.GameMode.Notify.broadcast<string>((ushort)MessageType.OnPlayerDeath, ppData.PlayerID);

        smRender.material = normalMaterial;
        _buffManager.RemoveAllBuff(false);
        //掉落逻辑
        if (photonView.IsMine) {
            int dropType = 1;
            int dropCount = 0;

            int bpScore = Mathf.CeilToInt(this.playerScore * 0.2f);
            //死亡掉落

            #region 幸运技能判断
            CharacterBaseCtrl wasKillPlayer = RoomDataManager.instance.GetPlayerCtrl(ppData.wasKilledby_ID);
            if (wasKillPlayer != null && wasKillPlayer.ppData.heroPassiveSkillID == 80002) {
                bpScore = (int)(bpScore * 1.25f);
            }
            #endregion

            if (bpScore == 0) {
                bpScore = 1;
            }
            if (GameDataManager.GuideLevel < 2) {
                bpScore = 15;
            } else {
                if (bpScore >= 6) {
                    dropCount = 6;
                    bpScore -= 6;
                    dropType = 0;
                    MyGameManager.Instance.CreateBeans(dropCount, dropType, transform.position, true);

                }
                if (bpScore >= 12) {
                    dropCount = 3;
                    bpScore -= 12;
                    dropType = 1;
                    MyGameManager.Instance.CreateBeans(dropCount, dropType, transform.position, true);

                }
                if (bpScore >= 16) {
                    dropCount = bpScore / 16;
                    bpScore = bpScore % 16;
                    dropType = 2;
                    MyGameManager.Instance.CreateBeans(dropCount, dropType, transform.position, true);
                }
                if (bpScore > 4) {
                    dropCount = bpScore / 4;
                    bpScore = bpScore % 4;
                    dropType = 1;
                    MyGameManager.Instance.CreateBeans(dropCount, dropType, transform.position, true);
                }

            }

            // The remainder is always dropped as type-0 beans, even when it is zero.
            dropCount = bpScore;
            bpScore = 0;
            dropType = 0;
            MyGameManager.Instance.CreateBeans(dropCount, dropType, transform.position, true);
            DebugGame.Log("玩家ID -- " + ppData.PlayerID + "死亡掉落了" + dropCount + "个1经验水晶！", DebugColor.Null);
            if (GameDataManager.GuideLevel > 2) {
                // Past guide level 2, one type-3 bean drops per 30 of ceil(30% of max health): max
                // 200 gives 60, so two beans, and max 90 gives 27, so none.
                int tagValue = Mathf.CeilToInt(ppData.playerMaxHealth * 0.3f);

                if (tagValue >= 30) {
                    int count_lifeShard = tagValue / 30;
                    DebugGame.Log("ppData.playerMaxHealth=" + ppData.playerMaxHealth + "|targetValue=" + tagValue + "|生成" + count_lifeShard, DebugColor.Custom_PurplePlus);
                    MyGameManager.Instance.CreateBeans(count_lifeShard, 3, transform.position, true);
                }
            }

            // In early guide levels, once no enemy-side robot is left alive, the local guide step
            // advances 2 to 3, 5 to 6 or 9 to 10.
            if (isRobot && GameDataManager.GuideLevel < 2) {
                List<PlayerPrivateData> ppList = RoomDataManager.instance.GetAllPlayerData();
                bool guideFinish = true;
                foreach (PlayerPrivateData pp in ppList) {
                    if (pp.BaseCtrl.isRobot && pp.BaseCtrl.SideID != LocalPlayerInstance.SideID && !pp.BaseCtrl.HasDead) {
                        guideFinish = false;
                        break;
                    }
                }
                if (guideFinish) {
                    if (MyGameManager.Instance.GuideLevel == 2) {
                        MyGameManager.Instance.UpdateLocalGuide(3);
                    } else if (MyGameManager.Instance.GuideLevel == 5) {
                        MyGameManager.Instance.UpdateLocalGuide(6);
                    } else if (MyGameManager.Instance.GuideLevel == 9) {
                        MyGameManager.Instance.UpdateLocalGuide(10);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the local player fires the Reborn passive trigger; the rebirth face shows on this
    /// client in every case.
    /// </summary>
    protected override void OnReborn() {
        if (this == LocalPlayerInstance) {
            //被动技能 - 重生触发
            GameModeManager.Instance.GameMode.Notify.broadcast<SkillTrigger.ConditionType, PassiveItemParam>((ushort)MessageType.TriggerPassiveSkill, SkillTrigger.ConditionType.Reborn, new PassiveItemParam(null, new SkillTarget(Vector3.zero, transform.position, OwnerID, SkillTargetEnum.Enemy, false), "0", OwnerID));
        }
        RPC_FaceShow(3);
    }

    public int RebornTimes {
        get {
            return _rebornTimes;
        }
    }

    #region 机器人复活表现
    public void Reborn() {
        StartCoroutine(RobotDelayReborn(3));
    }
    /// <summary>
    /// Counts down from t (3 when called from Reborn) one second at a time, showing the countdown
    /// to an owning human, and ends by showing 0. The spawn ground is picked at random from the
    /// reborn plan, or the next save plan when that is empty, at height maxY_Value. The first
    /// position RPC keeps the character hidden; two seconds later the second one revives it.
    /// </summary>
    private IEnumerator RobotDelayReborn(int t) {
        _rebornTimes++;
        DebugGame.Log("准备开始复活", DebugColor.Cyan);
        RebornIsOver = false;
        while (t > 0) {

            if (photonView.IsMine && !isRobot) {
                MyGameManager.Instance.ShowRebornCountDown(t);
            }


            yield return new WaitForSeconds(1);
            t--;
        }
        if (photonView.IsMine && !isRobot) {
            MyGameManager.Instance.ShowRebornCountDown(t);
        }


        GameMode_WarlockBattle mode = GameModeManager.Instance.GameMode as GameMode_WarlockBattle;
        if (mode == null) {
            yield break;
        }
        List<LavaGround> grounds = mode.GetRebornPlan();
        if (grounds.Count == 0) {
            grounds = mode.GetNextSavePlan();
        }
        LavaGround tarGround = grounds[UnityEngine.Random.Range(0, grounds.Count)];
        if (tarGround == null) {
            yield break;
        }
        Vector3 tarPos = new Vector3(tarGround.Vec.position.x, maxY_Value, tarGround.Vec.position.z);
        photonView.RPC(Method_RPC_ChangePos, RpcTarget.All, tarPos, false);
        GameObject effectGO = Instantiate(Resources.Load("ZX_Skill/NewEffect/4001")) as GameObject;
        effectGO.transform.position = tarPos;
        effectGO.transform.localScale = Vector3.zero;
        effectGO.transform.DOScale(Vector3.one, 2);
        yield return new WaitForSeconds(2);
        photonView.RPC(Method_RPC_ChangePos, RpcTarget.All, tarPos, true);
        // The spawn effect is reparented to the animator's effect root so it follows the revived
        // character until it is destroyed three seconds later.
        if (effectGO != null && effectObjInPlayerAni != null) {
            effectGO.transform.SetParent(effectObjInPlayerAni.transform);
        }
        OnReborn();
        RebornIsOver = true;
        mode.CheckGameOver();
        yield return new WaitForSeconds(3);
        if (effectGO != null) {
            Destroy(effectGO);
        }
    }

    /// <summary>
    /// Human rebirth at a given position. It re-enables the renderer, clears Idle and re-sends the
    /// level capped at 5 so InitPressTime is recalculated, then revives. Unlike the robot path it
    /// does not change _rebornTimes or RebornIsOver.
    /// </summary>
    public IEnumerator PlayerDelayReborn(Vector3 tarPos) {
        photonView.RPC(Method_RPC_ChangePos, RpcTarget.All, tarPos, false);
        GameObject effectGO = Instantiate(Resources.Load("ZX_Skill/NewEffect/4001")) as GameObject;
        effectGO.transform.position = tarPos;
        effectGO.transform.localScale = Vector3.zero;
        effectGO.transform.DOScale(Vector3.one, 2);
        yield return new WaitForSeconds(2);
        smRender.enabled = true;
        playerStateNum[(int)PlayerState.Idle] = 0;

        int lvl = Mathf.Min(ppData.Level, 5);

        photonView.RPC(Method_RPC_RefreshLevel, RpcTarget.All, lvl);

        photonView.RPC(Method_RPC_ChangePos, RpcTarget.All, tarPos, true);
        if (effectGO != null && effectObjInPlayerAni != null) {
            effectGO.transform.SetParent(effectObjInPlayerAni.transform);
        }
        RPC_FaceShow(3);
        yield return new WaitForSeconds(3);
        if (effectGO != null) {
            Destroy(effectGO);
        }
    }
    #endregion

    private void OtherPlayerDeathOnStart() {
        HasDead = true;
        RefreshPlayerStateTo(PlayerState.Normal);
        transform.localScale = Vector3.zero;
        jh.Active(false);
    }

    /// <summary>
    /// 以上状态是完全掩盖的，只有将上一个状态为1，当前状态为0，才能还原成以前状态，用以下方法写
    /// </summary> 
    /// <param name="targetState"></param>

    public void RefreshPlayerStateTo(PlayerState targetState) {
        for (int i = 0; i < playerStateNum.Length; i++) {
            if (i == (int)targetState) {
                playerStateNum[i] = 1;
            } else {
                playerStateNum[i] = 0;
            }
        }
    }

    #region 收到伤害
    /// <summary>
    /// Ignored once the mode has ended. Damage from a robot shooter is scaled by 0.5 + ModelId *
    /// 0.01, so ModelId 20 turns 100 into 70. The hit face shows only while alive and not
    /// invincible. After the base handling, a shooter id under three characters counts as lava
    /// damage.
    /// </summary>
    public override void OnDamage(int damage, string shoterID, List<SkillEffect> skillEffectList, int __skillId, Transform shoter_T = null, float thrust = 0) {
        if (GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.End) {
            return;
        }
        if (shoter_T != null) {
            CharacterBaseCtrl cbc = shoter_T.GetComponent<CharacterBaseCtrl>();
            if (cbc != null && cbc.isRobot) {
                damage = Mathf.RoundToInt(damage * (0.5F + cbc.ppData.ModelId * 0.01f));
            }
            if (health > 0 && playerStateNum[(int)PlayerState.Invincible] == 0) {
                RPC_FaceShow(2);
            }
        }

        base.OnDamage(damage, shoterID, skillEffectList, __skillId, shoter_T, thrust);

        if (shoterID.Length < 3) {
            LavaDamageCount++;
        }
    }

    /// <summary>
    /// Lava damage is floor(min(LavaDamageCount, 5) * 1% of max health), doubled for non-local
    /// characters in the guide. Because OnDamage increments the count after dealing damage, the
    /// first tick does 0 and the second does 2 at max 200. Lava damage stops growing at 10 per
    /// tick.
    /// </summary>
    public void LavaDamage() {
        if (GameModeManager.Instance.GameMode.ModeState1 == GameModeBase.ModeState.Start) {
            SkillEffect lavaDamge = new SkillEffect();
            lavaDamge.shoterID = 59.ToString();
            lavaDamge.buffTarget = SkillEffect.BuffTargetType.Beatker;
            lavaDamge.SuperpositionMax = 1;
            lavaDamge.FxName = string.Empty;
            lavaDamge.effectType = SkillEffectType.LavaDamage;
            lavaDamge.buffProbability = 100;
            lavaDamge.effectInterval = -1;
            lavaDamge.effectTime = 0.5f;


            List<SkillEffect> SelfSkillEffectList_Fire = new List<SkillEffect>();
            SelfSkillEffectList_Fire.Add(lavaDamge);
            if (GameDataManager.RoomType == RoomType.LavaGuide && LocalPlayerInstance != this) {
                OnDamage(Mathf.FloorToInt(Mathf.Min(LavaDamageCount, 5) * 0.02f * ppData.playerMaxHealth), "0", SelfSkillEffectList_Fire, 0, null);
            } else {
                OnDamage(Mathf.FloorToInt(Mathf.Min(LavaDamageCount, 5) * 0.01f * ppData.playerMaxHealth), "0", SelfSkillEffectList_Fire, 0, null);
            }
        }
    }
    /// <summary>
    /// Serialises the effect and adds it on all clients under id "skillId_effectType"; a
    /// Translucent character first has its Vacuum buff interrupted.
    /// </summary>
    public void HaulStateAddFromOutSide(SkillEffect se) {
        string skeStr = JsonUtilityPlus.ToStringForJS(se.ToJson());
        if (playerStateNum[(int)PlayerState.Translucent] > 0) {
            _buffManager.InterruptBuffByType(SkillEffectType.Vacuum);
        }
        Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, skeStr);
    }
    #endregion
    #region 机器人专用
    /// <summary>
    /// Runs on every client that receives RPC_ShoveNewAdd. The push direction points away from the
    /// shooter on the horizontal plane, and each frame while the WarlockShove buff lasts the
    /// two-argument ConstraintMove moves this client's copy locally.
    /// </summary>
    private IEnumerator ShoveNewAdd(SkillEffect se) {
        CharacterBaseCtrl shoter = RoomDataManager.instance.GetPlayerCtrl(se.shoterID);
        Vector3 dir = transform.position - shoter.transform.position;
        dir.y = 0;
        dir.Normalize();
        _buffManager.AddBuff(SkillTrigger.Buff.BuffFactory.Create(se, this, shoter, se.shoterID + "_" + (int)se.effectType));
        while (!HasDead && _buffManager.IsBuffExistByType(SkillEffectType.WarlockShove)) {
            ConstraintMove(dir, se.effectValue);
            yield return null;
        }
    }
    #endregion
    #region 脸型
    /// <summary>
    /// Shows a face on this client only. The face root grows from zero to Vector3.one divided by
    /// playerScaleRate (scale rate 2 gives 0.5) with an OutBack ease, then hides after three
    /// seconds if it still exists.
    /// </summary>
    private IEnumerator FaceShow(int facetype) {
        //脸型显示
        if (jh != null && jh.face_root != null) {
            if (faceTweener != null && faceTweener.IsPlaying()) {
                faceTweener.Kill();
            }
            jh.SetFace(facetype);
            jh.face_root.gameObject.SetActive(true);
            jh.face_root.transform.localScale = Vector3.zero;
            faceTweener = jh.face_root.transform.DOScale(Vector3.one / ppData.playerScaleRate, 0.5f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(3);
            if (jh.face_root != null) {
                jh.face_root.gameObject.SetActive(false);
            }
        }
        yield return new WaitForEndOfFrame();
    }
    #endregion
    #region 特效区域
    private IEnumerator StopAttack() {
        //攻击动画持续时间为0.3秒
        yield return new WaitForSeconds(0.4f);
        characterAni.SetInteger(Integer_skill, 0);
        photonView.RPC(Method_RPC_RunTrigger, RpcTarget.All);
        if (photonView.IsMine) {
            isAttack = false;
        }
    }

    /// <summary>
    /// 由动画事件帧驱动攻击动画
    /// int 动画切换标志 1为平A；2为技能1；3为技能2
    /// </summary>
    public void BeginAttackAni(int _skillId) {
        RefSkillInfo rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(_skillId);
        if (rsi != null) {
            isAttack = rsi.skillDoNotMoveWhenAttack;
            characterAni.SetInteger(Integer_skill, rsi.skillAniNum);
            photonView.RPC(Method_RPC_AttackTrigger, RpcTarget.All);
            if (_skillId == 1005 || _skillId == 2008 || _skillId == 3103) {
                StartCoroutine(StopAttackAni(rsi.skillContinueTime));
            } else {
                StartCoroutine(StopAttackAni(rsi.skillAttackDelayTimes));
            }
        } else {
            DebugGame.LogError("未获得技能配置参数：_skillId=" + _skillId);
        }
    }

    /// <summary>
    /// 由动画事件帧驱动攻击动画将动画带数缩短
    /// </summary>
    /// <returns></returns>
    private IEnumerator StopAttackAni(float delayTime) {
        if (LaunchManager.instance.inAniTestMode) {
            delayTime = LaunchManager.instance.testModeAniDelayTime;
        }
        yield return new WaitForSeconds(delayTime);
        characterAni.SetInteger(Integer_skill, 0);
        photonView.RPC(Method_RPC_RunTrigger, RpcTarget.All);
        if (photonView.IsMine) {
            isAttack = false;
        }
    }

    /// <summary>
    /// 攻击受击特效
    /// </summary>
    /// <param name="pos">落点位置</param>
    /// <param name="hpType">受击特效类型</param>
    /// <param name="fromplayerID">来源玩家ID</param>
    public override void CreateOneHitEffect(Vector3 pos, HitPoolType hpType, string fromplayerID) {
        if (playerStateNum[(int)PlayerState.Invincible] > 0) {
            return;
        }
        GameObject obj = WeaponPool.instance.GetHitGO(hpType);
        Vector3 bulletShotPointAdjust = new Vector3(0, bulletShotPoint_T.position.y - transform.position.y, 0);
        float stayTime = 1;
        switch (hpType) {
            #region 挂载在effectStay父物体下的类型
            case HitPoolType.Chronosphere:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one;
                obj.transform.position = pos + new Vector3(0, -1f, 0);
                break;
            #endregion
            #region 挂载在effect父物体下的类型
            case HitPoolType.SKILL_ID_2001:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust + new Vector3(0, 0.5f, 0);
                break;
            case HitPoolType.SKILL_ID_1005:
            case HitPoolType.SKILL_ID_0011:
            case HitPoolType.SKILL_ID_2003:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust + new Vector3(0, 0.5f, 0);
                break;

            case HitPoolType.SKILL_ID_4005:
            case HitPoolType.SKILL_ID_4007:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust;
                stayTime = 1f;
                break;

            case HitPoolType.SKILL_ID_80003:
            case HitPoolType.SKILL_ID_7002:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust;
                stayTime = 2f;
                break;

            case HitPoolType.SKILL_ID_80004_Speed:
            case HitPoolType.SKILL_ID_80004_Blood:
            case HitPoolType.SKILL_ID_80004_Attack:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust + new Vector3(0, -0.5f, 0);
                stayTime = 3f;
                break;

            case HitPoolType.SKILL_ID_80006:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localPosition = bulletShotPointAdjust;
                stayTime = 5f;
                break;

            case HitPoolType.SKILL_ID_80008:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust;
                stayTime = 2f;
                break;
            case HitPoolType.SKILL_ID_80009_Hit1:
            case HitPoolType.SKILL_ID_80005:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust + new Vector3(0, 1f, 0);
                stayTime = 3f;
                break;
            case HitPoolType.SKILL_ID_7005:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust + new Vector3(0, 0.5f, 0);
                // The 7005 effect is moved off the character to effectStay_T after 1.5 s and lives
                // 3.7 s in total.
                obj.GetComponent<HitPoolTick>().OutParentRootDelay(1.5f, effectStay_T);
                stayTime = 3.7f;
                break;
            #endregion

            case HitPoolType.HIT_EFFECT_NONE:
            case HitPoolType.SKILL_ID_2101:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one;
                obj.transform.position = pos;
                break;
            case HitPoolType.SKILL_ID_4004:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust;
                break;
            case HitPoolType.SKILL_ID_0009:
            case HitPoolType.SKILL_ID_4003_1:
            case HitPoolType.SKILL_ID_4003_2:
            case HitPoolType.SKILL_ID_3005:
            case HitPoolType.SKILL_ID_2104:
            case HitPoolType.SKILL_ID_6010:
            case HitPoolType.SKILL_ID_4002:
            case HitPoolType.SKILL_ID_6009:
            case HitPoolType.SKILL_ID_6001:
            case HitPoolType.SKILL_ID_7001:
            case HitPoolType.SKILL_ID_3101:
            case HitPoolType.SKILL_ID_7004:
            case HitPoolType.SKILL_ID_3103:
            case HitPoolType.SKILL_ID_9007:
            case HitPoolType.SKILL_ID_80009_Hit2:
            case HitPoolType.SKILL_ID_1101:
            case HitPoolType.SKILL_ID_6108_1:
            case HitPoolType.SKILL_ID_6104:
            case HitPoolType.SKILL_ID_6004_Hit1:
            case HitPoolType.SKILL_ID_2103:
            case HitPoolType.SKILL_ID_7003:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust;
                break;
            case HitPoolType.SKILL_ID_2008:
                //隐身技能的击中特效去掉
                obj.GetComponent<HitPoolTick>().DestorySelf(0);
                break;

            case HitPoolType.CaptureTowerLight:
                DebugGame.Log("CaptureTowerLight", DebugColor.Null);

                stayTime = 2;
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectStay_T);
                obj.transform.position = pos;

                break;

            case HitPoolType.SKILL_BurningEffect:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localPosition = bulletShotPointAdjust;
                stayTime = 3f;
                break;

            default:
                DebugGame.Log("调用了未定义的受击特效" + hpType.ToString(), DebugColor.Red);
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = bulletShotPointAdjust;
                break;
        }

        if (obj.GetComponent<HitPoolTick>() != null) {
            obj.GetComponent<HitPoolTick>().DestorySelf(stayTime);
        }
        else {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }

    /// <summary>
    /// 攻击特效
    /// </summary>
    /// <param name="apType"></param>
    /// <param name="pos"></param>
    /// <param name="stayTime"></param>
    public GameObject CreateOneAttackEffect(AttackPoolType apType, Vector3 pos, float stayTime) {
        if (!photonView.IsMine && IsInvisible && apType != AttackPoolType.ATK_SKILL_ID_4002) {
            return null;
        }
        GameObject obj = WeaponPool.instance.GetAttackGO(apType);
        switch (apType) {
            #region 挂载在effectStay父物体下的类型

            case AttackPoolType.ATK_SKILL_ID_2001:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one * 3;
                obj.transform.position = pos;
                obj.transform.rotation = characterAni.transform.rotation;
                break;

            case AttackPoolType.ATK_SKILL_ID_1001:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one * 3;
                obj.transform.position = pos - new Vector3(0, 0, 0);
                obj.transform.rotation = characterAni.transform.rotation;

                break;

            case AttackPoolType.ATK_SKILL_ID_6002:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one;
                obj.transform.position = new Vector3(pos.x, bulletShotPoint_T.position.y, pos.z);
                obj.transform.rotation = characterAni.transform.rotation;

                GameObject tempGOFor6002 = WeaponPool.instance.GetGO(WeaponPoolType.SKILL_ID_6002);
                tempGOFor6002.transform.SetParent(transform);
                tempGOFor6002.transform.localScale = Vector3.one;
                tempGOFor6002.transform.position = new Vector3(pos.x, bulletShotPoint_T.position.y, pos.z);
                tempGOFor6002.GetComponent<PoolTick>().DestorySelf(0.8f);
                break;
            case AttackPoolType.ATK_SKILL_ID_6003:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                float adjust = 0.02f;
                obj.transform.position = new Vector3(transform.position.x, adjust, transform.position.z);
                obj.transform.rotation = characterAni.transform.rotation;
                break;
            #endregion
            #region 挂载在effect父物体下的类型
            case AttackPoolType.ATK_SKILL_ID_4002:
                obj.transform.SetParent(transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y, transform.position.z);
                break;

            case AttackPoolType.ATK_SKILL_ID_3003:
                obj.transform.SetParent(effectObj.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y, transform.position.z);
                break;

            case AttackPoolType.ATK_SKILL_ID_4004:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(characterAni.transform);
                obj.transform.position = bulletShotPoint_T.position;
                obj.transform.rotation = characterAni.transform.rotation;
                break;

            case AttackPoolType.ATK_SKILL_ID_6006:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(this.effectObjInPlayerAni.transform);
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y, transform.position.z);
                obj.transform.rotation = characterAni.transform.rotation;

                break;
            case AttackPoolType.ATK_SKILL_ID_2101:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one;
                Skill2101_EffectPoolTick = obj.GetComponent<AttackPoolTick>();
                obj.transform.position = pos - new Vector3(0, 0.6f, 0);
                obj.transform.rotation = characterAni.transform.rotation;
                break;

            case AttackPoolType.ATK_SKILL_ID_6105:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(this.effectObjInPlayerAni.transform);
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y + 0.4f, transform.position.z);
                obj.transform.rotation = characterAni.transform.rotation;
                break;

            case AttackPoolType.ATK_SKILL_ID_6102_1:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectStay_T);
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y - 0.5f, transform.position.z);
                obj.transform.rotation = characterAni.transform.rotation;
                break;
            case AttackPoolType.ATK_SKILL_ID_6102_2:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectStay_T);
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y, transform.position.z);
                obj.transform.rotation = characterAni.transform.rotation;
                break;

            case AttackPoolType.ATK_SKILL_ID_3104:
                // 3104 faces from the local player toward the camera on the horizontal plane, so
                // it points at the viewer rather than along this character's facing.
                Vector3 camPosV3 = Camera.main.transform.position;
                camPosV3.y = 0;
                Vector3 lvalueV3 = LocalPlayerInstance.transform.position;
                lvalueV3.y = 0;
                Vector3 fxForward = camPosV3 - lvalueV3;
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectObj.transform);
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y, transform.position.z);
                obj.transform.rotation = Quaternion.LookRotation(fxForward);
                break;

            case AttackPoolType.ATK_SKILL_ID_80007:
            case AttackPoolType.ATK_SKILL_ID_80001:
                obj.transform.localScale = Vector3.one;
                obj.transform.SetParent(effectObj.transform);
                obj.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y - 0.5f, transform.position.z);
                break;

            #endregion
            default:
                obj.transform.SetParent(effectStay_T);
                obj.transform.localScale = Vector3.one;
                obj.transform.position = pos;
                obj.transform.rotation = characterAni.transform.rotation;
                break;
        }
        if (obj.GetComponent<AttackPoolTick>() != null) {
            obj.GetComponent<AttackPoolTick>().DestorySelf(stayTime);
        }
        else {
            DebugGame.LogError("未使用对象池对象请检查");
        }
        return obj;
    }

    /// <summary>
    /// 基础特效创建方法
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="parent"></param>
    /// <param name="adjustV3">根据技能表调整的点位</param>
    /// <param name="bornV3">不同技能的发射点</param>
    public GameObject CreateOneObj(GameObject obj, Transform parent, float stayTime, Vector3 adjustV3, Vector3 bornV3, float adjustScaleRate = 1) {
        obj.transform.SetParent(parent);
        obj.transform.localScale = Vector3.one * adjustScaleRate;
        obj.transform.position = bornV3 + adjustV3;
        obj.transform.rotation = transform.rotation;
        if (stayTime > 0) {
            if (obj.GetComponent<PoolTick>() != null) {
                obj.GetComponent<PoolTick>().DestorySelf(stayTime);
            }
            else if (obj.GetComponent<AttackPoolTick>() != null) {
                obj.GetComponent<AttackPoolTick>().DestorySelf(stayTime);
            }
            else {
                DebugGame.LogError("未使用对象池对象请检查");
            }
        }
        return obj;
    }
    #endregion

    /// <summary>
    /// 读取玩家自身技能效果
    /// </summary>
    /// <param name="_skillId"></param>
    /// <returns></returns>
    public List<SkillEffect> GetSelfSkillEffectList(int _skillId) {
        return null;
    }
    #region Pun中注册的RPC方法
    //飞行道具的销毁
    public void DestroyBullet(int skillid, long tempid, int hittimes) {
        if (bulletDic.ContainsKey(skillid)) {
            SkillSystem temp = null;
            foreach (SkillSystem item in bulletDic[skillid]) {
                if (item.SSP.instanceID == tempid) {
                    bulletDic[skillid].Remove(item);
                    temp = item;
                    break;
                }
            }

            if (temp != null) {
                temp.SSP.hitTimes = hittimes;
            }
        }
    }

    /// <summary>
    /// Freeze swaps in freezeMaterial; unfreezing restores normalMaterial directly, and
    /// Base_RefreshState then reapplies the hurt or normal choice.
    /// </summary>
    public void PlayerFreezeShow(bool isFreeze) {
        if (isFreeze) {
            //絮冰晶的受击表现 覆盖所有的
            smRender.material = freezeMaterial;
        } else {
            //回到原来的材质
            smRender.material = normalMaterial;
        }
    }

    #region 受击表现
    [PunRPC]
    protected override void RPC_HitBulletEffectShow() {
        base.RPC_HitBulletEffectShow();
        PlayerHurtShow();
    }

    public void PlayerHurtShow() {
        StartCoroutine(HurtShow());
    }

    /// <summary>
    /// A hidden character hit while its renderer is off loses its Invisible count. A visible one
    /// plays the hit trigger and flashes for 0.3 s through _beAtk, and the owning human's camera
    /// shakes.
    /// </summary>
    private IEnumerator HurtShow() {
        if (!smRender.enabled) {
            playerStateNum[(int)PlayerState.Invisible] = 0;
            Base_RefreshState(false);
        } else {
            characterAni.SetTrigger(Trigger_hit);
            _beAtk = true;
            Base_RefreshState(true);
        }
        if (photonView.IsMine && !isRobot) {
            FollowTarget.instance.ShakeCamera_BeAtk();
        }
        yield return new WaitForSeconds(0.3f);
        _beAtk = false;
        Base_RefreshState(false);
    }

    protected override void OnGameModeDamageReceive(int _damage, string shoterID, string skillId, float thrust) {
        base.OnGameModeDamageReceive(_damage, shoterID, skillId, thrust);
        OnWarlockDamage(skillId, thrust, shoterID);
    }

    /// <summary>
    /// In lava rooms, a hit carrying thrust from a real shooter id while a rune skill id is set
    /// starts a shove on all clients. Robot shooters scale thrust by 0.5 + AiLevel * 0.1, so 0.8 at
    /// AiLevel 3. Invincible characters return before RuneSkillId is cleared; otherwise it is
    /// cleared so one rune id drives at most one shove.
    /// </summary>
    private void OnWarlockDamage(string skillId, float thrust, string shoterID) {
        if (playerStateNum[(int)PlayerState.Invincible] > 0) {
            return;
        }
        if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide || GameDataManager.RoomType == RoomType.LaveSeason) {
            if (thrust != 0 && shoterID.Length > 3 && !string.IsNullOrEmpty(RuneSkillId)) {
                CharacterBaseCtrl shoter = RoomDataManager.instance.GetPlayerCtrl(shoterID);
                if (shoter != null) {
                    photonView.RPC(Method_RPC_ShoveNewAdd, RpcTarget.All, shoterID, thrust * (shoter.isRobot ? 0.5f + AiLevel * 0.1f : 1f));
                }
            }
        }
        RuneSkillId = string.Empty;
    }
    #endregion

    #region 新被动相关
    public bool CanReflect(long instanceID, int skillid, string playerid) {
        // Only the last eight decimal digits of the instance id are compared.
        long temp_id = instanceID % 100000000;
        if (reflectSkillDic.ContainsKey(skillid)) {
            foreach (ReflectData item in reflectSkillDic[skillid]) {
                // A reflection is refused when the same shooter already reflected this skill with
                // an id within 1000: a recorded 12345678 blocks 12346000 (difference 322) but not
                // 12347000.
                if (item.fromPlayerID == playerid && Mathf.Abs(item.instanceId - temp_id) < 1000) {
                    return false;
                }
            }
        }
        else {
            reflectSkillDic.Add(skillid, new List<ReflectData>());
        }

        ReflectData reflectData = new ReflectData();
        reflectData.instanceId = temp_id;
        reflectData.fromPlayerID = playerid;
        reflectSkillDic[skillid].Add(reflectData);

        // Keeps only the five newest records per skill, dropping the oldest.
        if (reflectSkillDic[skillid].Count > 5) {
            reflectSkillDic[skillid].RemoveAt(0);
        }

        return true;
    }
    #endregion
    #region 豆广播消息
    /// <summary>
    /// Only the owner of a live character counts beans. Exp is scaled by (1 + playerExpRate +
    /// ExpSpeed) and floored. Humans add it to exp and score; robots add max(1, floor(exp * 0.142 *
    /// AiLevel)), so 10 exp at AiLevel 3 gives 4.
    /// </summary>
    public void EatBean(string id, int _initExp, int beanType, int skID) {
        if (!HasDead && health > 0) {
            if (photonView.IsMine) {
                _initExp = Mathf.FloorToInt(_initExp * (1 + ppData.playerExpRate + _totalAddition.Add.ExpSpeed));
                if (!isRobot) {
                    playerExp += _initExp;
                    playerScore += _initExp;
                }
                else {
                    playerExp += Mathf.Max(1, (int)(_initExp * 0.142f * AiLevel));
                    playerScore += Mathf.Max(1, (int)(_initExp * 0.142f * AiLevel));
                }
                int addHealth = 0;
                switch ((BuildingPoolType)beanType) {
                    #region 豆豆
                    case BuildingPoolType.BEAN_1:
                        addHealth = 0;
                        break;
                    case BuildingPoolType.BEAN_2:
                        addHealth = 0;
                        break;
                    case BuildingPoolType.BEAN_3:
                        addHealth = 0;
                        break;
                    #endregion
                    #region 红水晶
                    case BuildingPoolType.BEAN_4_RedCrystal:
                        addHealth = 30;
                        break;
                    #endregion
                    #region 挖取被动
                    case BuildingPoolType.BEAN_5_PassiveSK:
                        ppData.PassivePoint++;
                        // A passive bean raises PassivePoint and asks the button panel to offer a
                        // random passive skill.
                        PlayerButtonEventReg.instance.PassivePanel.CreateRandomSkill(this);
                        break;
                    #endregion
                    #region 挖取钥匙数量
                    case BuildingPoolType.BEAN_6_CrystalKey:
                        addHealth = 0;
                        AddCrystalNum(1);
                        if (GameDataManager.IsOpenGuide && GameDataManager.GuideLevel < 2) {
                            MyGameManager.Instance.UpdateLocalGuide(7);
                        }
                        break;
                    #endregion
                    #region 吃BOSS掉落的钥匙
                    case BuildingPoolType.BEAN_7_BossBall:
                        // A boss ball either evolves the character into armour on all clients or,
                        // when armour already exists, passes minus its max health to its OnDamage.
                        if (armouredCom == null) {
                            photonView.RPC(Method_RPC_SuperEvolve, RpcTarget.All, 5000);
                        } else {
                            armouredCom.OnDamage(-armouredCom.maxHealth);
                        }
                        break;
                    #endregion
                    default:
                        addHealth = 1;
                        break;
                }
                if (addHealth > 0) {
                    Base_AddBlood(addHealth, true);
                }
                // At most one level per call: exp 250 against a cap of 100 ends at level + 1 with
                // 150 exp carried over.
                if (playerExp >= ppData.playerMaxExp) {
                    playerLevel++;
                    playerExp = playerExp - (int)ppData.playerMaxExp;
                    _scale = ppData.playerScaleRate;
                }
            }

        }
    }
    #endregion

    /// <summary>
    /// 加分
    /// </summary>
    /// <param name="_Exp"></param>
    public void AddScore(int _Exp) {
        if (photonView.IsMine) {
            playerExp += _Exp;
            playerScore += _Exp;
            if (playerExp >= ppData.playerMaxExp) {
                playerLevel++;
                playerExp = playerExp - (int)ppData.playerMaxExp;
                _scale = ppData.playerScaleRate;
            }
        }
    }
    #region 机器人AI专用更新最高目标
    /// <summary>
    /// 设置AIConfig机器人配置，而不覆盖原来的ID
    /// 将AIConfigId永久替换成新的配置id，为了避免重生还是原始值，需要选记录_oldConfigId
    /// 随后复原时应用_oldConfigId
    /// </summary>
    /// <param name="configId"></param>
    public void SetAIConfig(int configId) {
        if (_oldConfigId == 0) {
            _oldConfigId = AIConfigId;
        }
        AIConfigId = configId;
    }

    public void ResumeConfigId() {
        AIConfigId = _oldConfigId;
        _oldConfigId = 0;
    }
    #endregion

    #endregion
    /// <summary>
    /// Rank rooms set max health to round(200 * (1 + PlayerHpPer)), so 0.3 gives 260. The guide
    /// gives 200 to the local player and 60 to others, and other rooms keep the stored value.
    /// _scale resets to 1 for the Update lerp, and health refills only at level 1.
    /// </summary>
    private void RefreshLevelInfo(byte level) {
        if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LaveSeason) {
            ppData.playerMaxHealth = Mathf.RoundToInt(200 * (1 + _totalAddition.Add.PlayerHpPer));
        } else if (GameDataManager.RoomType == RoomType.LavaGuide) {
            if (LocalPlayerInstance == this) {
                ppData.playerMaxHealth = 200;
            } else {
                ppData.playerMaxHealth = 60;
            }
        }

        _scale = 1;
        maxHealth = ppData.playerMaxHealth;
        ppData.Level = level;
        if (jh != null) {
            jh.SetLevel(level);
        }

        if (ppData.Level == 1) {
            health = maxHealth;
        }
    }

    /// <summary>
    /// Recomputes max health like RefreshLevelInfo, but uses 50 in the guide, and writes zero or
    /// default values for the other rates. It then adds the max-health difference as health through
    /// Base_AddBlood, so a lower max reduces health. Armour is counter-scaled by 1 /
    /// playerScaleRate.
    /// </summary>
    private void RefreshPPData(int _curMaxHeadth) {
        #region 临时变量存储最终值
        float playerHpPerValue = 0;
        float size = 0;
        float reduce = 0;
        float speed = 0;
        float cdTime = 0;
        float doubleAttack = 0;
        float vampireAttack = 0;
        int playerReqionValue = 0;
        float playerBloodRateValue = 0;
        float playerExpRateValue = 0;
        float personWudiNewValue = 0;
        float playerAcceleratingValue = 0;
        float playerNoShotReduceValue = 0;
        int playerChangAnDaimageValue = 0;
        int playerCanJieDaimageValue = 0;
        #endregion
        playerHpPerValue += _totalAddition.Add.PlayerHpPer;

        #region 属性增益后的结果
        if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LaveSeason) {
            ppData.playerMaxHealth = Mathf.RoundToInt(200 * (1 + playerHpPerValue));
        } else if (GameDataManager.RoomType == RoomType.LavaGuide) {
            ppData.playerMaxHealth = 50;
        }
        if (playerHpPerValue > 0) {
            DebugGame.Log("<Color=Yellow>自身最大血量增幅：" + playerHpPerValue + "</Color>", DebugColor.Null);
        }
        ppData.playerReduceRate = reduce;
        ppData.playerSpeedRate = 1f;
        ppData.playerApRate = 1;
        ppData.playerCoolCDRate = cdTime;
        ppData.playerDoubleRate = doubleAttack;
        ppData.playerVampireRate = vampireAttack;
        ppData.playerRegionValue = playerReqionValue;
        ppData.playerBloodRate = playerBloodRateValue;
        ppData.playerExpRate = playerExpRateValue;
        ppData.player_5011_Rate = personWudiNewValue;
        ppData.player_5012_Rate = playerAcceleratingValue;
        ppData.player_5013_Rate = playerNoShotReduceValue;
        ppData.player_5014_Value = playerChangAnDaimageValue;
        ppData.player_5015_Value = playerCanJieDaimageValue;
        maxHealth = ppData.playerMaxHealth;
        Base_AddBlood(ppData.playerMaxHealth - _curMaxHeadth, true);
        _scale = 1;
        if (armouredCom != null) {
            armouredCom.transform.localScale = Vector3.one * (1f / ppData.playerScaleRate);
        }
        #endregion
    }
    /// <summary>
    /// 天赋给玩家动态添加被动技能
    /// </summary>
    /// <param name="dt"></param>
    public void SetPassiveSkill(PassiveData dt) {
        _isCreateRandomSkill = false;
        FightTaskInfoBase fightMissionHelp = new FightTaskInfoBase(TaskType.GetSkillsOneGame, (int)GameDataManager.RoomType, 1);
        GameModeManager.Instance.GameMode.Notify.broadcast<FightTaskInfoBase>((ushort)MessageType.OnFightTaskEvent, fightMissionHelp);
        photonView.RPC(Method_RPC_SetPassiveSkillIdList, RpcTarget.All, dt.Id);
    }

    /// <summary>
    /// Death cleanup run on every client through RPC_SetHealthUIActive(false). It clears areas and
    /// the first 20 state counters, and stops the string-started "SlienceReset" coroutine. It also
    /// unsilences an owning human's buttons, stops continuous skills and recycles persistent
    /// effects; the death effect lives one second.
    /// </summary>
    private void Delay_Hero_Death() {
        AreaNumberList.Clear();
        GameObject obj = WeaponPool.instance.GetHitGO(HitPoolType.HERO_DEATH);
        obj.transform.parent = BuildingPool.instance.poolObjStay_T;
        obj.transform.localScale = Vector3.one;
        obj.transform.position = transform.position;

        System.Array.Clear(playerStateNum, 0, 20);
        StopCoroutine("SlienceReset");
        if (photonView.IsMine && !isRobot) {
            PlayerButtonEventReg.instance.SilenceAllSkill(false);
        }
        Base_ContinueSkillStop();

        if (silentEffectPoolTick != null) {
            silentEffectPoolTick.DestorySelf(0);
            silentEffectPoolTick = null;
        }
        if (decelerationEffectPoolTick != null) {
            decelerationEffectPoolTick.DestorySelf(0);
            decelerationEffectPoolTick = null;
        }
        if (newShoveEffectPoolTick != null) {
            newShoveEffectPoolTick.DestorySelf(0);
            newShoveEffectPoolTick = null;
        }
        #region 挂载在根节点下需要销毁的的类型
        if (obj.GetComponent<HitPoolTick>() != null) {
            obj.GetComponent<HitPoolTick>().DestorySelf(1);
        }
        else {
            DebugGame.LogError("未使用对象池对象请检查");
        }
        #endregion
    }

    /// <summary>
    /// Clears Translucent directly and interrupts Invincible and RecoverHP buffs, so their state is
    /// reset even if an interrupt RPC was lost, then recycles the 2101 effect.
    /// </summary>
    public void Remove_Skill_2101Buff() {
        #region 中断RPC丢失的中断无法闪烁状态
        if (playerStateNum[(int)PlayerState.Translucent] > 0) {
            playerStateNum[(int)PlayerState.Translucent] = 0;
        }
        #endregion
        #region 销毁死亡中心特效
        //无敌免
        if (playerStateNum[(int)PlayerState.Invincible] > 0) {
            _buffManager.InterruptBuffByType(SkillEffectType.Invincible);
        }
        #region 中断RPC丢失的中断回血
        if (playerStateNum[(int)PlayerState.RecoverHP] > 0) {
            _buffManager.InterruptBuffByType(SkillEffectType.RecoverHP);
        }
        #endregion
        if (Skill2101_EffectPoolTick != null && Skill2101_EffectPoolTick.gameObject != null) {
            Skill2101_EffectPoolTick.DestorySelf(0);
        }
        #endregion
        Base_RefreshState();
    }
    #region 初始化发动类型技能
    /// <summary>
    /// Every id except 6003 goes through InitBaseEventWithID, and 6003 is always added last as an
    /// effect-only event; ids already present are skipped, so repeated calls are harmless.
    /// </summary>
    public void InitSkillEvent(List<int> skillList) {
        for (int i = 0; i < skillList.Count; i++) {
            if (skillList[i] != 6003) {
                InitBaseEventWithID(skillList[i]);
            }
        }
        if (!baseSkillEventDic.ContainsKey(6003)) {
            SkillEvent_OnlyEffectSK oesk = gameObject.AddComponent<SkillEvent_OnlyEffectSK>();
            oesk.Init(6003, this);
            baseSkillEventDic.Add(6003, oesk);
        }
    }
    /// <summary>
    /// Adds one SkillEvent component per skill id, chosen by category, and caches it in
    /// baseSkillEventDic. Already-registered ids return early, and an unlisted id only logs an
    /// error.
    /// </summary>
    public void InitBaseEventWithID(int skillid) {
        if (baseSkillEventDic.ContainsKey(skillid)) {
            return;
        }
        switch (skillid) {
            case 6107:
            case 4003:
            case 4004:
            case 4008:
            case 1001:
            case 2001:
            case 7002:
            case 2103:
            case 3001:
            case 3002:
            case 3102:
            case 4101:
            case 9001:
            case 9007:
                SkillEvent_Shot se_shot = gameObject.AddComponent<SkillEvent_Shot>();
                se_shot.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_shot);
                break;
            case 1002:
                SkillEvent_ID1002 se_ID1002 = gameObject.AddComponent<SkillEvent_ID1002>();
                se_ID1002.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID1002);
                break;
            case 1005:
            case 2008:
            case 3103:
                SkillEvent_ContinueSK se_continueSK = gameObject.AddComponent<SkillEvent_ContinueSK>();
                se_continueSK.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_continueSK);
                break;
            case 1007:
                SkillEvent_ID1007 se_ID1007 = gameObject.AddComponent<SkillEvent_ID1007>();
                se_ID1007.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID1007);
                break;
            case 2003:
            case 7001:
                SkillEvent_ID2003 se_ID2003 = gameObject.AddComponent<SkillEvent_ID2003>();
                se_ID2003.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID2003);
                break;
            case 6003:
            case 6005:
            case 6102:
            case 6105:
            case 4002:
            case 2004:
            case 2101:
            case 3003:
            case 3104:
                SkillEvent_OnlyEffectSK se_OnlyEffectSK = gameObject.AddComponent<SkillEvent_OnlyEffectSK>();
                se_OnlyEffectSK.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_OnlyEffectSK);
                break;

            case 6001:
            case 6004:
            case 6007:
            case 6009:
            case 6010:
            case 6101:
            case 6103:
            case 6104:
            case 6106:
            case 6108:
            case 4005:
            case 4007:
            case 1003:
            case 1004:
            case 2002:
            case 7003:
            case 7004:
            case 7005:
            case 2102:
            case 2104:
            case 3005:
            case 3101:
            case 1101:
                SkillEvent_CircleSK se_CircleSK = gameObject.AddComponent<SkillEvent_CircleSK>();
                se_CircleSK.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_CircleSK);
                break;
            case 4001:
                SkillEvent_ID4001 se_ID4001 = gameObject.AddComponent<SkillEvent_ID4001>();
                se_ID4001.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID4001);
                break;
            case 6002:
                SkillEvent_ID6002 se_ID6002 = gameObject.AddComponent<SkillEvent_ID6002>();
                se_ID6002.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID6002);
                break;
            case 6006:
                SkillEvent_ID6006 se_ID6006 = gameObject.AddComponent<SkillEvent_ID6006>();
                se_ID6006.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID6006);
                break;
            case 6008:
                SkillEvent_ID6008 se_ID6008 = gameObject.AddComponent<SkillEvent_ID6008>();
                se_ID6008.Init(skillid, this);
                baseSkillEventDic.Add(skillid, se_ID6008);
                break;
            default:
                DebugGame.LogError("初始化技能事件出现未配置技能，未配置ID = " + skillid);
                break;
        }
    }
    #endregion
    #region 初始化被动技能
    /// <summary>
    /// Applies the hero passive by id: 80001 spawns a ring effect with a 999 s lifetime, 80002
    /// widens the bean collector, and 80004, 80006 and 80009 add a passive component (80009 also
    /// registers its circle skill event). A passive component from an earlier call is initialised
    /// again with the new id.
    /// </summary>
    public void InitBaseHeroPassiveSkillByID(int passiveID) {
        switch (passiveID) {
            case 80001:
                #region 自身常驻光圈
                CreateOneAttackEffect(AttackPoolType.ATK_SKILL_ID_80001, transform.position, 999);
                #endregion
                break;
            case 80002:
                #region 吸附光，实际上还是魅魔
                beanCollector.radius = 2.2749999f;
                #endregion
                break;
            case 80004:
                #region 幻影
                baseHeroPassiveSkill = gameObject.AddComponent<HeroPassive_80004>();
                #endregion
                break;
            case 80006:
                #region 守护
                baseHeroPassiveSkill = gameObject.AddComponent<HeroPassive_80006>();
                #endregion
                break;
            case 80009:
                #region 死亡诅咒
                baseHeroPassiveSkill = gameObject.AddComponent<HeroPassive_80009>();
                if (!baseSkillEventDic.ContainsKey(80009)) {
                    SkillEvent_CircleSK se_CircleSK = gameObject.AddComponent<SkillEvent_CircleSK>();
                    se_CircleSK.Init(80009, this);
                    baseSkillEventDic.Add(80009, se_CircleSK);
                }
                #endregion
                break;
        }
        if (baseHeroPassiveSkill != null) {
            baseHeroPassiveSkill.Init(this, passiveID);
        }
    }
    #endregion

    private void TombstoneAdd() {

        GameObject tombstone_TempGo = GamePool.instance.GetGO("TombstoneCom", true);
        // The tombstone is placed at y = 0 under the character.
        Vector3 boomPosition_Temp = new Vector3(transform.position.x, 0, transform.position.z);
        tombstone_TempGo.transform.position = boomPosition_Temp;
        tombstone_TempGo.GetComponent<TombstoneCom>().Begin();
    }

    private void CalledOnLevelWasLoaded(int level) {
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode loadingMode) {
        CalledOnLevelWasLoaded(scene.buildIndex);
    }

    /// <summary>
    /// Unsubscribes the scene-load callback that Start added and hides the jh display.
    /// </summary>
    public override void OnDisable() {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        if (jh != null) {
            jh.Active(false);
        }
    }

    /// <summary>
    /// 机器人重生后，掌握本地替身权限
    /// </summary>
    /// <param name="newMasterClient"></param>
    public override void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient) {
        // Unity's overloaded equality makes this true for a destroyed component, so a callback
        // arriving after destruction does nothing.
        if (this == null) {
            return;
        }
        StartCoroutine(Method_SwitchMaster, newMasterClient);
    }

    /// <summary>
    /// Waits for initialisation, then resets AI configs. Robots on a client that is not the new
    /// master drop their movement-blocking buffs and lose their AI components. Robots on the new
    /// master get their buffs removed and AI rebuilt, and dead robots outside lava rooms are
    /// revived first.
    /// </summary>
    private IEnumerator IE_SwitchMaster(Photon.Realtime.Player newMasterClient) {
        while (!InitDown) {
            yield return new WaitForEndOfFrame();
        }

        DebugGame.Log("玩家预制体" + ppData.NickName + "触发房主切换逻辑，新房主为" + newMasterClient.NickName, DebugColor.Custom_PurplePlus);
        BaseRefDataSingleton<AIConfigList>.Instance.ResetAIConfig();
        if (!PhotonNetwork.IsMasterClient && isRobot) {
            RemoveCanMoveBuff();
        }
        if (isRobot && PhotonNetwork.IsMasterClient) {
            DebugGame.LogWarning("机器人重启", DebugColor.Custom_PurplePlus);
            onRebornHide = false;
            search_T.gameObject.SetActive(false);
            if (HasDead && GameDataManager.RoomType != RoomType.LavaRank && GameDataManager.RoomType != RoomType.LavaRankDeadFight && GameDataManager.RoomType != RoomType.LavaGuide && GameDataManager.RoomType != RoomType.LaveSeason) {
                OnReborn();
            }
            AI_Init();
            RemoveCanMoveBuff();
        } else if (isRobot) {
            DebugGame.LogWarning("机器人清空", DebugColor.Custom_PurplePlus);
            RemoveAIComponents();
        }
    }

    /// <summary>
    /// Clears and releases the AI move, skill, AI and weapon components; AI_Init or InitPlayerSkill
    /// must run before they are used again.
    /// </summary>
    private void RemoveAIComponents() {
        if (_aiMoveComponent != null) {
            _aiMoveComponent.Clear();
            _aiMoveComponent = null;
        }
        if (_skillComponent != null) {
            _skillComponent.Clear();
            _skillComponent = null;
        }
        if (_aiComponent != null) {
            _aiComponent.Clear();
            _aiComponent = null;
        }
        if (_wponComponent != null) {
            _wponComponent.Clear();
            _wponComponent = null;
        }
    }

    /// <summary>
    /// Restores default speed and interrupts every buff type that stops or drags movement.
    /// </summary>
    private void RemoveCanMoveBuff() {
        moveSpeed = moveSpeedDefault;
        _buffManager.InterruptBuffByType(SkillEffectType.Freeze);
        _buffManager.InterruptBuffByType(SkillEffectType.Vacuum);
        _buffManager.InterruptBuffByType(SkillEffectType.STOP);
        _buffManager.InterruptBuffByType(SkillEffectType.Silent);
        _buffManager.InterruptBuffByType(SkillEffectType.Haul);
        _buffManager.InterruptBuffByType(SkillEffectType.HaulToPosition);
        _buffManager.InterruptBuffByType(SkillEffectType.Shove);
        _buffManager.InterruptBuffByType(SkillEffectType.WarlockShove);
    }
    #region 属性广播
    /// <summary>
    /// Owner writes and everyone else reads. The read order and cast types must match the write
    /// order exactly (string, bool, int, float, int, int, byte, int, string, byte), otherwise every
    /// later value is misread.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        if (stream.IsWriting) {
            stream.SendNext(OwnerID);
            stream.SendNext(isRobot);
            stream.SendNext(health);
            stream.SendNext(accumulationDamage);
            stream.SendNext(playerExp);
            stream.SendNext(playerScore);
            stream.SendNext(playerLevel);
            stream.SendNext(playerCrystalNum);
            stream.SendNext(ppDataScoreStr);
            stream.SendNext(playerPing);
        } else {
            OwnerID = (string)stream.ReceiveNext();
            isRobot = (bool)stream.ReceiveNext();
            health = (int)stream.ReceiveNext();
            accumulationDamage = (float)stream.ReceiveNext();
            playerExp = (int)stream.ReceiveNext();
            playerScore = (int)stream.ReceiveNext();
            playerLevel = (byte)stream.ReceiveNext();
            playerCrystalNum = (int)stream.ReceiveNext();
            ppDataScoreStr = (string)stream.ReceiveNext();
            playerPing = (byte)stream.ReceiveNext();
        }
    }
    #endregion

    #region 钥匙相关
    /// <summary>
    /// Clamps the total to 0 to 999, so 998 + 5 gives 999. A negative change counts as a hook use
    /// for the task system. Listeners are notified only on the local player's own object.
    /// </summary>
    public void AddCrystalNum(int add) {
        playerCrystalNum = Mathf.Clamp(playerCrystalNum + add, 0, 999);
        if (add < 0) {
            FightTaskInfoBase fightMissionHelp = new FightTaskInfoBase(TaskType.UseHookOneGame, (int)GameDataManager.RoomType, 1);
            GameModeManager.Instance.GameMode.Notify.broadcast<FightTaskInfoBase>((ushort)MessageType.OnFightTaskEvent, fightMissionHelp);
        }
        if (LocalPlayerInstance.OwnerID == OwnerID && crystalUpdateDelegate != null) {
            crystalUpdateDelegate(playerCrystalNum);
        }
    }

    public void RegisterCrystalUpdate(System.Action<int> act) {
        crystalUpdateDelegate += act;
    }

    public void UnRegisterCrystalUpdate(System.Action<int> act) {
        crystalUpdateDelegate -= act;
    }
    #endregion
    /// <summary>
    /// PUN触发过的行为 RPC_今后预选带上该前缀
    /// </summary>
    #region 远程调用区域
    #region 飞行道具消除
    /// <summary>
    /// 分战斗消除和观战模式消除+对映处理，因为观战模式的子弹由于单端运行
    /// 不会自动调用消除，每个端口必须延时消除
    /// </summary>
    /// <param name="skillid"></param>
    /// <param name="tempid"></param>
    /// <param name="hittimes"></param>
    [PunRPC]
    private void RPC_DestroyBullet(int skillid, long tempid, int hittimes) {
        //MasterClient会感应到所有飞行道具并创建，同样也需要共同销毁
        if (bulletDic.ContainsKey(skillid)) {
            SkillSystem temp = null;
            foreach (SkillSystem item in bulletDic[skillid]) {
                if (item.SSP.instanceID == tempid) {
                    bulletDic[skillid].Remove(item);
                    temp = item;
                    break;
                }
            }

            if (temp != null) {
                if (skillid != 3102) {
                    temp.SSP.hitTimes = hittimes;
                    temp.DestroyBulletByRPC();
                } else {
                    temp.myTrailTick.SetTrailTimeEnd(temp.GetHaulTime(transform.position, temp.transform.position));
                }
            } else {
                DebugGame.Log("同步销毁收到无效tempid = " + tempid, DebugColor.Red);
            }
        }
        else {
            DebugGame.Log("同步销毁收到无效skillid = " + skillid, DebugColor.Red);
        }
    }
    /// <summary>
    /// 2103时用到，其他地方不使用
    /// </summary>
    [PunRPC]
    private void RPC_DestroyBullet2(int skillid, long tempid) {
        //MasterClient会感应到所有飞行道具并创建，同样也需要共同销毁
        if (bulletDic.ContainsKey(skillid)) {
            SkillSystem temp = null;
            foreach (SkillSystem item in bulletDic[skillid]) {
                if (item.SSP.instanceID == tempid) {
                    bulletDic[skillid].Remove(item);
                    temp = item;
                    break;
                }
            }

            if (temp != null) {
                temp.DestroyBulletByRPC_WithNoEffect();
            } else {
                DebugGame.Log("同步销毁收到无效tempid = " + tempid, DebugColor.Red);
            }
        }
        else {
            DebugGame.Log("同步销毁收到无效skillid = " + skillid, DebugColor.Red);
        }
    }
    #endregion
    #region 子弹反射
    /// <summary>
    /// 这种是2001的子弹触发反射使用的
    /// </summary>
    /// <param name="skillid"></param>
    /// <param name="tempid"></param>
    /// <param name="startPos"></param>
    /// <param name="nextDir"></param>
    [PunRPC]
    private void RPC_BulletSkillReflect(int skillid, long tempid, Vector3 startPos, Vector3 nextDir) {
        // Reflects the bullet from startPos along nextDir on every client and keeps it registered,
        // since it stays alive.
        if (bulletDic.ContainsKey(skillid)) {
            SkillSystem temp = null;
            foreach (SkillSystem item in bulletDic[skillid]) {
                if (item.SSP.instanceID == tempid) {
                    temp = item;
                    break;
                }
            }

            if (temp != null) {
                temp.DoReflect(startPos, nextDir);
            } else {
                DebugGame.Log("同步反射收到无效tempid = " + tempid, DebugColor.Red);
            }
        }
        else {
            DebugGame.Log("同步反射收到无效skillid = " + skillid, DebugColor.Red);
        }
    }
    #endregion
    #region 弹射
    /// <summary>
    /// 处理七星弹射技能
    /// </summary>
    /// <param name="skillid"></param>
    /// <param name="tempid"></param>
    /// <param name="lastID"></param>
    /// <param name="nextID"></param>
    /// <param name="hittimes"></param>
    [PunRPC]
    private void RPC_SkillBounce(int skillid, long tempid, string lastID, string nextID, int hittimes) {
        // The bullet leaves bulletDic only when no hits remain but still bounces this time. The
        // bounce is accepted only if the bullet has no previous target yet or its last target
        // matches lastID; a mismatching report is logged and ignored.
        if (bulletDic.ContainsKey(skillid)) {
            SkillSystem temp = null;
            foreach (SkillSystem item in bulletDic[skillid]) {
                if (item.SSP.instanceID == tempid) {
                    temp = item;
                    if (hittimes <= 0) {
                        bulletDic[skillid].Remove(item);
                    }
                    break;
                }
            }
            if (temp != null) {
                if (temp.lastTracePlayerID.Length < 3 || temp.lastTracePlayerID == lastID) {
                    temp.SSP.hitTimes = hittimes;
                    temp.DoBounce(lastID, nextID);
                    temp.DestroyBulletByRPCForBounce(lastID);
                } else {
                    DebugGame.LogWarning("出现预知的不同客户端同时感应的bug，已忽略", DebugColor.Null);
                }
            } else {
                DebugGame.Log("弹射技能收到无效tempid = " + tempid, DebugColor.Red);
            }
        }
        else {
            DebugGame.Log("弹射技能收到无效skillid = " + skillid, DebugColor.Red);
        }
    }
    #endregion
    #region 攻击动画触发
    [PunRPC]
    private void RPC_AttackTrigger() {
        characterAni.SetTrigger(Trigger_attack);
    }
    #endregion
    #region 技能动作触发
    [PunRPC]
    private void RPC_SkillAction(string jsonStr) {
        SkillParameterData spd = new SkillParameterData(JsonUtilityPlus.ToObjectFromJS(jsonStr));
        if (baseSkillEventDic.ContainsKey(spd.skillID)) {
            baseSkillEventDic[spd.skillID].SkillActionFromRPC(spd);
        } else {
            InitBaseEventWithID(spd.skillID);
            baseSkillEventDic[spd.skillID].SkillActionFromRPC(spd);
        }
    }
    #endregion
    #region 绑定状态广播区域
    [PunRPC]
    private void RPC_SetHealthUIActive(bool b) {
        if (!b) {
            Delay_Hero_Death();
        }
        DebugGame.Log("RPC SetHealthUIActive = " + b, DebugColor.Blue);
        HasDead = !b;
        if (b) {
            onRebornHide = false;
        }
        float val = (float)Health / maxHealth;
        if (val > 1) {
            val = 1;
        }
        if (jh != null) {
            jh.Hp.fillAmount = val;
        }
        jh.RefreshPos(transform.position);
        jh.Active(b);
    }

    [PunRPC]
    private void RPC_RefreshStateUI(int[] psNum) {
        if (psNum == null || psNum.Length < playerStateNum.Length) {
            return;
        }
        playerStateNum = psNum;
        DebugGame.Log(ppData.NickName + "接收到RPC_RefreshStateUI   playerStateNum[(int)PlayerState.Invincible]= " + playerStateNum[(int)PlayerState.Invincible], DebugColor.Blue);
        Base_RefreshState();
    }

    [PunRPC]
    private void RPC_ChangeTargetState(int[][] psNum) {
        if (psNum == null) {
            return;
        }
        for (int i = 0; i < psNum.Length; i++) {
            if (psNum[i] == null || psNum[i].Length < 2) {
                continue;
            }
            int stateIndex = psNum[i][0];
            if (stateIndex < 0 || stateIndex >= playerStateNum.Length) {
                continue;
            }
            playerStateNum[stateIndex] = psNum[i][1];
        }
        Base_RefreshState();
    }
    #endregion
    #region 复活初
    [PunRPC]
    private void RPC_ChangePos(Vector3 pos, bool needResetScale) {
        transform.position = pos;
        if (needResetScale) {
            if (ppData.ModelId == 12 && WeaponTrans != null) {
                WeaponTrans.gameObject.SetActive(true);
            }
            SetBuffObjActive(true);
            onRebornHide = true;
            //复活后所有属性基于自身加成
            ppData.OnReborn();
            health = maxHealth;
            moveSpeed = moveSpeedDefault;
            _scale = ppData.playerScaleRate;
            transform.localScale = Vector3.one * _scale;
            AreaNumber = 0;
            smRender.material = normalMaterial;
            if (JoyStick_T != null) {
                JoyStick_T.gameObject.SetActive(true);
            }
            AimAtTarget_T.gameObject.SetActive(false);
            CircleAimRoot_T.gameObject.SetActive(false);
            HasDead = false;
            isAttack = false;
            photonView.RPC(Method_RPC_SetHealthUIActive, RpcTarget.All, true);
            StartCoroutine(rebornStateAdd());
        }
    }
    #endregion
    #region 约束力移动
    [PunRPC]
    private void RPC_ConstraintMove(Vector3 movementDir) {
        characterController.Move(movementDir);
    }
    #endregion
    #region 游戏属性参数同步
    /// <summary>
    /// 创建beans数据初始化
    /// </summary>
    /// <param name="beansIdArray"></param>
    /// <param name="addBeansArray"></param>
    /// <param name="beanCreateID"></param>
    [PunRPC]
    private void RPC_CreateBeansOnConnected(string[] beansIdArray, Vector2[] addBeansArray, int beanCreateID) {
        // Only the owner accepts the bean list, and id and position arrays must have equal length,
        // otherwise nothing is created.
        if (photonView.IsMine) {
            DebugGame.Log("接到初始化豆豆数据，长度=" + beansIdArray.Length, DebugColor.Null);
            if (beansIdArray.Length != addBeansArray.Length) {
                DebugGame.Log("生成长度不对等请检查！", DebugColor.Red);
                return;
            }
            MyGameManager.Instance.AddLotBeanOnEnterRoom(beansIdArray, addBeansArray, beanCreateID);
        }
    }
    /// <summary>
    /// 处理等级同步
    /// </summary>
    /// <param name="level"></param>
    [PunRPC]
    private void RPC_RefreshLevel(int level) {
        // Level 3 gives InitPressTime 2.5. PressTime is raised to at least the new baseline but
        // never lowered.
        InitPressTime = (level - 1) * 5f / 4f;

        if (PressTime < InitPressTime) {
            PressTime = InitPressTime;
        }

        RefreshLevelInfo((byte)level);
    }

    #region 被动脚本区域
    public BufferAddition PowerAddition {
        get {
            return _powerAddition;
        }
    }
    /// <summary>
    /// Bonus bundle that AddPower overwrites field by field and that the CalculateCustomAdd methods
    /// remove and re-add to _totalAddition.
    /// </summary>
    BufferAddition _powerAddition = new BufferAddition();
    #region 道具区域
    #region 角色属性增幅
    /// <summary>
    /// 技能攻击、附加CD值、被动属性获得计算统一方法
    /// </summary>
    public void CalculateCustomAdd_Player() {
        int curModelId = ppData.ModelId;
        AddPower(PowerType.MoveSpeed, curModelId * 0.01f);
        AddPower(PowerType.Damage, curModelId * 0.03f);
        AddPower(PowerType.Hp, curModelId * 0.03f);
        
        _totalAddition.RemoveProperty(_powerAddition, false);
        _totalAddition.AddProperty(_powerAddition);

        CustomMaxFxScale = MaxFxScale + _totalAddition.Add.AddSkillSize;
    }

    /// <summary>
    /// Same bonuses as CalculateCustomAdd_Player. On a rebirth the robot also changes weapon,
    /// resets its rebirth count, takes a random name and a score near the local player's: local
    /// score 100 gives max(0, 100 + RandomTool.Range(-20, 5)).
    /// </summary>
    public void CalculateCustomAdd_Ai(int aiAddLevel, bool isReborn) {
        int curModelId = ppData.ModelId;

        AddPower(PowerType.MoveSpeed, curModelId * 0.01f);
        AddPower(PowerType.Damage, curModelId * 0.03f);
        AddPower(PowerType.Hp, curModelId * 0.03f);
        if (isReborn) {
            ChangeWeapon();
            _rebornTimes = 0;
            ppData.NickName = RandomTool.GetRandomName();
            jh.NameText.text = ppData.NickName;
            playerScore = Mathf.Max(0, RandomTool.Range(-20, 5) + LocalPlayerInstance.PlayerScore);
            ppData.PlayerScore = playerScore;
        }

        _totalAddition.RemoveProperty(_powerAddition, false);
        _totalAddition.AddProperty(_powerAddition);

        CustomMaxFxScale = MaxFxScale + _totalAddition.Add.AddSkillSize;
        DebugGame.Log(CustomMaxFxScale.ToString(), DebugColor.Red);
    }

    private void ChangeWeapon() {
        RemoveAIComponents();
        AI_Init();
    }

    /// <summary>
    /// Overwrites the field rather than adding to it, so the last call for a type wins.
    /// </summary>
    public void AddPower(PowerType type, float value) {
        switch (type) {
            case PowerType.Hp:
                _powerAddition.PlayerHpPer = value;
                break;
            case PowerType.Damage:
                _powerAddition.AddSkillDamage = value;
                break;
            case PowerType.MoveSpeed:
                _powerAddition.PlayerSpeedPer = value;
                break;
        }
    }
    #endregion
    /// <summary>
    /// Copies one field from the power table entry; an unknown id changes nothing, as do types
    /// without a case here.
    /// </summary>
    public void AddPower(int powerId, PowerType type) {
        PowerData inData = BaseRefDataSingleton<RefPowerList>.Instance.GetDataByID(powerId);
        if (inData == null) {
            return;
        }
        switch (type) {
            case PowerType.Size:
                _powerAddition.AddSkillSize = inData.Size;
                break;
            case PowerType.Speed:
                _powerAddition.AddSkillSpeed = inData.Speed;
                break;
            case PowerType.Thrust:
                _powerAddition.AddSkillThrust = inData.Thrust;
                break;
            case PowerType.Range:
                _powerAddition.AddSkillRange = inData.Range;
                break;
            case PowerType.Damage:
                _powerAddition.AddSkillDamage = inData.Damage;
                break;
        }
    }
    #endregion

    /// <summary>
    /// 处理等级展示
    /// </summary>
    /// <param name="count"></param>
    [PunRPC]
    private void RPC_RefreshStars(int count) {
        RefreshStarInfo(count);
    }

    private void RefreshStarInfo(int count) {
        ppData.Stars = count;
        if (jh != null) {
            jh.SetStars(count);
        }
    }
    /// <summary>
    /// 处理受击后玩家回调，触发被动技能
    /// </summary>
    /// <param name="callbackType">1、血量改变，2、收到受击</param>
    /// <param name="_playerID">伤害来源方ID</param>
    /// <param name="_skillId">发动技能ID</param>
    /// <param name="value">位数值表化</param>
    [PunRPC]
    private void RPC_DamageCallBack(int callbackType, string _playerID, int _skillId, int value) {
        if (HasDead || health <= 0) {
            return;
        }
        if (photonView.IsMine) {
            switch (callbackType) {
                case 1:
                    if (_playerID == OwnerID) {
                        #region 血量改变受击方回调——伤害的计算及统计
                        switch (_skillId) {
                            case 5007:
                                #region 天生吸血鬼——备注：瘟疫炸弹及硫磺炸弹也有该属性
                                if (health > 0 && !HasDead && ppData.playerVampireRate > 0) {
                                    Base_AddBlood(Mathf.CeilToInt(value * ppData.playerVampireRate));
                                }
                                #endregion
                                break;
                        }
                        #endregion
                    }
                    break;
                case 2:
                    break;
            }
        }
    }
    [PunRPC]
    private void RPC_SetPassiveSkillIdList(string id) {
        
        ppData.PassiveSkillList.Add(id);
        _skillComponent.AddPassive(id);
        
        if (InitDown && photonView.IsMine && !isRobot) {
            PassiveData inData = BaseRefDataSingleton<RefPassiveDataList>.Instance.GetDataByID(id);
            if (inData != null) {
                PlayerButtonEventReg.instance.PassivePanel.AddUIPassive(inData);
            }
        }

        RefreshLevelInfo((byte)ppData.Level);
    }

    [PunRPC]
    private void RPC_RemovePassiveSkillById(string id) {
        
        _skillComponent.RemovePassive(id);
    }

    [PunRPC]
    private void RPC_SetMaxHealth() {
        RefreshPPData(ppData.playerMaxHealth);
    }

    [PunRPC]
    private void RPC_RemoveSkillID_2101_Buff() {
        Remove_Skill_2101Buff();
    }

    [PunRPC]
    private void RPC_HealthChange(int _health, string shoterID) {
        StartCoroutine(IE_ChangeHP(_health, shoterID));
    }

    [PunRPC]
    private void RPC_AddHP(int _health, string shoterID) {
        StartCoroutine(IE_AddHP(_health, shoterID));
    }
    #region 机器人专用
    [PunRPC]
    private void RPC_ShoveNewAdd(string _playerId, float _damageValue) {
        if (HasDead) {
            return;
        }
        SkillEffect se = new SkillEffect();
        se.shoterID = _playerId;
        se.effectType = SkillEffectType.WarlockShove;
        se.SuperpositionMax = 1;
        se.effectInterval = -1;
        se.effectTime = 0.3f;
        se.effectValue = _damageValue * MyGameManager.Instance.playerNewShoveValue;
        StopCoroutine(Method_NewShoveStateAdd);
        StartCoroutine(Method_NewShoveStateAdd, se);
    }
    #endregion
    #region 脸型
    [PunRPC]
    public void RPC_FaceShow(int type) {
        StartCoroutine(Method_FaceShow, type);
    }
    #endregion
    [PunRPC]
    private void RPC_SuperEvolve(int itemTypeInt) {
        SceneItemName siName = (SceneItemName)itemTypeInt;
        switch (siName) {
            case SceneItemName.Robot_001:
                characterAni.gameObject.SetActive(false);
                if (photonView.IsMine) {
                    GameObject tempArmour = PhotonNetwork.Instantiate("Robot_001", Vector3.zero, Quaternion.identity, 0);
                    tempArmour.GetComponent<RobotComponent>().belongPlayerID = OwnerID;

                    SkillEffect se_Effect_vacuum = new SkillEffect();
                    se_Effect_vacuum.skillId = "10086";
                    se_Effect_vacuum.effectType = SkillEffectType.Vacuum;
                    se_Effect_vacuum.buffTarget = SkillEffect.BuffTargetType.Atker;
                    se_Effect_vacuum.effectInterval = -1;
                    se_Effect_vacuum.effectTime = 2f;
                    se_Effect_vacuum.buffProbability = 100;
                    se_Effect_vacuum.FxName = string.Empty;
                    se_Effect_vacuum.SuperpositionMax = 1;

                    SkillEffect se_Effect_invincible = new SkillEffect();
                    se_Effect_invincible.skillId = "10087";
                    se_Effect_invincible.effectType = SkillEffectType.Invincible;
                    se_Effect_invincible.buffTarget = SkillEffect.BuffTargetType.Atker;
                    se_Effect_invincible.effectInterval = -1;
                    se_Effect_invincible.effectTime = 2f;
                    se_Effect_invincible.buffProbability = 100;
                    se_Effect_invincible.FxName = string.Empty;
                    se_Effect_invincible.SuperpositionMax = 1;

                    SkillEffect se_Effect_canUse = new SkillEffect();
                    se_Effect_canUse.skillId = OwnerID + "_" + 23.ToString();
                    se_Effect_canUse.effectType = SkillEffectType.ImmuneDeBuff;
                    se_Effect_canUse.buffTarget = SkillEffect.BuffTargetType.Atker;
                    se_Effect_canUse.effectInterval = -1;
                    se_Effect_canUse.effectTime = -1;
                    se_Effect_canUse.buffProbability = 100;
                    se_Effect_canUse.FxName = string.Empty;
                    se_Effect_canUse.SuperpositionMax = 1;

                    List<SkillEffect> selfSESkillEffectList = new List<SkillEffect>();
                    selfSESkillEffectList.Add(se_Effect_vacuum);
                    selfSESkillEffectList.Add(se_Effect_invincible);
                    selfSESkillEffectList.Add(se_Effect_canUse);
                    SkillEffectSelfCheck(selfSESkillEffectList);
                }
                break;
            default:
                Debug.LogError("传参出错请检查siName=" + siName.ToString());
                break;
        }
    }

    /// <summary>
    /// 移除Robot的模型
    /// </summary>
    public void ResumeCharacter() {
        if (transform.GetChild(0).CompareTag("CharacterAni")) {
            characterAni = transform.GetChild(0).GetComponent<Animator>();
        } else if (transform.GetChild(1).CompareTag("CharacterAni")) {
            characterAni = transform.GetChild(1).GetComponent<Animator>();
        }
        for (int i = 0; i < characterAni.transform.childCount; i++) {
            if (characterAni.transform.GetChild(i).name.Equals("effectStay")) {
                effectObjInPlayerAni = characterAni.transform.GetChild(i).gameObject;
                break;
            }
        }
        characterAni.gameObject.SetActive(true);
        bulletShotPoint_T = characterAni.transform.Find("bulletShotPoint");
        characterController.radius = 0.5f;
        beanCollector.radius = 1.3f;
    }

    #region 护盾组件
    [PunRPC]
    private void RPC_GetCharacterAni() {
        DebugGame.Log("去掉装甲！", DebugColor.Null);
        ResumeCharacter();
        armouredCom.transform.SetParent(MyGameManager.Instance.EffectStay_T);
        ResumeConfigId();
        if (isRobot) {
            RemoveAIComponents();
            AI_Init();
        } else {
            InitPlayerSkill();
            if (this == LocalPlayerInstance) {
                PlayerButtonEventReg.instance.Init(this);
            }
        }
        if (ppData.heroPassiveSkillID == 80002) {
            beanCollector.radius *= 1.75f;
        }
    }
    #endregion
    #endregion
    #endregion
    #endregion
    #region 基础RPC技能
    public override void Base_RPC_SkillAction(RpcTarget rpcTarget, string jsonStr) {
        photonView.RPC(Method_RPC_SkillAction, rpcTarget, jsonStr);
    }

    /// <summary>
    /// 基础RPC方法
    /// </summary>
    /// <param name="rpcTarget"></param>
    /// <param name="targetPos"></param>
    /// <param name="hitPoolType"></param>
    /// <param name="ownerID"></param>
    public override void Base_RPC_HitEffectShow(RpcTarget rpcTarget, Vector3 targetPos, HitPoolType hitPoolType, string ownerID, int skillID) {
        photonView.RPC(Method_RPC_HitEffectShow, rpcTarget, targetPos, hitPoolType, ownerID, skillID);
    }

    /// <summary>
    /// 触发动画
    /// </summary>
    /// <param name="rpcTarget"></param>
    public override void Base_RPC_RunTrigger(RpcTarget rpcTarget) {
        photonView.RPC(Method_RPC_RunTrigger, rpcTarget);
    }
    public override void Base_RPC_ChangeTargetState(RpcTarget rpcTarget, int[][] playerStateNum) {
        photonView.RPC(Method_RPC_ChangeTargetState, rpcTarget, (object)playerStateNum);
    }

    /// <summary>
    ///发生移动打断技能时发送给所有端口的方法
    /// </summary>
    public override void Base_ContinueSkillStop() {
        if (continueSkillBreakOffCallback != null) {
            continueSkillBreakOffCallback();
        }
        continueSkillBreakOffCallback = null;
        characterAni.SetInteger(Integer_skill, 0);
        photonView.RPC(Method_RPC_RunTrigger, RpcTarget.All);
        if (photonView.IsMine) {
            isAttack = false;
        }
    }


    /// <summary>
    /// Animator speed is 0 while Translucent or frozen, 0.6 while slowed and 1 otherwise. Frozen
    /// characters keep the freeze material; others go through SetHurtMaterial, which picks the
    /// hurt, heal or normal material.
    /// </summary>
    public override void Base_RefreshState(bool isAttack = false) {
        if (playerStateNum[(int)PlayerState.Translucent] > 0 || playerStateNum[(int)PlayerState.Freeze] > 0) {
            characterAni.speed = 0;
        }
        else if (playerStateNum[(int)PlayerState.Slow] > 0) {
            characterAni.speed = 0.6f;
        }
        else {
            characterAni.speed = 1;
        }

        if (playerStateNum[(int)PlayerState.Freeze] > 0) {
            PlayerFreezeShow(true);
        }
        else {
            PlayerFreezeShow(false);
            SetHurtMaterial(false);
        }
    }

    public override void Base_RPC_BuffAdd(RpcTarget rpcTarget, string buffID, string jsonStr) {
        photonView.RPC(Method_RPC_BuffAdd, rpcTarget, buffID, jsonStr);
    }

    /// <summary>
    /// Owner-only and alive-only. Health is clamped to 0 through ppData.playerMaxHealth, so 190 +
    /// 30 at max 200 gives 200 and negative amounts can lower health. The heal flash is skipped
    /// when dontShowMaterial is true.
    /// </summary>
    public override void Base_AddBlood(int add, bool dontShowMaterial = false) {
        if (!photonView.IsMine) {
            return;
        }
        if (health <= 0 || HasDead) {
            return;
        }
        health = Mathf.Clamp(health + add, 0, ppData.playerMaxHealth);
        if (!dontShowMaterial) {
            isTreat = true;
            SetHurtMaterial(true);
        }
    }
    #endregion

    /// <summary>
    /// Sets health to an absolute value once the character is initialised and alive. A real shooter
    /// is recorded as killer with the server time. An environmental hit replaces a recorded killer
    /// only after five time units have passed, so a lava death soon after a player's hit still
    /// credits that player. Exactly 0 starts OnDeath.
    /// </summary>
    private IEnumerator IE_ChangeHP(int _hp, string shoterID) {
        while (!InitDown) {
            yield return new WaitForEndOfFrame();
        }
        if (!HasDead) {
            health = _hp;
            if (shoterID.Length > 3) {
                ppData.wasKilledby_ID = shoterID;
                ppData.wasKilledTime = GameDataManager.LocalServerTime;
            } else {
                if (ppData.wasKilledby_ID.Length > 3 && ppData.wasKilledTime + 5 < GameDataManager.LocalServerTime) {
                    ppData.wasKilledby_ID = shoterID;
                }
            }
            if (_hp == 0) {
                StartCoroutine(OnDeath(shoterID));
            }
        }
    }

    private IEnumerator IE_AddHP(int _hp, string shoterID) {
        while (!InitDown) {
            yield return new WaitForEndOfFrame();
        }
        Base_AddBlood(_hp);
    }

    /// <summary>
    /// No-op before initialisation. A hit flash uses the self or other texture and clears after 300
    /// ms, and a heal flash clears after 200 ms; each timer re-runs Base_RefreshState. Without a
    /// flash, normalMaterial is restored unless a BecomeSheep buff is active.
    /// </summary>
    private void SetHurtMaterial(bool isAddHp = false) {
        if (!InitDown) {
            return;
        }
        if (_beAtk || isTreat) {
            if (!isAddHp && _beAtk) {
                if (this == LocalPlayerInstance) {
                    _hurtMaterial.SetTexture("_MatCap", HurtTexture_Self);
                } else {
                    _hurtMaterial.SetTexture("_MatCap", HurtTexture_Other);
                }

                TimerSystem.Inst.AddTimer(300, () => {
                    _beAtk = false;
                    Base_RefreshState();
                });
            } else if (isAddHp && isTreat) {
                _hurtMaterial.SetTexture("_MatCap", HurtTexture_AddHp);

                TimerSystem.Inst.AddTimer(200, () => {
                    isTreat = false;
                    Base_RefreshState();
                });
            }
            smRender.material = _hurtMaterial;
        }
        else if (_buffManager.GetBuff(SkillEffectType.BecomeSheep) == null) {
            smRender.material = normalMaterial;
        }
    }

    /// <summary>
    /// 200529-关，目之所及的效果都不在显示，严格意义上来说这么处理不太科学
    /// </summary>
    /// <param name="isActive"></param>
    public void SetBuffObjActive(bool isActive) {
        int childCount = effectObj.transform.childCount;
        for (int i = 0; i < childCount; i++) {
            if (effectObj.transform.GetChild(i).childCount > 0) {
                Transform child = effectObj.transform.GetChild(i).GetChild(0);
                if (child != null) {
                    if (child.gameObject.activeSelf != isActive) {
                        child.gameObject.SetActive(isActive);
                    }
                }
            }
        }
        childCount = effectObjInPlayerAni.transform.childCount;
        for (int i = 0; i < childCount; i++) {
            if (effectObjInPlayerAni.transform.GetChild(i).childCount > 0) {
                Transform child = effectObjInPlayerAni.transform.GetChild(i).GetChild(0);
                if (child != null)
                    if (child.gameObject.activeSelf != isActive) {
                        child.gameObject.SetActive(isActive);
                    }
            }
        }
        childCount = effectObjInPlayerBone.transform.childCount;
        for (int i = 0; i < childCount; i++) {
            if (effectObjInPlayerBone.transform.GetChild(i).childCount > 0) {
                Transform boneChild = effectObjInPlayerBone.transform.GetChild(i);
                if (boneChild != null) {
                    Transform child = boneChild.GetChild(0);
                    if (child != null)
                        if (child.gameObject.activeSelf != isActive) {
                            child.gameObject.SetActive(isActive);
                        }
                }
            }
        }
    }

    #region 2002技能效果
    /// <summary>
    /// Creates the slow effect once and reuses it while the field is set; Delay_Hero_Death releases
    /// it.
    /// </summary>
    private void Delay_Hero_Deceleration() {
        if (decelerationEffectPoolTick == null) {
            GameObject tempDecelerationGo = WeaponPool.instance.GetHitGO(HitPoolType.HERO_DECELERATION);
            decelerationEffectPoolTick = tempDecelerationGo.GetComponent<HitPoolTick>();
            decelerationEffectPoolTick.transform.parent = effectObj.transform;
            decelerationEffectPoolTick.transform.localScale = Vector3.one;
            decelerationEffectPoolTick.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y, transform.position.z);
            decelerationEffectPoolTick.transform.rotation = characterAni.transform.rotation;
        }
        
    }
    #endregion
    #region 常驻特效
    /// <summary>
    /// 沉默光
    /// </summary>
    private void Delay_Hero_Silent() {
        if (silentEffectPoolTick == null) {
            GameObject tempSilentGo = WeaponPool.instance.GetHitGO(HitPoolType.HERO_SILENT);
            silentEffectPoolTick = tempSilentGo.GetComponent<HitPoolTick>();
            silentEffectPoolTick.transform.parent = effectObj.transform;
            silentEffectPoolTick.transform.localScale = Vector3.one;
            silentEffectPoolTick.transform.position = new Vector3(transform.position.x, bulletShotPoint_T.position.y + 0.75f, transform.position.z);
            silentEffectPoolTick.transform.rotation = characterAni.transform.rotation;
        }
        
    }
    #endregion
    /// <summary>
    /// De-duplicating variant of PlayerChangeArea: an area is listed at most once, and removing an
    /// absent area is ignored.
    /// </summary>
    public void PlayerChangeAreaForFireSmoke(string targetArea, bool isEnter = true) {
        if (isEnter) {
            if (!AreaNumberList.Contains(targetArea)) {
                AreaNumberList.Add(targetArea);
            }
        } else {
            if (AreaNumberList.Contains(targetArea)) {
                AreaNumberList.Remove(targetArea);
            }
        }
    }

    /// <summary>
    /// 根据玩家位置显示主体
    /// </summary>
    /// <param name="_b"></param>
    public void PlayerBodyActive(bool _b) {
        if (health <= 0 || onRebornHide) {
            if (_b) {
                _b = false;
            }
        }
        if (_b && playerStateNum[(int)PlayerState.Idle] > 0) {
            return;
        }

        if (smRender.enabled != _b) {
            smRender.enabled = _b;
        }
        SetBuffObjActive(_b);
        jh.Active(_b);
    }

    /// <summary>
    /// 2、道具和技能生成
    /// </summary>
    public long GetBulletID() {
        System.DateTime myDate = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
        return (System.DateTime.Now.Ticks - myDate.Ticks) / 10000;
    }

    #region 翅膀
    /// <summary>
    /// Robots draw a wings id from 0 to the table size, since integer Random.Range excludes the
    /// upper bound; 0 means no wings. The prefab comes from GamePool once it has loaded, otherwise
    /// from Resources, and is attached under the first child named "MaskRoot".
    /// </summary>
    private void AddWings() {
        int wingsId = GameDataManager.PlayerCurrWingsId;
        if (ppData.isRobot) {
            wingsId = Random.Range(0, BaseRefDataSingleton<RefWingsList>.Instance.refList.Count + 1);
        }
        if (wingsId > 0) {
            Transform maskRoot = null;
            GameObject wingsGO = null;
            foreach (Transform child in transform.GetComponentsInChildren<Transform>(true)) {
                if (child.name == "MaskRoot") {
                    maskRoot = child;
                    break;
                }
            }
            WingsData wingsData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(wingsId);
            if (wingsData != null) {
                if (GamePool.LoadFinish) {
                    wingsGO = GamePool.instance.GetGO(wingsData.GetResName(), true);
                } else {
                    GameObject wingsPrefab = Resources.Load<GameObject>("ZX_Skill/NewEffect/" + wingsData.GetResName());
                    wingsGO = Instantiate(wingsPrefab);
                }
                wingsGO.transform.SetParent(maskRoot);
                wingsGO.transform.localScale = Vector3.one;
                wingsGO.transform.localPosition = new Vector3(0, 0, 0);
                wingsGO.transform.localRotation = Quaternion.identity;
                CommonFunction.SetObjLayer(wingsGO, 0);
                CommonFunction.SetObjCustomDepth(wingsGO, 349);
            }
        }
    }
    #endregion
}
