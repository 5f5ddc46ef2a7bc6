/*
 * Runs one pooled skill object, such as a projectile, an area or a returning circle, from launch
 * until it is released. One of StartMove, Start_CircleSkill or Start_CircleRoundSkill loads the
 * parameters into SSP, scales the damage and arms the PoolTick release timer. FixedUpdate then
 * steers and moves the object according to flyState. The trigger callbacks work out damage,
 * reflection, bouncing and healing on the master client and broadcast the results through Photon
 * RPCs. Wall hits spawn hit effects on every client through CreateOneHitEffect, which can start
 * further SkillSystem instances. OnDisable resets the per-use flags, counters and trace fields so
 * the pooled object can be reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using DG.Tweening;

/// <summary>
/// Sits on each pooled skill prefab next to a PoolTick (or HitPoolTick), which this class drives
/// through SetSelfBS, SetDelegate and DestorySelf to decide when the object goes back to the pool.
/// </summary>
public class SkillSystem : MonoBehaviour
{
    #region 变量声明

    /// <summary>
    /// Replaced whole by each Start call, then changed in place during flight: damage is rescaled,
    /// hitTimes counts down, needFly and speed change, and targetPos can be redirected after a wall
    /// hit.
    /// </summary>
    public SkillSystemPara SSP = new SkillSystemPara();                        //技能系统数据
    public SkillParameterData SPdata = new SkillParameterData();
    /// <summary>
    /// Taken from SSP.shotPC by every Start call. It is the owner ID passed to OnDamage, the point
    /// that reflections aim back at, and the point that returning skills fly home to.
    /// </summary>
    [HideInInspector] public PlayerCtrl fromPC = null;                          //哪个玩家开枪的,需要传递
    /// <summary>
    /// Chooses the steering branch in FixedUpdate. Stop halts translation, and Waitting is a pause
    /// set before delayReturn turns the object around.
    /// </summary>
    private FlyState flyState = FlyState.Normal;
    [HideInInspector]
    private List<SkillEffect> skillEffectList = new List<SkillEffect>();

    /// <summary>
    /// Time accumulated per target owner ID for tick-based hits in OnTriggerStay. The first contact
    /// adds an entry, and a tick fires each time the total reaches SSP.intervalTime.
    /// </summary>
    private Dictionary<string, float> continueHitCounterDic = new Dictionary<string, float>();
    /// <summary>
    /// Number of ticks already fired per target owner ID. It is kept in step with
    /// continueHitCounterDic because both are added together on first contact.
    /// </summary>
    private Dictionary<string, int> continuehitTimesCounterDic = new Dictionary<string, int>();

    /// <summary>
    /// While true, FixedUpdate does not translate. The step that applies a pending reflect
    /// direction clears it.
    /// </summary>
    private bool waittingNextStep = false;

    /// <summary>
    /// Direction queued by DoReflect. Zero means nothing is pending. FixedUpdate applies it only
    /// while translation is paused, that is while waittingNextStep is true or flyState is Stop.
    /// </summary>
    private Vector3 reflectDirV3 = Vector3.zero;
    /// <summary>
    /// Put back to "0" half a second after DoReflect and again in OnDisable.
    /// </summary>
    private string reflectID = "0";     //用于避免两队同时对撞发现对方是子弹而触发

    [HideInInspector]
    public string tracePlayerID = "0";    //如果需要自动追踪的话，该参数用于控制追踪玩家的ID
    [HideInInspector]
    public string lastTracePlayerID = "0";

    [HideInInspector]
    public PlayerCtrl tracePlayer_T = null;    //如果需要自动追踪的话，该参数用于控制追踪玩家对象

    /// <summary>
    /// Set when a bounce skill strikes its current target, so that further trigger events cannot
    /// strike again before DoBounce clears it for the next target.
    /// </summary>
    private bool lockSkill = false;
    /// <summary>
    /// Copied from the SphereCollider for Skill_Once in StartMove. Multiplied by localScale.x, it
    /// gives the radius of the wall sphere casts for skills 2003 and 7002.
    /// </summary>
    private float spColliderRadius = 0.1f;
    /// <summary>
    /// True on the master client. Damage, reflection and bounce targeting are gated on it so that
    /// one client decides them and the others receive the RPCs.
    /// </summary>
    public static bool InAttackClient { get { if (PhotonNetwork.IsMasterClient) return true; else return false; } }
    private bool inRangeChosen = false;

    /// <summary>
    /// Holds the speed tween for skill 1002 so that OnDisable can stop it when the object returns
    /// to the pool.
    /// </summary>
    private Tweener mySpeedTweener = null;

    /// <summary>
    /// Set for skill 2103 on a wall hit. CircleFly reads it to reverse its path index.
    /// </summary>
    private bool touchWall = false; //技能是否碰到墙体，碰到墙体会影响某些技能效果

    /// <summary>
    /// Configuration row looked up by SSP.skillID in each Start call. The reflect and
    /// damage-conversion paths check it for null before use.
    /// </summary>
    private RefSkillInfo _refSkillInfo;

    /// <summary>
    /// Owner IDs already hit once. It limits 6108_1, 4007, 4101 and 3101 to one hit per target for
    /// the object's life, and limits 6007 to one hit per target per clearing cycle of
    /// IE_HitIdClearLoop.
    /// </summary>
    private List<string> hitIdList = new List<string>();

    [HideInInspector]
    public TrailPoolTick myTrailTick;

    /// <summary>
    /// Remaining travel for GotoTarget, first set from FinalSkillRange. Each physics step subtracts
    /// SSP.speed.z. A 2003 wall bounce reuses what is left as the length of the new leg.
    /// </summary>
    float circleRoundDistance;

    /// <summary>
    /// Blend fraction for 7001's turn back to the caster. delayReturn sets it to 0.05, then each
    /// step moves it 10% of the way to 0.7: 0.05, then 0.115, then about 0.1735, so the turn
    /// tightens as it goes.
    /// </summary>
    float tempLerpRate = 0.1f;

    [HideInInspector]
    public bool Enable = false;

    /// <summary>
    /// Multiplier on SSP.speed for each translation step. It stays 1 except while the 1002 tween
    /// drives it, and OnDisable puts it back to 1.
    /// </summary>
    float speedRate = 1f;
    #endregion

    #region 主体功能
    /// <summary>
    /// Steering runs first and translation second, so a rotation chosen in this step already bends
    /// this step's movement.
    /// </summary>
    void FixedUpdate()
    {
        //停用不做任何东西
        if (!Enable)
            return;

        if (flyState != FlyState.Normal)
        {
            // A lost or dead chase target releases Skill_Trace objects at once. Other damage types
            // in TraceTarget simply keep flying along their current heading.
            if (flyState == FlyState.TraceTarget)
            {
                //追踪目标
                if (tracePlayer_T != null && tracePlayer_T.Health > 0)
                    transform.LookAt(tracePlayer_T.transform);
                else if (SSP.skillDamageType == SkillDamageType.Skill_Trace)
                {
                    GetComponent<PoolTick>().DestorySelf(0);
                    DebugGame.LogWarning("追踪技能对象为空，或已死亡。结束追踪并销毁！");
                }
            }
            else if (flyState == FlyState.GotoTarget)
            {
                // Distance is counted per physics step by SSP.speed.z and ignores speedRate. For
                // example, a range of 6 at speed.z 0.3 reaches the below-0.1 branch on about the
                // 20th step.
                circleRoundDistance -= SSP.speed.z;

                if (circleRoundDistance < 0.1f)
                {
                    // Skill 2003 turns back at once, and 7001 stops for 1.5 s before delayReturn
                    // sends it home. Any other ID stays in GotoTarget and runs this empty switch
                    // on every later step.
                    switch (SSP.skillID)
                    {
                        case 2003:
                            flyState = FlyState.ReturnToPC;
                            transform.LookAt(fromPC.transform);
                            break;
                        
                        case 7001:
                            flyState = FlyState.Waitting;
                            StartCoroutine(delayReturn(1.5f));
                            break;                       

                    }
                  
                }
                else
                {
                    // Skill 7001 is not re-aimed on the way out. It keeps the heading set by the
                    // LookAt in Start_CircleRoundSkill, so only 2003 tracks a targetPos redirected
                    // by a wall bounce.
                    if (SSP.skillID != 7001)
                        transform.LookAt(SSP.targetPos);
                    
                }
                
            }
            else if (flyState == FlyState.ReturnToPC)
            {
                // The object is released once it comes within 0.5 units of the caster. Returning
                // skills rely on this release, which is why 2003's timer is stretched to 60 s.
                if (Vector3.Distance(transform.position, fromPC.transform.position) < 0.5f)
                {
                    flyState = FlyState.Normal;
                    GetComponent<PoolTick>().DestorySelf(0);//返回终点直接销毁
                }
                else
                {
                    switch (SSP.skillID)
                    {
                        case 2003:
                            transform.LookAt(fromPC.transform);
                            break;
                       
                        case 7001:
                            // Skill 7001 eases its rotation toward the caster with a growing
                            // blend, so it curves home instead of snapping around as 2003 does.
                            tempLerpRate = Mathf.Lerp(tempLerpRate, 0.7f, 0.1f);
                            Quaternion targetRotation = Quaternion.LookRotation(fromPC.transform.position - transform.position);
                            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, tempLerpRate);
                            break;

                    }

                }
            }
        }



        // Translate in Space.Self moves along the object's own axes. The vector is applied
        // unchanged on every physics step, so SSP.speed is a distance per step and not per second.
        if (SSP.needFly)
        {
            if (!waittingNextStep && flyState != FlyState.Stop)
            {
                // The move is skipped while paused or stopped, which is how GetHaulTime and
                // delayRemoveColliderAction freeze a skill in place.
                transform.Translate(SSP.speed * speedRate, Space.Self);
            }
            else if (reflectDirV3 != Vector3.zero)
            {
                // The queued reflect direction is applied on a paused step. Clearing both values
                // lets translation resume along the new heading on the next step.
                waittingNextStep = false;
                transform.rotation = Quaternion.LookRotation(reflectDirV3);
                reflectDirV3 = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Call this before the Start call that spawns the object, because hits read skillEffectList
    /// from the moment the collider is live.
    /// </summary>
    public void SetEffect(List<SkillEffect> _se)
    {
        skillEffectList = _se;
    }

    #endregion

    #region 状态控制
    /// <summary>
    /// Sets up a flying skill: it resets the fly state, takes the parameters and config row, scales
    /// damage, starts the 1002 speed curve, chooses trace or straight flight, and arms the pool
    /// timer and destroy callback.
    /// </summary>
    public void StartMove(SkillSystemPara ssp)
    {
        flyState = FlyState.Normal;
        SSP = ssp;
        fromPC = SSP.shotPC;
        _refSkillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(SSP.skillID);

        //英雄被动技能处理，机械师
        if (fromPC != null && fromPC.ppData.heroPassiveSkillID == RefParameterOutPut.SKILL_ID_80001)
        {
            // Caster passive 80001 raises damage as health drops, with a multiplier of 2 minus the
            // health fraction. At 250 of 1000 health the factor is 1.75, and 100 damage becomes
            // 175 after the int cast drops any fraction.
            float tempDamageRateWithRefPlayer = 2f - (float)fromPC.Health / (float)fromPC.ppData.playerMaxHealth;
            SSP.damage = (int)(SSP.damage * tempDamageRateWithRefPlayer);
        }

        // Skill 1002 does not get the damageRate multiplication. Every other ID is rounded to the
        // nearest integer after it.
        if (SSP.skillID != RefParameterOutPut.SKILL_ID_1002)
            SSP.damage = Mathf.RoundToInt(SSP.damage * SSP.damageRate);
        else
        {
            // Skill 1002 starts at double speed and eases to 1.9 over 40% of stayTime on the fixed
            // clock, then drops to 0.3 and eases to 0.2 over the remaining 60%. With stayTime 5,
            // that is 2 s fast and then 3 s slow.
            speedRate = 2f;
            mySpeedTweener =
                DOTween.To(() => speedRate, x => speedRate = x, 1.9f, SSP.stayTime * 0.4f).SetEase(Ease.Linear).SetUpdate(UpdateType.Fixed).OnComplete(
                () =>
                {
                    speedRate = 0.3f;
                    // The second tween replaces the first in mySpeedTweener, which OnDisable kills.
                    mySpeedTweener = DOTween.To(() => speedRate, x => speedRate = x, 0.2f, SSP.stayTime * 0.6f).SetEase(Ease.Linear);
                }
                );

        }

        // Only Skill_Once records the collider radius. Other types keep the 0.1 default in their
        // wall sphere casts.
        if (SSP.skillDamageType == SkillDamageType.Skill_Once)
        {
            SphereCollider spCollider = GetComponent<SphereCollider>();
            if (spCollider != null)
                spColliderRadius = spCollider.radius;
        }

        // A trace skill with no real target ID is forced to fly straight, so it still moves and
        // still expires on its timer.
        if (SSP.skillDamageType == SkillDamageType.Skill_Trace)
        {
            if (tracePlayerID.Length > 3)
                flyState = FlyState.TraceTarget;
            else
            {
                flyState = FlyState.Normal;
                SSP.needFly = true;
            }

        }



        // DestorySelf(stayTime) schedules the timed release. The hit types listed below and skill
        // 3102 also register SkillActionOnDestroy with the PoolTick.
        PoolTick pt = GetComponent<PoolTick>();
        if (pt != null)
        {
            pt.SetSelfBS(this);
            pt.DestorySelf(SSP.stayTime);

            switch (SSP.hitType)
            {

                case HitPoolType.SKILL_ID_2001:
                case HitPoolType.SKILL_ID_1001:
                case HitPoolType.SKILL_ID_1002:
                case HitPoolType.SKILL_ID_4004:
                case HitPoolType.SKILL_ID_3002:
                case HitPoolType.SKILL_ID_4003_1:
                case HitPoolType.SKILL_ID_9001:
                    pt.SetDelegate(SkillActionOnDestroy);
                    break;
            }

            // Registration by skill ID runs after registration by hit type. Skill 3102 needs it
            // because its hit type is not in the list above.
            int skillId = SSP.skillID;
            switch (skillId)
            {               
             
                case RefParameterOutPut.SKILL_ID_3102:
                    pt.SetDelegate(SkillActionOnDestroy);
                    break;

              
               
            }


        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查!");
        }


    }

    //通过Circle物体产生技能反馈表现
    public void Start_CircleSkill(SkillSystemPara ssp)
    {
        // Sets up an area or hit-effect object that does not steer. It uses the same damage
        // scaling as StartMove, except that every ID, 1002 included, gets damageRate. It has no
        // speed curve and no trace setup.
        flyState = FlyState.Normal;
        SSP = ssp;
        fromPC = SSP.shotPC;
        _refSkillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(SSP.skillID);

        //英雄被动技能处理，机械师
        if (fromPC != null && fromPC.ppData.heroPassiveSkillID == RefParameterOutPut.SKILL_ID_80001)
        {
            // The health fraction here divides by maxHealth, while StartMove divides by
            // ppData.playerMaxHealth.
            float tempDamageRateWithRefPlayer = 2f - (float)fromPC.Health / (float)fromPC.maxHealth;
            SSP.damage = (int)(SSP.damage * tempDamageRateWithRefPlayer);
        }

        //协程管理循环移除的damageid
        if (SSP.skillID == RefParameterOutPut.SKILL_ID_6007)
        {
            // The clearing loop for 6007 runs until OnDisable stops all coroutines, so a target
            // can be hit again once every 1.5 s.
            StartCoroutine(IE_HitIdClearLoop(1.5f));
        }

        SSP.damage = Mathf.RoundToInt(SSP.damage * SSP.damageRate);

        PoolTick pt = GetComponent<PoolTick>();
        if (pt != null)
        {
            pt.SetSelfBS(this);
            pt.DestorySelf(ssp.stayTime);
            // Hit type 6108 spawns its follow-up effect at once through SkillSccondAction. Types
            // 2102 and 1003 register the destroy callback and show their first child.
            switch (SSP.hitType)
            {                
                case HitPoolType.SKILL_ID_6108:
                    SkillSccondAction(0);
                    break;

                case HitPoolType.SKILL_ID_2102:
                case HitPoolType.SKILL_ID_1003:
                    pt.SetDelegate(SkillActionOnDestroy);
                    transform.GetChild(0).gameObject.SetActive(true);

                    // For a viewing player on a different side, the first child is hidden after 1
                    // s, so enemies see the marker only briefly.
                    if(PlayerCtrl.LocalPlayerInstance != null && PlayerCtrl.LocalPlayerInstance.SideID != SSP.sideID)
                        SetDelayInvisiable(1f);

                    break;
            }

        }
    }

    //通过Circle物体产生技能反馈表现
    public void Start_CircleRoundSkill(SkillSystemPara ssp)
    {
        // Sets up an out-and-back projectile. Damage is scaled, the travel distance is taken from
        // FinalSkillRange, the object faces targetPos, and FixedUpdate then runs the GotoTarget
        // and ReturnToPC states.
        SSP = ssp;
        fromPC = SSP.shotPC;

        //英雄被动技能处理，机械师
        if (fromPC != null && fromPC.ppData.heroPassiveSkillID == RefParameterOutPut.SKILL_ID_80001)
        {
            float tempDamageRateWithRefPlayer = 2f - (float)fromPC.Health / (float)fromPC.maxHealth;
            SSP.damage = (int)(SSP.damage * tempDamageRateWithRefPlayer);
        }

        SSP.damage = Mathf.RoundToInt(SSP.damage * SSP.damageRate);
        // The config row must be loaded before FinalSkillRange, which reads skillRange, skillId
        // and skillLevelUpDistance from it.
        _refSkillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(SSP.skillID);

        //计算最终被动技能所影响的范围：心理抗性强化模块影响技能路程
        circleRoundDistance = FinalSkillRange();

        //技能移动过程令技能对象注意目标方向
        transform.LookAt(SSP.targetPos);
        //待技能移动开始
        flyState = FlyState.GotoTarget;
        if (GetComponent<PoolTick>() != null)
        {
            float releaseTime = ssp.stayTime;
            // Skill 2003 gets a 60 s timer because FixedUpdate normally releases it when it
            // reaches the caster. The long timer only catches a return that never arrives.
            if (SSP.skillID == RefParameterOutPut.SKILL_ID_2003)
            {
                releaseTime = 60;
            }

            GetComponent<PoolTick>().SetSelfBS(this);
            GetComponent<PoolTick>().DestorySelf(releaseTime);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }
    

    /// <summary>
    /// The collider is disabled at once and re-enabled after the delay, with the object optionally
    /// moved under the caster's effectStay_T. If the object is disabled first, StopAllCoroutines
    /// cancels this and the collider comes back only through OnEnable.
    /// </summary>
    public void DelayActiveSkill(float time, bool outParent = true)
    {
        GetComponent<Collider>().enabled = false;
        StartCoroutine(delayActiveSkill(time, outParent));

    }
    IEnumerator delayActiveSkill(float time, bool outSide)
    {
        yield return new WaitForSeconds(time);
        if (outSide)
        {
            transform.SetParent(fromPC.effectStay_T);
        }
        GetComponent<Collider>().enabled = true;

    }

    #endregion


    //更换反射物的运动方向和反向时间
    public void DoReflect(Vector3 newPos, Vector3 newDir)
    {
        // The position changes at once, but the new heading waits until FixedUpdate finds
        // translation paused.
        transform.position = newPos;
        reflectDirV3 = newDir;
        StartCoroutine(resetReflectID());
    }

    /// <summary>
    /// Frees reflectID half a second after a reflection so that the same object can be reflected
    /// again.
    /// </summary>
    IEnumerator resetReflectID()
    {
        yield return new WaitForSeconds(0.5f);
        reflectID = "0";
    }
    //寻找下一个目标
    public void DoBounce(string lastHitID, string nextid)
    {
        // Damage for the target just bounced off is applied here on the master client. The hit
        // effect arrives separately through DestroyBulletByRPCForBounce.
        PlayerCtrl lastHitTarget = RoomDataManager.instance.GetPlayerCtrl(lastHitID) as PlayerCtrl;
        if (lastHitTarget != null && InAttackClient)
            lastHitTarget.OnDamage(SSP.damage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);


        // A short nextid, as sent when no next target was found, stops here. The object keeps its
        // old state and lockSkill stays set, so it cannot strike again.
        lastTracePlayerID = nextid;
        if (nextid.Length < 3)
        {
            return;
        }

        // Retargeting switches to TraceTarget, so FixedUpdate steers toward the new player.
        tracePlayerID = nextid;
        flyState = FlyState.TraceTarget;
        tracePlayer_T = RoomDataManager.instance.GetPlayerCtrl(nextid) as PlayerCtrl;
        if (tracePlayer_T == null)
        {
            DebugGame.LogError("不存在玩家ID，请检查！");
            GetComponent<PoolTick>().DestorySelf(0);
        }

        // Unlocking lets the trigger on the new target take the next bounce.
        lockSkill = false;
    }

    /// <summary>
    /// Handles first contact. Players and NPCs get reflection and then damage by skill damage type.
    /// Walls get hit effects, wall bounces, splits and releases.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject != null)
        {
            // Walls, BoundWall and AirWall are handled further down. The Weapon and Reflect tags
            // are accepted and ignored.
            if (other.CompareTag( "Player") || other.CompareTag("NPC"))
            {

                CharacterBaseCtrl targetBase = other.gameObject.GetComponent<CharacterBaseCtrl>();
                if (targetBase != null && fromPC != null)
                {
                    // The master client decides damage and reflection. Other clients only count
                    // bullet hits down, because the master's RPCs bring them the outcome.
                    if (InAttackClient)
                    {
                        if (targetBase.characterType == CharacterType.Player)
                        {
                            //增强反射功能
                            PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                            // Reflection needs a reflecting player of another side and a skill
                            // that has not already been reflected. isReflect is set on each copy,
                            // so a copy coming back as SSP.isReflected cannot bounce between two
                            // reflectors.
                            if (pc.IsReflect || pc.IsSuperReflect)
                            {
                                if (!SSP.isReflected && pc.SideID != fromPC.SideID)
                                {
                                    // Tags on the RefSkill row choose between the Projectile path
                                    // and the super-reflect path.
                                    RefSkill rs = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(SSP.skillID);
                                    if (rs != null)
                                    {

                                        //施法对象的法力盾反射（前置判断）
                                        #region  施法对象的法力盾反射（前置判断）



                                        //反射技能的触发与CD控制
                                        if (rs.skillTag.Contains(SkillTag.Projectile.ToString()))
                                        {
                                            //允许反射并且存在db对象，执行子弹反射
                                            if (pc.CanReflect(SSP.instanceID, SSP.skillID, fromPC.OwnerID))
                                            {
                                                // The reflected copy belongs to the reflecting
                                                // player and has a new bullet ID from that player.
                                                // Every client then spawns it through that player's
                                                // RPC_SkillAction.
                                                SkillParameterData reflectSPData = new SkillParameterData();
                                                reflectSPData.skillID = SSP.skillID;
                                                reflectSPData.isReflect = true;
                                                reflectSPData.instanceID = pc.GetBulletID();
                                                reflectSPData.playerID = pc.OwnerID;

                                                // The copy is aimed from the reflecting player back
                                                // at the original caster, and its rotation is that
                                                // direction's Euler angles.
                                                Vector3 dir = fromPC.transform.position - pc.transform.position;
                                                Vector3 angle = Quaternion.LookRotation(dir).eulerAngles;

                                                if (_refSkillInfo != null)
                                                {
                                                    //实例化位置再处理
                                                    Vector3 shootPointV3 = new Vector3(pc.bulletShotPoint_T.position.x, pc.transform.position.y, pc.bulletShotPoint_T.position.z);
                                                    // The radius is the horizontal distance from the
                                                    // player's centre to the shot point. If the shot
                                                    // point is 1.2 units in front, the copy spawns 1.2
                                                    // units from the centre toward the caster.
                                                    float radius = Vector3.Distance(shootPointV3, pc.transform.position);
                                                    reflectSPData.bornV3 = pc.transform.position + dir.normalized * radius;
                                                    reflectSPData.skillAngle = angle;
                                                    reflectSPData.stayTime = SSP.stayTime;
                                                    // Each skill ID needs its own spawn data. IDs not
                                                    // listed below use the default RPC with only the
                                                    // born point, angle and stayTime.
                                                    switch (SSP.skillID)
                                                    {
                                                        // Skill 4001 runs through the reflecting player's
                                                        // local skill event, creating that entry first if it
                                                        // is missing, instead of using an RPC.
                                                        case 4001:
                                                            if (!pc.baseSkillEventDic.ContainsKey(SSP.skillID))
                                                                pc.InitBaseEventWithID(SSP.skillID);

                                                            pc.baseSkillEventDic[SSP.skillID].SkillActionLocal(reflectSPData);
                                                            break;

                                                        case 7001:
                                                        // Skills 7001 and 2003 are given a target point
                                                        // skillRange past the shot point. A range below 0.5
                                                        // returns from the whole handler, so neither the
                                                        // destroy RPC nor the damage below runs.
                                                        case 2003://特殊反弹逻辑，法力盾反弹回去后会持续飞行一段距离                       
                                                            RefSkillInfo skill_2003 = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(SSP.skillID);
                                                            if (skill_2003.skillRange < 0.5f)
                                                            {
                                                                DebugGame.LogError(SSP.skillID + "技能设置距离过短请检查！");
                                                                return;
                                                            }                                     
                                                            Vector3 targetPos_2003 = pc.transform.position + dir.normalized * (skill_2003.skillRange + radius);
                                                            reflectSPData.targetPos = targetPos_2003;
                                                            pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                            break;

                                                        case 7002:
                                                            // For 7002 the split depth is taken from
                                                            // skillHitNum, which ShotAgain later counts down on
                                                            // each wall split.
                                                            reflectSPData.step = _refSkillInfo.skillHitNum;
                                                            pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                            break;

                                                        case 2103:
                                                            RefSkillInfo tempSR = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(SSP.skillID);
                                                            Vector3 targetPos = pc.transform.position + dir.normalized * (tempSR.skillRange + radius);
                                                            reflectSPData.targetPos = targetPos;
                                                            // Skill 2103 is sent twice, with step 1 and then
                                                            // step 2, sharing one instance ID and target point.
                                                            reflectSPData.step = 1;
                                                            pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                            reflectSPData.step = 2;
                                                            pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                            break;

                                                        case 1002:
                                                            // Skill 1002 gets a fixed area shape: distance 10,
                                                            // radius 0.5, width 25, centred on the integer yaw
                                                            // of the return direction.
                                                            reflectSPData.distance = 10;
                                                            reflectSPData.radius = 0.5f;
                                                            reflectSPData.center = (int)angle.y;
                                                            reflectSPData.width = 25;
                                                            pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                            break;

                                                        case RefParameterOutPut.SKILL_ID_9001:
                                                            // Skill 9001 is built by the game manager's own
                                                            // routine instead of the generic RPC.
                                                            MyGameManager.Instance.CustomSkill9001(reflectSPData, pc);
                                                            break;
                                                        default:
                                                            pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                            break;
                                                    }



                                                }
                                            }

                                            //反制子弹的，反制后子弹消失
                                            if (pc.IsReflect && GetComponent<PoolTick>() != null)
                                            {
                                                // A plain reflector destroys the original on all
                                                // clients even when CanReflect refused a copy. The
                                                // return below then skips damage. A super reflector
                                                // falls through to its block and to the damage
                                                // switch.
                                                fromPC.photonView.RPC("RPC_DestroyBullet2", RpcTarget.AllViaServer, SSP.skillID,SSP.instanceID);
                                            }

                                            if (pc.IsReflect)
                                            {
                                                return;
                                            }

                                        }



                                        //反射超越的技能控制,适用与建筑物的技能
                                        if (pc.IsSuperReflect)
                                        {
                                            //特殊需求:但如果是地图机关的话，可以不限操作模式，也不限投射物地图。
                                            //没有转向限定的设置
                                            if (!rs.skillTag.Contains(SkillTag.Channel.ToString()))
                                            {
                                                //修改为非移动型
                                                if (!rs.skillTag.Contains(SkillTag.Move.ToString()))
                                                {
                                                    // Super reflection covers skills without the Channel
                                                    // or Move tags that have positive damage. The copy
                                                    // spawns at the reflecting player unless a case
                                                    // below moves it, and IDs not listed build data but
                                                    // send nothing.
                                                    if (SSP.damage > 0)
                                                    {
                                                        if (pc.CanReflect(SSP.instanceID, SSP.skillID, fromPC.OwnerID))
                                                        {

                                                            SkillParameterData reflectSPData = new SkillParameterData();
                                                            reflectSPData.skillID = SSP.skillID;
                                                            reflectSPData.isReflect = true;
                                                            reflectSPData.instanceID = pc.GetBulletID();
                                                            reflectSPData.playerID = pc.OwnerID;

                                                            Vector3 dir = fromPC.transform.position - pc.transform.position;
                                                            Vector3 angle = Quaternion.LookRotation(dir).eulerAngles;

                                                            if (_refSkillInfo != null)
                                                            {

                                                                //可反射的技能不多，除了投射物和Once，可能所有反射对象都要进行类型处理
                                                                //投射物：技能中心位置缩进1米
                                                                // 需要根据角度和实际技能长度来设置
                                                                reflectSPData.bornV3 = pc.transform.position; ;
                                                                reflectSPData.skillAngle = angle;
                                                                reflectSPData.stayTime = SSP.stayTime;
                                                                switch (SSP.skillID)
                                                                {

                                                                    case 2102:
                                                                    case 1003:
                                                                        // Skills 2102 and 1003 spawn at the player's
                                                                        // position raised to the shot point's height.
                                                                        reflectSPData.bornV3 = new Vector3(pc.transform.position.x, pc.bulletShotPoint_T.position.y, pc.transform.position.z);
                                                                        pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                                        break;

                                                                    case 6104:
                                                                    case 6106:
                                                                    case 2104:
                                                                    case 4005:
                                                                        pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                                        break;

                                                                    case 6107:
                                                                    case 4101:
                                                                    case 9007:
                                                                        // Like the projectile path, these spawn at the
                                                                        // shot-point distance along the direction back to
                                                                        // the caster.
                                                                        Vector3 shootPointV3 = new Vector3(pc.bulletShotPoint_T.position.x, pc.transform.position.y, pc.bulletShotPoint_T.position.z);
                                                                        float radius = Vector3.Distance(shootPointV3, pc.transform.position);
                                                                        reflectSPData.bornV3 = pc.transform.position + dir.normalized * radius; ;
                                                                        pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                                        break;

                                                                    //Circle:以施法对象一定范围内的目标点为释放中心点
                                                                    case 4007:
                                                                    case 3005:
                                                                    case RefParameterOutPut.SKILL_ID_7003:
                                                                        // Circle skills land on the caster when the caster
                                                                        // is within skillRange, and otherwise at skillRange
                                                                        // along the line. With range 8 and the caster 12
                                                                        // away, the centre lands 8 units toward the caster,
                                                                        // at aim-target height.
                                                                        if (Vector3.Distance(fromPC.transform.position, pc.transform.position) < _refSkillInfo.skillRange)
                                                                        {

                                                                            reflectSPData.bornV3 = new Vector3(fromPC.transform.position.x, pc.CircleAimTarget_T.position.y, fromPC.transform.position.z);
                                                                        }
                                                                        else
                                                                        {
                                                                            Vector3 rpos = pc.transform.position + dir.normalized * _refSkillInfo.skillRange;

                                                                            reflectSPData.bornV3 = new Vector3(rpos.x, pc.CircleAimTarget_T.position.y, rpos.z);
                                                                        }

                                                                        pc.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, reflectSPData.ToJson().ToStringForJS());
                                                                        break;
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }


                        #region 碰撞到人之后作出的响应
                        // The damage switch runs for every hit that was not returned from above,
                        // including targets that super-reflected.
                        switch (SSP.skillDamageType)
                        {
                            case SkillDamageType.Skill_Bullet:

                                // A bullet counts down hitTimes before the RPC, so every client
                                // receives the remaining count. DestroyBulletByRPC keeps the
                                // object alive while that count is above zero.
                                if (targetBase.SideID != SSP.sideID)
                                {
                                    SSP.hitTimes--;
                                    targetBase.OnDamage(SSP.damage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                    if (fromPC != null)
                                    {
										if (SSP.skillID == RefParameterOutPut.SKILL_ID_3102) {
											// 作用于敌方目标的持续性拉扯效果
											SkillEffect haulSkillEffect = new SkillEffect();
											// On an enemy, 3102 gives the caster a Haul effect
											// toward the target's position, with speed.z as its
											// value.
											haulSkillEffect.targetPos = targetBase.transform.position;
											haulSkillEffect.skillId = RefParameterOutPut.SKILL_ID_3102.ToString();
											haulSkillEffect.effectValue = SSP.speed.z;
											haulSkillEffect.effectType = SkillEffectType.Haul;
											fromPC.HaulStateAddFromOutSide(haulSkillEffect);                                          
										}

                                        fromPC.photonView.RPC("RPC_DestroyBullet", RpcTarget.AllViaServer, SSP.skillID, SSP.instanceID, SSP.hitTimes);

                                    }
                                    else
                                    {
                                        DestroyBulletByRPC();
                                    }

                                }

                                break;
                            // Skill_Once on an ally does no damage. Only the cases listed heal or
                            // apply effects, and any other ID does nothing to allies.
                            case SkillDamageType.Skill_Once:
                                //回复技能不会伤害对方（摧毁效果除外）
                                if (targetBase.SideID == SSP.sideID)
                                {
                                    switch (SSP.skillID)
                                    {
                                        //技能名称：电子之盾
                                        //技能备注：向自动防御系统发射信号，开启电子护盾，持续时间内回复一部分生命值。
                                        //技能效果：持续生命恢复
                                        case RefParameterOutPut.SKILL_ID_6103:
                                            if (targetBase.characterType == CharacterType.Player)
                                            {
                                                PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                                                List<SkillEffect> tempEffectListOf6103 = pc.GetSelfSkillEffectList(SSP.skillID);
                                                // Each RecoverHP value in the list returned for this
                                                // skill is multiplied by 5 in place. The list is
                                                // then delivered with zero damage, followed by a
                                                // hit-effect RPC.
                                                for (int i = 0; i < tempEffectListOf6103.Count; i++)
                                                {
                                                    if (tempEffectListOf6103[i].effectType == SkillEffectType.RecoverHP)
                                                    {
                                                        tempEffectListOf6103[i].effectValue *= 5;
                                                    }
                                                }
                                                pc.OnDamage(0, fromPC.OwnerID, tempEffectListOf6103, SSP.skillID, fromPC.transform);
                                                pc.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer, pc.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);
                                            }
                                            break;

                                        //火焰瓶辅助技能治疗效果
                                        case RefParameterOutPut.SKILL_ID_6107:
                                        case RefParameterOutPut.SKILL_ID_2103:
                                            // Allies other than the caster gain half the damage as
                                            // HP, rounded up, so 45 damage heals 23.
                                            if (targetBase.OwnerID != fromPC.OwnerID)
                                                targetBase.photonView.RPC("RPC_AddHP", RpcTarget.AllViaServer, Mathf.CeilToInt(SSP.damage * 0.5f), fromPC.OwnerID);
                                            break;
                                    }



                                }
                                else
                                {
                                    // Skill 7003 deals five times the damage in one hit. The
                                    // multiplication works on a local copy, so SSP.damage stays
                                    // unchanged for later hits.
                                    int targetAddDamage = SSP.damage;

                                    if (SSP.skillID == RefParameterOutPut.SKILL_ID_7003)
                                    {
                                        ///地灵弓炮专有功能，一次性伤害
                                        targetAddDamage *= 5;
                                    }

                                    // Skills 6103, 6108 and 6007 skip the generic hit here. 6108
                                    // deals damage only through the 6108_1 block below, and 6007
                                    // deals damage through OnTriggerStay.
                                    if (SSP.skillID != RefParameterOutPut.SKILL_ID_6103
                                        && SSP.skillID != RefParameterOutPut.SKILL_ID_6108
                                        && SSP.skillID != RefParameterOutPut.SKILL_ID_6007
                                        )
                                    {
                                        targetBase.OnDamage(targetAddDamage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                        targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer, targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);
                                    }

                                    // The 6108_1 area hits each target once for the object's life,
                                    // because hitIdList is cleared only on disable.
                                    if (SSP.skillID == 6108 && SSP.hitType == HitPoolType.SKILL_ID_6108_1)
                                    {
                                        //电刑装置固定区域伤害计算
                                        if (!hitIdList.Contains(targetBase.OwnerID))
                                        {
                                            hitIdList.Add(targetBase.OwnerID);
                                            targetBase.OnDamage(targetAddDamage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                            targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer, targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);
                                        }
                                    }

                                }

                                break;

                            // The first enemy to enter becomes the chase target when none was
                            // assigned. Later enemies pass through without effect.
                            case SkillDamageType.Skill_Bounce:

                                //第一个进入碰撞触发器的人作为目标
                                if (targetBase.SideID != SSP.sideID && tracePlayerID.Length<3)
                                {
                                    tracePlayerID = targetBase.OwnerID;
                                }


                                // Only the current target triggers a bounce, and lockSkill blocks
                                // repeats until DoBounce runs for the next target.
                                if (targetBase.SideID != SSP.sideID && !lockSkill && tracePlayerID == targetBase.OwnerID)
                                {
                                    lockSkill = true;
                                    SSP.hitTimes--;

                                    RaycastHit[] rs;
                                    float searchRange = 7;

                                    //Draw cross line with this character position.
                                    Vector3 targetPos = targetBase.transform.position;
                                    DebugGame.DrawLine(targetPos + new Vector3(-searchRange, 0, 0), targetPos + new Vector3(searchRange, 0, 0), Color.red, 2);
                                    DebugGame.DrawLine(targetPos + new Vector3(0, 0, -searchRange), targetPos + new Vector3(0, 0, searchRange), Color.red, 2);


                                    // The cast starts 5 units above the target and sweeps a radius
                                    // of 7 down by 5, finding Player-layer colliders within about
                                    // 7 units horizontally.
                                    rs = Physics.SphereCastAll(targetPos + new Vector3(0, 5, 0), searchRange, Vector3.down, 5,
                                        (1 << LayerMask.NameToLayer("Player")));

                                    // The nearest living enemy other than the current target is
                                    // chosen. Starting minDis at 100 means any candidate the cast
                                    // finds can win.
                                    float minDis = 100;
                                    PlayerCtrl targetPlayer = null;

                                    if (rs.Length > 0)
                                    {
                                        for (int i = 0; i < rs.Length; i++)
                                        {

                                            PlayerCtrl temppc = rs[i].transform.GetComponent<PlayerCtrl>();
                                            if (temppc != null && temppc.OwnerID != targetBase.OwnerID && temppc.SideID != SSP.sideID && !temppc.HasDead)
                                            {
                                                float tempV = Vector3.Distance(targetBase.transform.position, temppc.transform.position);
                                                if (tempV < minDis)
                                                {
                                                    minDis = tempV;
                                                    targetPlayer = temppc;
                                                }
                                            }
                                        }

                                    }


                                    // With no next target, "0" and zero remaining hits are
                                    // broadcast, which DoBounce reads as the end of bouncing.
                                    if (targetPlayer == null)
                                    {
                                        DebugGame.Log("未能找到弹跳对象");
                                        // 表现效果
                                        fromPC.photonView.RPC("RPC_SkillBounce", RpcTarget.AllViaServer, SSP.skillID, SSP.instanceID, targetBase.OwnerID, "0", 0);
                                    }
                                    else
                                    {
                                        // 表现效果
                                        fromPC.photonView.RPC("RPC_SkillBounce", RpcTarget.AllViaServer, SSP.skillID, SSP.instanceID, targetBase.OwnerID, targetPlayer.OwnerID, SSP.hitTimes);
                                    }



                                }

                                break;
                            // A tracing skill ignores every body except the player it is chasing.
                            case SkillDamageType.Skill_Trace:
                                if (targetBase.OwnerID == tracePlayerID)
                                {
                                    SSP.hitTimes--;
                                    targetBase.OnDamage(SSP.damage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                    if (fromPC != null)
                                    {                                                                            
                                        fromPC.photonView.RPC("RPC_DestroyBullet", RpcTarget.AllViaServer, SSP.skillID, SSP.instanceID, SSP.hitTimes);
                                    }
                                    else
                                    {
                                        DestroyBulletByRPC();
                                    }
                                }
                                break;
                        }


                        #endregion

                    }
                    else
                    {
                        // Non-master clients count bullet hits locally. Without a caster they
                        // release the object themselves, because no destroy RPC will come.
                        switch (SSP.skillDamageType)
                        {
                            case SkillDamageType.Skill_Bullet:

                                if (targetBase.SideID != SSP.sideID)
                                {
                                    SSP.hitTimes--;

                                    if (fromPC == null)
                                    {
                                        DestroyBulletByRPC();
                                    }
                                }
                                break;
                        }
                    }
                }
        }
            else
            if (other.CompareTag("Weapon"))
                {


            }
            else if(

                other.CompareTag("Wall") 
                || other.CompareTag( "BoundWall") 
                || other.CompareTag("AirWall")
                )
            {
                // Wall handling runs on every client, not just the master. AirWall stops the
                // effects and bounces in the inner block but still reaches the 6001, 7002 and
                // sprint checks below.
                switch (SSP.skillDamageType)
                {
                    case SkillDamageType.Skill_Bullet:
                    case SkillDamageType.Skill_Bounce:
                    case SkillDamageType.Skill_Once:

                        //弹幕值会弹跳避免重复产生逻辑 
                        if (other.tag != "AirWall")
                        {

                            // Listed IDs shake the camera for the local caster and spawn their hit
                            // effect at the impact point.
                            if (SSP.skillID == RefParameterOutPut.SKILL_ID_1001 || SSP.skillID == RefParameterOutPut.SKILL_ID_1002
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_2003
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_9001 || SSP.skillID == RefParameterOutPut.SKILL_ID_2001
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_4003 || SSP.skillID == RefParameterOutPut.SKILL_ID_3102
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_3002 || SSP.skillID == RefParameterOutPut.SKILL_ID_7002 
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_2103 || SSP.skillID== RefParameterOutPut.SKILL_ID_7001)
                            {
                                if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
                                {
                                    FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
                                }

                                CreateOneHitEffect(transform.position, SSP.hitType);
                            }

                            // These IDs are destroyed through the caster's DestroyBullet. IDs that
                            // are also in the list above go through both blocks.
                            if (SSP.skillID == RefParameterOutPut.SKILL_ID_1001 || SSP.skillID == RefParameterOutPut.SKILL_ID_1002
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_2001 || SSP.skillID == RefParameterOutPut.SKILL_ID_3002
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_4003
                                || SSP.skillID == RefParameterOutPut.SKILL_ID_4008
								|| SSP.skillID == RefParameterOutPut.SKILL_ID_6004
								|| SSP.skillID == RefParameterOutPut.SKILL_ID_3102)
                            {
                                if (fromPC != null)
                                {
									if (SSP.skillID == RefParameterOutPut.SKILL_ID_3102) {
										// 作用于墙体的REPAIR效果
										SkillEffect haulSkillEffect = new SkillEffect();
										haulSkillEffect.targetPos = transform.position;
										haulSkillEffect.skillId = RefParameterOutPut.SKILL_ID_3102.ToString();
										haulSkillEffect.effectValue = SSP.speed.z;
										haulSkillEffect.effectType = SkillEffectType.Haul;

                                        // The Haul effect is added on the master only, while every
                                        // client sets the trail's end time so the visuals match.
                                        if (InAttackClient)
                                        {
                                            fromPC.HaulStateAddFromOutSide(haulSkillEffect);
                                        }


                                        // GetHaulTime also freezes this object, disables its
                                        // collider and schedules its release, so 3102 is not
                                        // released in the block below.
                                        myTrailTick.SetTrailTimeEnd(GetHaulTime(fromPC.transform.position, transform.position));
                                    }


                                    fromPC.DestroyBullet(SSP.skillID, SSP.instanceID);

                                }

                                if (SSP.skillID !=RefParameterOutPut.SKILL_ID_3102)
                                {
                                    if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
                                    {
                                        FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
                                    }

                                    CreateOneHitEffect(transform.position, SSP.hitType);
                                
                                    if (GetComponent<PoolTick>() != null)
                                    {
                                        GetComponent<PoolTick>().DestorySelf(0);
                                    }
                                    else
                                    {
                                        DebugGame.LogError("未使用对象池对象请检查");
                                    }
                                }

                            }


                            //点燃反向圆形技能处理逻辑
                            if (SSP.skillID == RefParameterOutPut.SKILL_ID_2003)
                            {
                                // The cast starts one unit behind so that it catches the wall
                                // already touched. The reflected heading then sets a new targetPos
                                // at the remaining circleRoundDistance, which FixedUpdate turns
                                // toward.
                                RaycastHit hit;
                                Vector3 pos = transform.position - transform.forward;
                                DebugGame.DrawLine(pos, pos+new Vector3(0,2f,0), Color.red, 2);
                                if (Physics.SphereCast(pos, spColliderRadius*transform.localScale.x, transform.forward, out hit, 5f, (1 << LayerMask.NameToLayer("Wall"))))
                                {
                                    Vector3 dir = Vector3.Reflect(transform.forward, hit.normal);
                                    DebugGame.DrawLine(pos, pos + dir * 2, Color.red, 2);
                                    DebugGame.DrawLine(hit.point, hit.point + new Vector3(0, 2f, 0), Color.blue, 2);
                                    SSP.targetPos = transform.position + dir.normalized*circleRoundDistance;
                                }

                                
                            }

                            // Skill 7001 hitting a wall on the way out stops and waits 1.5 s, just
                            // as it does at the end of its range. A hit while returning is
                            // ignored.
                            if (SSP.skillID== RefParameterOutPut.SKILL_ID_7001)
                            {
                                if (flyState == FlyState.GotoTarget)
                                {
                                    flyState = FlyState.Waitting;
                                    StartCoroutine(delayReturn(1.5f));
                                }

                            }

                            // The flag reverses CircleFly's index, so 2103 retraces its curve back
                            // to the caster.
                            if (SSP.skillID == RefParameterOutPut.SKILL_ID_2103)
                            {
                                touchWall = true;
                            }

                        }


                        // Skill 6001 has only a hit effect on the wall here. Its steering change
                        // comes further down.
                        if (SSP.skillID == 6001)
                        {
                            if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
                            {
                                FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
                            }

                            CreateOneHitEffect(transform.position, SSP.hitType);
                        }

                        // 过载决斗效果逻辑，飞出分叉一直到碰到墙壁
                        if (SSP.skillID == RefParameterOutPut.SKILL_ID_7002)
                        {
                            // The split is computed on the master and broadcast, so it happens
                            // once. Each ShotAgain call spawns a copy with one step fewer.
                            if (InAttackClient)
                            {
                                RaycastHit hit;
                                Vector3 pos = transform.position - transform.forward * 0.5f;
                                if (Physics.SphereCast(pos, spColliderRadius * transform.localScale.x, transform.forward, out hit, 5f, (1 << LayerMask.NameToLayer("Wall"))))
                                {
                                    DebugGame.DrawLine(pos, pos + hit.normal * 2, Color.red, 2);

                                    Quaternion target = Quaternion.LookRotation(hit.normal);

                                    // Converts Unity's yaw (clockwise from +Z) into a standard
                                    // angle (counterclockwise from +X). A normal facing +Z has yaw
                                    // 0, which gives 450 and then 90, and cos 90° = 0, sin 90° = 1
                                    // point along +Z again.
                                    int angle = Adjust360Angle(360 - ((int)target.eulerAngles.y - 90));
                                    ShotAgain(pos + hit.normal.normalized * 0.1f, target.eulerAngles);


                                    // The two side shots leave at 45 degrees either side of the
                                    // wall normal, giving three projectiles in all.
                                    float hudu = (angle + 45) * Mathf.PI / 180;

                                    float nextX1 = pos.x + 2 * Mathf.Cos(hudu);
                                    float nextZ1 = pos.z + 2 * Mathf.Sin(hudu);

                                    Vector3 midPos = new Vector3(nextX1, pos.y, nextZ1);
                                    Vector3 midDir = midPos - pos;

                                    Quaternion target1 = Quaternion.LookRotation(midDir);
                                    DebugGame.DrawLine(pos, midPos, Color.green, 2);
                                    ShotAgain(pos + midDir.normalized * 0.1f, target1.eulerAngles);

                                    float hudu11 = (angle - 45) * Mathf.PI / 180;

                                    float nextX11 = pos.x + 2 * Mathf.Cos(hudu11);
                                    float nextZ11 = pos.z + 2 * Mathf.Sin(hudu11);

                                    Vector3 midPos1 = new Vector3(nextX11, pos.y, nextZ11);
                                    Vector3 midDir1 = midPos1 - pos;

                                    Quaternion target11 = Quaternion.LookRotation(midDir1);

                                    DebugGame.DrawLine(pos, midPos1, Color.green, 2);
                                    ShotAgain(pos + midDir1.normalized * 0.1f, target11.eulerAngles);

                                }

                            }
                            //应用表现为子弹产生后直接碰撞墙壁，需销毁
                            if (fromPC != null)
                            {
                                // After splitting, the original projectile is destroyed and
                                // released on every client.
                                fromPC.DestroyBullet(SSP.skillID, SSP.instanceID);
                            }

                            if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
                            {
                                FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
                            }

                            CreateOneHitEffect(transform.position, SSP.hitType);
                            if (GetComponent<PoolTick>() != null)
                            {
                                GetComponent<PoolTick>().DestorySelf(0);
                            }
                            else
                            {
                                DebugGame.LogError("未使用对象池对象请检查");
                            }
                        }



                        // Runs on the caster's own client only. A ray from just behind the
                        // caster's model toward the wall's closest bounds point finds the surface
                        // normal, and the caster's walking direction is mirrored off it.
                        if (SSP.skillID == 6001 && fromPC.photonView.IsMine)
                        {
                          
                            RaycastHit hit;
                            Vector3 pos = fromPC.transform.position - fromPC.characterAni.transform.forward*0.3f;
                            DebugGame.DrawLine(pos, pos + new Vector3(0, 2f, 0), Color.red, 10);
                            Vector3 otherPos = other.ClosestPointOnBounds(fromPC.transform.position);
                            DebugGame.DrawLine(otherPos, otherPos + new Vector3(0, 2f, 0), Color.cyan, 10);
                            DebugGame.DrawLine(fromPC.transform.position, fromPC.transform.position + new Vector3(0, 2f, 0), Color.green, 10);

                            // The ray aims at the wall's bounds point nearest the caster, so the
                            // normal belongs to the wall face the caster is moving into.
                            Vector3 nor = (otherPos - pos).normalized;
                            
                            DebugGame.DrawLine(pos, pos + nor * 5, Color.black, 10);

                            if (Physics.Raycast(pos, nor, out hit,5, (1 << LayerMask.NameToLayer("Wall"))))
                            {
                                //飞机不需要Y轴旋转问题
                                Vector3 dir= Vector3.Reflect(fromPC.characterAni.transform.forward, hit.normal);
                                DebugGame.DrawLine(pos, pos + dir*2, Color.red, 10);
                                fromPC.WalkingDir_T.rotation = Quaternion.LookRotation(dir);
                        }
                           
                        

                        }


                        // Skill 7005 and the moving 6108 (any hit type other than 6108_1) end the
                        // caster's Sprint buff when they strike a wall.
                        if (SSP.skillID == 7005 || (SSP.skillID == 6108 && SSP.hitType!= HitPoolType.SKILL_ID_6108_1))
                        {
                            fromPC.BuffManager.InterruptBuffByType(SkillEffectType.Sprint);
                        }


                        break;
                }

            }
            else if (other.CompareTag( "Reflect"))
            {

            }
        }

    }

    /// <summary>
    /// Handles periodic hits while a body stays inside. It runs on the master, and each branch
    /// keeps per-target timers in the shared counter dictionaries.
    /// </summary>
    void OnTriggerStay(Collider other)
    {


        if (other.gameObject != null)
        {
            if (other.CompareTag("Player") || other.CompareTag("NPC"))
            {
                CharacterBaseCtrl targetBase = other.gameObject.GetComponent<CharacterBaseCtrl>();

                if (targetBase != null && fromPC != null)
                {
                    if (InAttackClient)
                    {
                        switch (SSP.skillDamageType)
                        {

                            // Each physics step inside adds Time.deltaTime, which here is the
                            // fixed step. With intervalTime 0.5 and steps of 0.02, a tick fires
                            // about every 25 steps, and subtracting the interval keeps the
                            // leftover time so the timing does not drift.
                            case SkillDamageType.Skill_AreaContinueHit:
                                //区域持续态伤害,击中特效点取范围中心点

                                if (SSP.skillID != RefParameterOutPut.SKILL_ID_3101 && SSP.skillID != RefParameterOutPut.SKILL_ID_6103 && targetBase.SideID != SSP.sideID)
                                {
                                    //命中后开始计算计数器
                                    if (continueHitCounterDic.ContainsKey(targetBase.OwnerID))
                                    {
                                        //已存在伤害列表中时开始计算反馈次数
                                        continueHitCounterDic[targetBase.OwnerID] += Time.deltaTime;

                                        // The counters are keyed only by owner ID and shared by
                                        // the 7004, 3101 and 6103 branches, so one object must not
                                        // run two of them against the same target.
                                        if (continueHitCounterDic[targetBase.OwnerID] >= SSP.intervalTime)
                                        {
                                            continueHitCounterDic[targetBase.OwnerID] -= SSP.intervalTime;
                                            continuehitTimesCounterDic[targetBase.OwnerID]++;

                                            //击中特效点取玩家硬直位置

                                            Vector3 tempV3 = targetBase.transform.position;
                                            switch (SSP.skillID)
                                            {

                                                case RefParameterOutPut.SKILL_ID_4101:
                                                    if (targetBase.characterType == CharacterType.Player)
                                                    {
                                                        PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                                                        SphereCollider tempSCollider = GetComponent<SphereCollider>();
                                                        float tempOffset = 8;
                                                        if (tempSCollider != null)
                                                        {
                                                            // The pull strength is 8 times |1 −
                                                            // distance/radius|, clamped to 3..8. With radius 4,
                                                            // a target at distance 1 gets 6. At the centre it
                                                            // gets 8, and at the edge it gets 3.
                                                            tempOffset = Mathf.Clamp(Mathf.Abs(1-((transform.position - pc.transform.position).magnitude / (tempSCollider.radius))) * tempOffset, 3,tempOffset);
                                                        }

                                                        pc.ConstraintMove((transform.position - pc.transform.position).normalized, tempOffset);

                                                    }
                                                    break;

                                                case RefParameterOutPut.SKILL_ID_4007:
                                                    if (targetBase.characterType == CharacterType.Player)
                                                    {
                                                        PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();

                                                        float tempOffset = 8;
                                                        Vector3 angle = transform.position - pc.transform.position;
                                                        // Skill 4007 skips a target exactly at the centre,
                                                        // where the pull direction would be zero.
                                                        if (angle != Vector3.zero)
                                                        {
                                                            SphereCollider tempSCollider = GetComponent<SphereCollider>();
                                                            if (tempSCollider != null)
                                                            {
                                                                tempOffset = Mathf.Clamp(Mathf.Abs(1 - ((transform.position - pc.transform.position).magnitude / (tempSCollider.radius))) * tempOffset, 3, tempOffset);
                                                            }
                                                            pc.ConstraintMove(angle.normalized, tempOffset);
                                                        }
                                                    }
                                                    break;

									            case RefParameterOutPut.SKILL_ID_6007:
                                                    // Skill 6007 lets one tick per target through
                                                    // between clearings. A repeat tick returns from the
                                                    // whole handler before any damage or effect.
                                                    if (!hitIdList.Contains(targetBase.OwnerID))
                                                    {
                                                        hitIdList.Add(targetBase.OwnerID);
                                                    }
                                                    else {
                                                        return;
                                                    }

                                                    break;
                                            }

                                            Vector3 hitEffectPos = tempV3;

                                            // The first tick carries the skill effects. Later
                                            // ticks pass null effects, except for 3103, 7003 and
                                            // 6007, which carry them on every tick.
                                            if (continuehitTimesCounterDic[targetBase.OwnerID] > 1)
                                            {
                                                //无法施加buff的技能
                                                if ((SSP.skillID == RefParameterOutPut.SKILL_ID_3103) || (SSP.skillID == RefParameterOutPut.SKILL_ID_7003) || SSP.skillID == RefParameterOutPut.SKILL_ID_6007)
                                                {
                                                    targetBase.OnDamage(SSP.damage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                                }
                                                else
                                                {
                                                    targetBase.OnDamage(SSP.damage, fromPC.OwnerID, null, SSP.skillID, fromPC.transform);
                                                }
                                            }
                                            else
                                            {
                                                targetBase.OnDamage(SSP.damage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                            }
                                            targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer,
                                                hitEffectPos, SSP.hitType, fromPC.OwnerID, SSP.skillID);

                                        }

                                    }
                                    else
                                    {
                                        //第一击逻辑
                                        continuehitTimesCounterDic.Add(targetBase.OwnerID, 0);
                                        continueHitCounterDic.Add(targetBase.OwnerID, Time.deltaTime);
                                    }

                                }

                                // Skill 7004 heals allied players, other than the caster, by
                                // SSP.damage each interval. Allied NPCs get only the hit effect.
                                if (SSP.skillID == RefParameterOutPut.SKILL_ID_7004 && targetBase.SideID == SSP.sideID && targetBase.OwnerID != fromPC.OwnerID)
                                {
                                    if (continueHitCounterDic.ContainsKey(targetBase.OwnerID))
                                    {
                                        continueHitCounterDic[targetBase.OwnerID] += Time.deltaTime;


                                        if (continueHitCounterDic[targetBase.OwnerID] >= SSP.intervalTime)
                                        {
                                            continueHitCounterDic[targetBase.OwnerID] -= SSP.intervalTime;
                                            continuehitTimesCounterDic[targetBase.OwnerID]++;

                                            if (targetBase.characterType ==  CharacterType.Player)
                                            {
                                                targetBase.photonView.RPC("RPC_AddHP", RpcTarget.AllViaServer, SSP.damage, fromPC.OwnerID);
                                            }
                                            targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer,
                                                targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);

                                        }

                                    }
                                    else
                                    {
                                        //第一击逻辑
                                        continuehitTimesCounterDic.Add(targetBase.OwnerID, 0);
                                        continueHitCounterDic.Add(targetBase.OwnerID, Time.deltaTime);

                                    }
                                }

                                //过载3101
                                if (SSP.skillID == RefParameterOutPut.SKILL_ID_3101 && targetBase.SideID == SSP.sideID)
                                {


                                    // Skill 3101 affects allies, the caster included. Each
                                    // interval applies every skill effect as a buff keyed by
                                    // skillId_effectType, after stamping the caster as its
                                    // shooter.
                                    if (continueHitCounterDic.ContainsKey(targetBase.OwnerID))
                                    {
                                        //已存在伤害列表中时开始计算反馈次数
                                        continueHitCounterDic[targetBase.OwnerID] += Time.deltaTime;

                                        if (continueHitCounterDic[targetBase.OwnerID] >= SSP.intervalTime)
                                        {
                                            continueHitCounterDic[targetBase.OwnerID] -= SSP.intervalTime;
                                            continuehitTimesCounterDic[targetBase.OwnerID]++;

                                            if (targetBase.characterType == CharacterType.Player)
                                            {

                                                foreach (var item in skillEffectList)
                                                {
                                                    SkillEffect tse = item;
                                                    tse.shoterID = fromPC.OwnerID;
                                                    string tempStr = tse.ToJson().ToStringForJS();

                                                    targetBase.Base_RPC_BuffAdd(RpcTarget.AllViaServer, tse.skillId + "_" + (int)tse.effectType, tempStr);
                                                }
                                            }

                                        }

                                    }
                                    else
                                    {
                                        //第一击逻辑
                                        continuehitTimesCounterDic.Add(targetBase.OwnerID, 0);
                                        continueHitCounterDic.Add(targetBase.OwnerID, Time.deltaTime);

                                    }

                                }

                                //6103
                                if (SSP.skillID == RefParameterOutPut.SKILL_ID_6103 && targetBase.SideID == SSP.sideID)
                                {
                                    // Skill 6103 delivers its effects to allies with zero damage
                                    // on every interval.
                                    if (continueHitCounterDic.ContainsKey(targetBase.OwnerID))
                                    {
                                        //已存在伤害列表中时开始计算反馈次数
                                        continueHitCounterDic[targetBase.OwnerID] += Time.deltaTime;

                                        if (continueHitCounterDic[targetBase.OwnerID] >= SSP.intervalTime)
                                        {
                                            continueHitCounterDic[targetBase.OwnerID] -= SSP.intervalTime;
                                            continuehitTimesCounterDic[targetBase.OwnerID]++;

                                            //效果列表传递后再恢复
                                            targetBase.OnDamage(0, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                            targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer,
                                                targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);
                                        }

                                    }
                                    else
                                    {
                                        //第一击逻辑
                                        continuehitTimesCounterDic.Add(targetBase.OwnerID, 0);
                                        continueHitCounterDic.Add(targetBase.OwnerID, Time.deltaTime);

                                    }
                                }
                                break;

                            // Skill_Once in OnTriggerStay handles pull areas that hit once and
                            // ally displacement. SSP.damage is rewritten here, so later hits reuse
                            // the converted value.
                            case SkillDamageType.Skill_Once:
                                if (SSP.skillID == RefParameterOutPut.SKILL_ID_4007 || SSP.skillID == RefParameterOutPut.SKILL_ID_4101)
                                {
                                    //临时技能伤害转化
                                    if (targetBase.SideID == SSP.sideID)
                                        break;
                                    if (hitIdList.Contains(targetBase.OwnerID))
                                        break;
                                    hitIdList.Add(targetBase.OwnerID);

                                    if (_refSkillInfo != null)
                                    {
                                        // The damage is five times the skill's base value plus the
                                        // AP share. For example, value 20, rate 0.5 and max AP 30
                                        // give 35, then 175, and 210 after a damageRate of 1.2.
                                        SSP.damage = 5 * (_refSkillInfo.skillValue + Mathf.CeilToInt(_refSkillInfo.skillValueRate * fromPC.ppData.playerMaxAp));
                                        SSP.damage = Mathf.RoundToInt(SSP.damage * SSP.damageRate);
                                    }

                                    targetBase.OnDamage(SSP.damage, fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                    targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer,
                                        targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);

                                }

                                // Skill 3101 moves each ally once. The ally's position is pushed
                                // by targetDir, and a wall or air wall between SSP.targetPos and
                                // that point shortens the move.
                                if (SSP.skillID == RefParameterOutPut.SKILL_ID_3101)
                                {
                                    if (targetBase.SideID != fromPC.SideID)
                                        break;

                                    if (hitIdList.Contains(targetBase.OwnerID))
                                        break;

                                    hitIdList.Add(targetBase.OwnerID);

                                    Vector3 targetPos = targetBase.transform.position + SSP.targetDir;
                                    Vector3 mcPos = SSP.targetPos; //朝着原点飞行的方向

                                    // The ray runs from the skill's origin toward the intended
                                    // landing point and reaches half the player's scaled size
                                    // beyond it, so walls just behind the landing point also
                                    // count.
                                    Vector3 mcDir = targetPos - mcPos;
                                    float radius = Vector3.Distance(targetPos, mcPos);
                                    float offset = 0.5f * targetBase.ppData.playerScaleRate;
                                    RaycastHit hit;
                                    if (Physics.Raycast(mcPos, mcDir.normalized, out hit, radius + offset, (1 << LayerMask.NameToLayer("Wall") | 1 << LayerMask.NameToLayer("AirWall"))))
                                    {
                                        Vector3 tempC = new Vector3(hit.point.x, mcPos.y, hit.point.z);
                                        DebugGame.DrawLine(tempC, tempC + new Vector3(0, 10, 0), Color.blue, 20);

                                        Vector3 tempP = mcPos - tempC;
                                        DebugGame.DrawLine(mcPos, mcPos + new Vector3(0, 10, 0), Color.green, 20);

                                        // The ally lands level with the origin at the wall hit
                                        // point, pulled back toward the origin by the offset, so
                                        // it does not end up inside the wall.
                                        targetPos = tempC + tempP.normalized * offset;
                                    }

                                    targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer,
                                        targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);

                                    // Only players are moved. NPCs get the hit effect but keep
                                    // their position.
                                    if (targetBase.characterType == CharacterType.Player)
                                        targetBase.photonView.RPC("RPC_ChangePos", RpcTarget.AllViaServer, targetPos, false);
                                }

                                //减速效果
                                if (SSP.skillID == RefParameterOutPut.SKILL_ID_7001 && targetBase.SideID != SSP.sideID)
                                {
                                    // Skill 7001's slow field ticks on enemies. The first tick
                                    // deals 2.5 times the damage with effects, so 41 becomes 102
                                    // after truncation, and later ticks deal plain damage with no
                                    // effects.
                                    if (continueHitCounterDic.ContainsKey(targetBase.OwnerID))
                                    {
                                        //已存在伤害列表中时开始计算反馈次数
                                        continueHitCounterDic[targetBase.OwnerID] += Time.deltaTime;

                                        if (continueHitCounterDic[targetBase.OwnerID] >= SSP.intervalTime)                                        
                                        {
                                            continueHitCounterDic[targetBase.OwnerID] -= SSP.intervalTime;
                                            continuehitTimesCounterDic[targetBase.OwnerID]++;

                                            //特效
                                            targetBase.photonView.RPC("RPC_HitEffectShow", RpcTarget.AllViaServer,
                                                targetBase.transform.position, SSP.hitType, fromPC.OwnerID, SSP.skillID);

                                            if (continuehitTimesCounterDic[targetBase.OwnerID] <= 1)
                                            {
                                                targetBase.OnDamage((int)(SSP.damage*2.5f), fromPC.OwnerID, skillEffectList, SSP.skillID, fromPC.transform);
                                            }
                                            else
                                            {
                                                targetBase.OnDamage(SSP.damage, fromPC.OwnerID, null, SSP.skillID, fromPC.transform);
                                            }
                                         
                                          

                                        }

                                    }
                                    else
                                    {
                                        //第一击逻辑
                                        continuehitTimesCounterDic.Add(targetBase.OwnerID, 0);
                                        continueHitCounterDic.Add(targetBase.OwnerID, Time.deltaTime);

                                    }
                                }
                                break;


                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing is cleared on exit, so a target that leaves and comes back continues its timer and
    /// tick count until OnDisable empties them.
    /// </summary>
    void OnTriggerExit(Collider other)
    {

    }

    /// <summary>
    /// Takes a pooled hit object for the given type and places it. Some types are started as their
    /// own SkillSystem areas with computed damage, and HitPoolTick releases the object after
    /// scaleTime.
    /// </summary>
    private void CreateOneHitEffect(Vector3 pos, HitPoolType hpType, PlayerCtrl pc = null)
    {
        GameObject go = WeaponPool.instance.GetHitGO(hpType);

        float scaleRate = 1;
        float scaleTime = 1;

        // The spawned area has HIT_EFFECT_NONE, or SKILL_BurningEffect for 1001. Neither is in
        // Start_CircleSkill's switch, so the child registers no destroy callback and does not
        // chain further effects.
        SkillSystemPara hitSsp = new SkillSystemPara();
        hitSsp.speed = new Vector3(0, 0, 0.2f);
        if (fromPC == null)
            return;
        hitSsp.sideID = fromPC.SideID;
        hitSsp.damage = 0;
        hitSsp.hitType = HitPoolType.HIT_EFFECT_NONE;
        hitSsp.skillDamageType = SkillDamageType.Skill_Once;
        hitSsp.stayTime = 1;
        hitSsp.instanceID = SSP.instanceID;
        switch (hpType)
        {
            case HitPoolType.SKILL_ID_2001:
                scaleRate = 2;
                break;

            // Skill 1001's impact leaves a burning area with the caster's 1001 effects and damage
            // taken from the 1001 config row.
            case HitPoolType.SKILL_ID_1001:
                //下面一行是为了防止游戏里的投射物大小直接修改的
                scaleRate = 1;
                go.transform.localScale = Vector3.one * scaleRate;
                go.transform.position = pos;
                hitSsp.shotPC = fromPC;
                hitSsp.skillID = SSP.skillID;
                hitSsp.hitType = HitPoolType.SKILL_BurningEffect;

                RefSkillInfo refSkillInfo_1001 = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(RefParameterOutPut.SKILL_ID_1001);

                List<SkillEffect> tempEffectList = fromPC.GetSelfSkillEffectList(RefParameterOutPut.SKILL_ID_1001);



                go.GetComponent<SkillSystem>().SetEffect(tempEffectList);
                if (refSkillInfo_1001 != null)
                {
                    // The damage is the base value plus the AP share rounded up, then scaled by
                    // this skill's damageRate. Value 30, rate 0.2 and max AP 48 give 30 + 10 = 40.
                    hitSsp.damage = refSkillInfo_1001.skillValue + Mathf.CeilToInt(refSkillInfo_1001.skillValueRate * fromPC.ppData.playerMaxAp);
                    hitSsp.damage = Mathf.RoundToInt(hitSsp.damage * SSP.damageRate);
                }
                go.GetComponent<SkillSystem>().Start_CircleSkill(hitSsp);
                break;

            case HitPoolType.SKILL_ID_1003:
                go.transform.localScale = Vector3.one;
                go.transform.position = pos;

                // Skill 1003's area uses its own config row for damage but this skill's effect
                // list.
                RefSkillInfo refSkillInfo_1003 = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(RefParameterOutPut.SKILL_ID_1003);
                if (refSkillInfo_1003 != null)
                {
                    hitSsp.damage = refSkillInfo_1003.skillValue + Mathf.CeilToInt(refSkillInfo_1003.skillValueRate * fromPC.ppData.playerMaxAp);
                    hitSsp.damage = Mathf.RoundToInt(hitSsp.damage * SSP.damageRate);
                }
                hitSsp.stayTime = 1;
                hitSsp.sideID = fromPC.SideID;
                hitSsp.shotPC = fromPC;
                hitSsp.skillID = SSP.skillID;


                List<SkillEffect> tempEffectList_1003 = fromPC.GetSelfSkillEffectList(SSP.skillID);
                go.GetComponent<SkillSystem>().SetEffect(tempEffectList_1003);
                go.GetComponent<SkillSystem>().Start_CircleSkill(hitSsp);
                break;

            case HitPoolType.SKILL_ID_6108:
                // The 6108 follow-up becomes hit type 6108_1, which OnTriggerEnter limits to one
                // hit per target. It is sized by passive level, rotated by targetDir and parented
                // to the caster.
                hitSsp.hitType = HitPoolType.SKILL_ID_6108_1;

                RefSkillInfo refSkillInfo_6108 = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(RefParameterOutPut.SKILL_ID_6108);
                scaleRate = GetSkillScale(refSkillInfo_6108, fromPC);
                
                go.transform.localScale = Vector3.one * scaleRate;
                go.transform.position = pos;
                go.transform.rotation = Quaternion.Euler(SSP.targetDir);
                go.transform.SetParent(fromPC.transform);

                hitSsp.shotPC = fromPC;
                hitSsp.skillID = SSP.skillID;

                // scaleTime also becomes the HitPoolTick delay at the end, so 6108's area lasts
                // 1.1 s instead of 1.
                scaleTime = 1.1f;
                hitSsp.stayTime = scaleTime;

                if (refSkillInfo_6108 != null)
                {
                    hitSsp.damage = refSkillInfo_6108.skillValue + Mathf.CeilToInt(refSkillInfo_6108.skillValueRate * fromPC.ppData.playerMaxAp);
                    hitSsp.damage = Mathf.RoundToInt(hitSsp.damage * SSP.damageRate);
                }

                go.GetComponent<SkillSystem>().Start_CircleSkill(hitSsp);

                break;

            case HitPoolType.SKILL_ID_1002:
            case HitPoolType.SKILL_ID_9001:
                scaleRate = 1;
                break;

            case HitPoolType.SKILL_ID_4003_1:
                go.transform.rotation = this.transform.rotation;
                break;

            case HitPoolType.SKILL_ID_2102:
                go.transform.localScale = Vector3.one;
                go.transform.position = pos;
                // Skill 2102 leaves a 3.5 s Skill_Once area owned by the caster, with damage from
                // its config row.
                PlayerCtrl hitPCIn20025Distance = fromPC;


                int damageWith2102 = 0;
                RefSkillInfo refSkillInfo_2102 = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(RefParameterOutPut.SKILL_ID_2102);
                if (refSkillInfo_2102 != null)
                {
                    damageWith2102 = refSkillInfo_2102.skillValue + Mathf.CeilToInt(refSkillInfo_2102.skillValueRate * hitPCIn20025Distance.ppData.playerMaxAp);
                    damageWith2102 = Mathf.RoundToInt(damageWith2102 * SSP.damageRate);
                }

                SkillSystemPara tempSKSI = new SkillSystemPara();
                tempSKSI.speed = new Vector3(0, 0, 0.2f);
                // The area's own stayTime of 3.5 s arms its PoolTick timer in Start_CircleSkill,
                // which is separate from the HitPoolTick delay at the end of this method.
                tempSKSI.stayTime = 3.5f;
                tempSKSI.sideID = hitPCIn20025Distance.SideID;
                tempSKSI.damage = damageWith2102;
                tempSKSI.hitType = HitPoolType.HIT_EFFECT_NONE;
                tempSKSI.skillDamageType = SkillDamageType.Skill_Once;
                tempSKSI.shotPC = hitPCIn20025Distance;
                tempSKSI.skillID = SSP.skillID;

                List<SkillEffect> tempEffectList_2102 = fromPC.GetSelfSkillEffectList(SSP.skillID);
                go.GetComponent<SkillSystem>().SetEffect(tempEffectList_2102);
                go.GetComponent<SkillSystem>().Start_CircleSkill(tempSKSI);
                break;
        }

        // The scale is set after the switch, so scaleRate overrides any localScale written inside
        // a case. For 2001 this is the only place its doubled size is applied.
        go.transform.localScale = Vector3.one * scaleRate;

        // For a bounce hit, the effect is attached to the struck player at shot-point height, so
        // it follows that player.
        if (pc != null)
        {
            go.transform.SetParent(pc.transform);
            pos = new Vector3(pc.transform.position.x, pc.bulletShotPoint_T.position.y, pc.transform.position.z);
        }


        go.transform.position = pos;

        // The release delay is scaleTime, which stays 1 unless a case changed it.
        if (go.GetComponent<HitPoolTick>() != null)
        {
            go.GetComponent<HitPoolTick>().DestorySelf(scaleTime);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }

    }

    /// <summary>
    /// Runs on each confirmed bullet hit. The effect plays every time, but the object is released
    /// only when hitTimes has reached zero, so multi-hit bullets keep flying.
    /// </summary>
    public void DestroyBulletByRPC()
    {
        if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
        {
            FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
        }

        CreateOneHitEffect(transform.position, SSP.hitType);
        // Zero or fewer remaining hits means the last allowed target was struck.
        if (SSP.hitTimes <= 0)
        {
            if (GetComponent<PoolTick>() != null)
            {
                GetComponent<PoolTick>().DestorySelf(0);
            }
            else
            {
                DebugGame.LogError("未使用对象池对象请检查");
            }
        }
    }

    /// <summary>
    /// Releases the object at once with no camera shake and no hit effect. CircleFly uses it at the
    /// end of its path.
    /// </summary>
    public void DestroyBulletByRPC_WithNoEffect()
    {

        if (GetComponent<PoolTick>() != null)
        {
            GetComponent<PoolTick>().DestorySelf(0);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }

    /// <summary>
    /// Same as DestroyBulletByRPC, but the effect is parented to the bounced-off player found by
    /// hitID.
    /// </summary>
    public void DestroyBulletByRPCForBounce(string hitID)
    {
        if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
        {
            FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
        }

        CreateOneHitEffect(transform.position, SSP.hitType, RoomDataManager.instance.GetPlayerCtrl(hitID) as PlayerCtrl);
        if (SSP.hitTimes <= 0)
        {
            if (GetComponent<PoolTick>() != null)
            {
                GetComponent<PoolTick>().DestorySelf(0);
            }
            else
            {
                DebugGame.LogError("未使用对象池对象请检查");
            }
        }
    }


    #region 反弹动作
    /// <summary>
    /// Registered as the PoolTick destroy callback. It spawns the impact effect for this hit type,
    /// so a projectile that expires still shows an impact where it stopped.
    /// </summary>
    public void SkillActionOnDestroy()
    {
        if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
        {
            FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
        }

        switch (SSP.hitType)
        {
            case HitPoolType.SKILL_ID_1001:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_1001);
                break;

            case HitPoolType.SKILL_ID_1002:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_1002);
                break;

            case HitPoolType.SKILL_ID_1003:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_1003);
                break;

            case HitPoolType.SKILL_ID_2102:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_2102);
                break;


            case HitPoolType.SKILL_ID_2001:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_2001);
                break;

            case HitPoolType.SKILL_ID_3002:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_3002);
                break;

            case HitPoolType.SKILL_ID_4003_1:
                // Hit type 4003_1 spawns the separate 4003_3 effect on destroy rather than itself.
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_4003_3);
                break;

            case HitPoolType.SKILL_ID_9001:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_9001);
                break;
        }


        int skillId = SSP.skillID;
        //大熊获得自定义销毁回调后的销毁控制
        switch (skillId)
        {
            // Skill 3102 also releases its trail, which has its own pool object.
            case RefParameterOutPut.SKILL_ID_3102:
                myTrailTick.DestorySelf(0);
                break;
        }


    }


    /// <summary>
    /// The camera shake fires at once and the 1003 or 6108 effect after the delay. With a delay of
    /// 0, as Start_CircleSkill uses, both happen on the first coroutine step.
    /// </summary>
    public void SkillSccondAction(float dTime)
    {
        StartCoroutine(delaySecondAction(dTime));
    }

    IEnumerator delaySecondAction(float dTime)
    {
        if (fromPC != null && fromPC == PlayerCtrl.LocalPlayerInstance)
        {
            FollowTarget.instance.AtkShake(SSP.skillID, FollowTarget.SkillShakeType.Hit);
        }

        yield return new WaitForSeconds(dTime);

        switch (SSP.hitType)
        {
            case HitPoolType.SKILL_ID_1003:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_1003);
                break;
            case HitPoolType.SKILL_ID_6108:
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_6108);
                break;
        }
    }

    /// <summary>
    /// After the delay the skill stops moving and its collider is turned off, leaving only the
    /// visuals until the pool timer releases it.
    /// </summary>
    public void SkillRemoveCollider(float dTime)
    {
        StartCoroutine(delayRemoveColliderAction(dTime));
    }

    IEnumerator delayRemoveColliderAction(float dTime)
    {
        yield return new WaitForSeconds(dTime);
        flyState = FlyState.Stop;
        gameObject.GetComponent<Collider>().enabled = false;
    }

    /// <summary>
    /// After the delay the skill stops flying and takes the new damage type, so a projectile can
    /// become an area handled by OnTriggerStay.
    /// </summary>
    public void SkillChangeDamageType(float dTime, SkillDamageType dType)
    {
        StartCoroutine(delayChangeSkillDamageTypeAction(dTime, dType));
    }

    IEnumerator delayChangeSkillDamageTypeAction(float dTime, SkillDamageType damageType)
    {
        yield return new WaitForSeconds(dTime);
        SSP.needFly = false;
        SSP.skillDamageType = damageType;
    }


    /// <summary>
    /// Waits with needFly off, then faces backwards, since looking at a point 2 units behind turns
    /// it 180°. It resumes at double speed with a low turn blend that FixedUpdate raises.
    /// </summary>
    IEnumerator delayReturn(float dTime)
    {
        SSP.needFly = false;
        yield return new WaitForSeconds(dTime);

        flyState = FlyState.ReturnToPC;
        // Turning around first gives the ReturnToPC blend a starting heading away from the caster,
        // which produces the curved return.
        Vector3 targetPos = transform.position - transform.forward * 2;
        transform.LookAt(targetPos);
        tempLerpRate = 0.05f;
        SSP.needFly = true;
        // This doubles SSP.speed itself, and the doubled speed stays for the rest of this use.
        SSP.speed *= 2f;
    }

    #endregion

    #region  循环弹连功能

    /// <summary>
    /// 开始怪异弯曲功能
    /// </summary>
    /// <param name="target"></param>
    /// <param name="isInversion"></param>
    public void StartCircleFly(Vector3 target, bool isInversion)
    {
        // The path runs on its own coroutine, and StopAllCoroutines in OnDisable cancels it.
        StartCoroutine(CircleFly(target, isInversion));
    }

    IEnumerator CircleFly(Vector3 targetPos, bool isInversion)
    {

        // The index runs from 0 to 100 for the outward curve and from 100 to 200 for the return.
        // It moves 4 per frame, so each leg takes 25 frames.
        int Index = 0;
        Vector3 startPos = transform.position;
        // Uses the same yaw-to-standard-angle conversion as the 7002 split. The two control points
        // sit 6 units away at 45 degrees either side of the launch heading.
        int center = Adjust360Angle(360 - ((int)transform.rotation.eulerAngles.y - 90));

        Vector3 startPoint = transform.position;

        float hudu = (center + 45) * Mathf.PI / 180;

        // midPos bends the outward leg and midPos2 bends the return leg, making the loop lopsided
        // on purpose.
        Vector3 midPos = new Vector3(startPoint.x + 6 * Mathf.Cos(hudu), startPoint.y, startPoint.z + 6 * Mathf.Sin(hudu));

        float hudu2 = (center - 45) * Mathf.PI / 180;

        Vector3 midPos2 = new Vector3(startPoint.x + 6 * Mathf.Cos(hudu2), startPoint.y, startPoint.z + 6 * Mathf.Sin(hudu2));

        DebugGame.DrawLine(midPos, midPos + new Vector3(0, 2, 0), Color.cyan, 3f);
        DebugGame.DrawLine(midPos2, midPos2 + new Vector3(0, 2, 0), Color.cyan, 3f);


        if (isInversion)
        {
            //权宜之计，左技能和右技能对调方向
            Vector3 dempV3 = midPos;
            midPos = midPos2;
            midPos2 = dempV3;
        }

        do
        {

            // Once touchWall is set, the index runs backwards. The path is retraced, and below 100
            // it uses the caster's current position as the start, so the object comes home along
            // the outward curve.
            Index += touchWall ? -4 : 4;

            if (Index <= 100)
            {
                if(!touchWall)
                    transform.position = GetPointWithIndex(startPos, midPos, targetPos, Index);
                else
                    transform.position = GetPointWithIndex(fromPC.transform.position, midPos, targetPos, Index);
            }
            else
            {
                // The return leg maps index 101–200 to 1–100 on a curve from targetPos to the
                // caster's current position, so it follows a moving caster.
                int newIndex = Index - 100;
                transform.position = GetPointWithIndex(targetPos, midPos2, fromPC.transform.position, newIndex);
            }

            //阻塞协程
            yield return new WaitForEndOfFrame();
        } while (Index > 0 && Index < 200);

        // Reaching either end of the index range releases the object with no hit effect.
        DestroyBulletByRPC_WithNoEffect();


    }

    /// <summary>
    /// 为循环弹连技能，设置不可视
    /// </summary>
    public void SetDelayInvisiable(float delayTime)
    {
        // Hides the first child after the delay. Start_CircleSkill uses this so that enemy viewers
        // see 2102 and 1003 only briefly.
        StartCoroutine(DelayInvisiable(delayTime));
    }

    IEnumerator DelayInvisiable(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);

        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void ColliderChangeScaleWithTime(float start, float end)
    {
        StartCoroutine(IE_ColliderChangeScaleWithTime(start, end));
    }

    IEnumerator IE_ColliderChangeScaleWithTime(float start, float end)
    {
        SphereCollider spCollider = GetComponent<SphereCollider>();
        if (spCollider != null)
        {
            do
            {
                // The radius grows by 2 units per second of frame time. Going from 0.5 to 2 takes
                // about 0.75 s, and the final line snaps it to exactly end.
                start += Time.deltaTime*2;
                spCollider.radius = start;
                yield return new WaitForEndOfFrame();
            } while (start < end);

            spCollider.radius = end;


        }

        yield return null;
    }


    /// <summary>
    /// Empties hitIdList every rate seconds, so each target can be hit again once per period. It
    /// loops until OnDisable stops all coroutines.
    /// </summary>
    IEnumerator IE_HitIdClearLoop(float rate) {
        while (true) {
            yield return new WaitForSeconds(rate);
            hitIdList.Clear();
        }
    }

    #endregion

    #region Private Method

    /// <summary>
    /// Must be called before skill 3102 hits a wall or is destroyed, because both paths use the
    /// trail.
    /// </summary>
    public void SetTrailTick(TrailPoolTick tpt)
    {
        myTrailTick = tpt;
    }

    /// <summary>
    /// 因为角度计算方式的问题，统一该角度方法
    /// </summary>
    /// <param name="angle">From Unity Transform.rotation.eulerAngles</param>
    /// <returns>convert angle from 0-360 </returns>
    private int Adjust360Angle(int angle)
    {
        // Wraps an integer angle into 0–359. For example, 450 becomes 90, and −30 becomes 360 − 30
        // = 330, because C# % keeps the sign of the left operand.
        if (angle >= 360)
        {
            return angle % 360;
        }
        else if (angle < 0)
        {
            return 360 + angle % 360;
        }
        else
        {
            return angle;
        }

    }

    /// <summary>
    /// Each split sends a step one lower, and no further split happens once Step is 1 or less. A
    /// depth of 3 gives children at 2 and grandchildren at 1, which split no more.
    /// </summary>
    void ShotAgain(Vector3 bornV3, Vector3 angle)
    {
        if (SSP.Step <= 1)
            return;

        SkillParameterData SPD = new SkillParameterData();
        SPD.skillID = SSP.skillID;
        SPD.instanceID = fromPC.GetBulletID();
        SPD.isReflect = true;
        // The copy's lifetime comes from the config row's skillDestroyTimes, not from this
        // object's stayTime.
        SPD.stayTime = _refSkillInfo.skillDestroyTimes;
        SPD.bornV3 = bornV3;
        SPD.skillAngle = angle;
        SPD.step = SSP.Step-1;

        fromPC.photonView.RPC("RPC_SkillAction", RpcTarget.AllViaServer, SPD.ToJson().ToStringForJS());
    }


    Vector3 GetPointWithIndex(Vector3 posStart, Vector3 posMid, Vector3 posEnd, int index)
    {
        // This is a quadratic Bézier with t = index/100. At index 50 the point is 0.25·start +
        // 0.5·mid + 0.25·end.
        Vector3 point1 = Vector3.Lerp(posStart, posMid, index / 100.0f);
        Vector3 point2 = Vector3.Lerp(posMid, posEnd, index / 100.0f);

        return Vector3.Lerp(point1, point2, index / 100.0f);
    }
    /// <summary>
    /// Freezes the object and disables its collider. It then counts speed.z-sized steps from start
    /// until within 1 unit of end, at 0.03 s per step, and uses that time both to release the
    /// object and as the return value.
    /// </summary>
    public float GetHaulTime(Vector3 startPos, Vector3 endPos)
    {
        flyState = FlyState.Stop;
        GetComponent<Collider>().enabled = false;
        float timeCount = 0;
        bool hitWall = false;
        int index = 0; // for count

        Vector3 dir = (endPos - startPos).normalized;
        while (!hitWall)
        {
            index += 1;
            // Distance 10 at speed.z 0.5 first drops below 1 on the 19th step, which gives 19 ×
            // 0.03 = 0.57 s.
            startPos += dir * SSP.speed.z;
            if (Vector3.Distance(startPos,endPos) < 1)
            {
                hitWall = true;
            }
        }
        timeCount = index * 0.03f;
        if (GetComponent<PoolTick>() != null)
        {
            GetComponent<PoolTick>().DestorySelf(timeCount);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
        return timeCount;
    }

    /// <summary>
    /// The collider and the FixedUpdate gate are switched together, so a disabled skill neither
    /// moves nor registers contacts.
    /// </summary>
    public void SetEnable(bool e)
    {
        GetComponent<Collider>().enabled = e;
        Enable = e;
    }

    /// <summary>
    /// Sets the PoolTick's delayDestroyTime field directly and does nothing if there is no
    /// PoolTick.
    /// </summary>
    public void SetSkillEffectDelayDestroy(float time)
    {
        PoolTick pt = GetComponent<PoolTick>();
        if (pt != null)
        {
            pt.delayDestroyTime = time;
        }
    }

    /// <summary>
    /// 计算最终技能范围（心理抗性强化模块）
    /// </summary>
    /// <returns></returns>
    private float FinalSkillRange()
    {
        // The level is how many passive entries equal this skill's ID. Level n takes the n-th '|'
        // field of skillLevelUpDistance as a multiplier, clamped to 0–600. With "1.2|1.5|2", range
        // 5 and level 2, the range is 7.5.
        float ret = _refSkillInfo.skillRange;

        int tempSkillLv = 0;
        for (int i = 0; i < fromPC.ppData.passiveSkillIdList.Count; i++)
        {
            if (fromPC.ppData.passiveSkillIdList[i] == _refSkillInfo.skillId)
            {
                tempSkillLv++;
            }
        }

        if (tempSkillLv > 0)
        {            
            if (_refSkillInfo.skillLevelUpDistance != null)
            {
                string[] levelUpStr = _refSkillInfo.skillLevelUpDistance.Split('|');
                if (levelUpStr.Length > 1)
                {
                    // A string with a single field is ignored and the base range is kept.
                    ret = Mathf.Clamp(float.Parse(levelUpStr[tempSkillLv - 1]) * ret,0,600);
                }
            }
        }
        return ret;
    }

    private float GetSkillScale(RefSkillInfo skillInfo,PlayerCtrl pc)
    {
        // Counts the level the same way as FinalSkillRange, but uses the n-th field of
        // skillLevelUpScaleValue directly as the scale, clamped to 1–60. With no matching passive
        // the scale stays 1.
        float scale = 1;

        int tempSkillLv = 0;
        for (int i = 0; i < pc.ppData.passiveSkillIdList.Count; i++)
        {
            if (pc.ppData.passiveSkillIdList[i] == skillInfo.skillId)
            {
                tempSkillLv++;
            }
        }

        if (tempSkillLv > 0)
        {
            if (skillInfo.skillLevelUpScaleValue != null)
            {
                string[] levelUpStr = skillInfo.skillLevelUpScaleValue.Split('|');
                if (levelUpStr.Length > 1)
                {
                    DebugGame.Log("触发技能大小加成，加成后大小为：" + levelUpStr[tempSkillLv - 1], DebugColor.Yellow);
                    // The field is parsed as a float, so the config must use a '.' decimal format
                    // that float.Parse reads under the current culture.
                    scale = Mathf.Clamp(float.Parse(levelUpStr[tempSkillLv - 1]), 1, 60);
                }
            }
        }

        return scale;
    }

    #endregion

    /// <summary>
    /// Runs when the pool deactivates the object. It stops every coroutine, including the 6007
    /// clearing loop and delayed returns, and clears the counters, hit list and trace fields so the
    /// next use starts fresh.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();
        continuehitTimesCounterDic.Clear();
        continueHitCounterDic.Clear();
        Enable = false;
        reflectID = "0";
        tracePlayerID = "0";
        lastTracePlayerID = "0";
        tracePlayer_T = null;
        waittingNextStep = false;
        lockSkill = false;
        touchWall = false;

        reflectDirV3 = Vector3.zero;

        flyState = FlyState.Normal;
        hitIdList.Clear();

        // The tween is killed only while it is still playing, so a finished 1002 tween is simply
        // dropped.
        if (mySpeedTweener != null && mySpeedTweener.IsPlaying())
        {
            mySpeedTweener.Kill();
            mySpeedTweener = null;
        }

        speedRate = 1;
    }

    /// <summary>
    /// Every activation from the pool turns the collider and FixedUpdate back on, even if
    /// DelayActiveSkill had left the collider off.
    /// </summary>
    private void OnEnable()
    {
        SetEnable(true);
    }

}
