/*
 * Turns a spawned robot into armour for the player whose ID is in belongPlayerID. Start waits for
 * that ID, then IE_SetRobotParent waits for the player's controller, parents the robot to it and
 * hands it the player's animator, effect root and shot point. While the robot is alive, the master
 * client sends a damage RPC once per second so every client applies the same passive tick. OnDeath
 * broadcasts RPC_OnDeath, which plays the death attack and effect on all clients; two seconds
 * later only the master damages nearby players and network-destroys the robot.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

public class RobotComponent : ArmouredComBase
{
    /// <summary>
    /// 机器人0的攻击点
    /// </summary>
    public Transform shotPoint_T;

    /// <summary>
    /// 玩家动画组件
    /// </summary>
    private Animator playerAni;

    /// <summary>
    /// 伤害作用计时器
    /// </summary>
    private float damageTimeCounter = 0f;

    public const string Method_RPC_AutoDamage = "RPC_AutoDamage";

    public const string Method_RPC_OnDeath = "RPC_OnDeath";

    /// <summary>
    /// 无人机被动造成伤害间隔
    /// </summary>
    private float damageRate = 1f;

    /// <summary>
    /// 无人机被动伤害数值
    /// </summary>
    private int damageNum = 5;

    private IEnumerator Start()
    {
        // belongPlayerID is filled in after spawn; a length of three or less counts as not yet
        // set, so the coroutine checks again every frame.
        while (belongPlayerID.Length <= 3)
        {
            yield return null;
        }
        SetRobotParent(belongPlayerID);
    }

    private void Update()
    {
        if (PhotonNetwork.IsMasterClient)
        {
            // Subtracting the rate keeps the remainder: at 1.02 s the counter drops to 0.02, so
            // ticks stay on a one-second cadence instead of drifting with frame length.
            damageTimeCounter += Time.deltaTime;
            if (damageTimeCounter > damageRate)
            {
                damageTimeCounter -= damageRate;
                // Only the master counts time; RpcTarget.All makes every client, the master
                // included, run RPC_AutoDamage.
                photonView.RPC(Method_RPC_AutoDamage, RpcTarget.All);
            }
        }

    }

    /// <summary>
    /// 设置机器人归属
    /// </summary>
    /// <param name="playerid"></param>
    private void SetRobotParent(string playerid)
    {
        // Stops any earlier attach loop so only one coroutine keeps waiting for the player.
        StopAllCoroutines();
        StartCoroutine(IE_SetRobotParent(playerid));
    }

    private IEnumerator IE_SetRobotParent(string playerID)
    {
        DebugGame.Log("设置机器人归属：" + playerID, DebugColor.Green);
        pc = RoomDataManager.instance.GetPlayerCtrl(playerID) as PlayerCtrl;

        // Checks once per frame until the room data can return the player's controller.
        while (pc == null)
        {
            yield return new WaitForEndOfFrame();
            pc = RoomDataManager.instance.GetPlayerCtrl(playerID) as PlayerCtrl;
            DebugGame.Log("机器人正在等待玩家预制体出现。。。", DebugColor.White);
        }

        // The owning player's client takes the view, and for an AI player the master client takes
        // it; for other remote players ownership is left unchanged.
        if (playerID == GameDataManager.PlayerID)
        {
            //本地玩家，权限自己拿
            photonView.TransferOwnership(PhotonNetwork.LocalPlayer);
        }
        else if (pc.isRobot == true)
        {
            //机器人，权限给房主
            photonView.TransferOwnership(PhotonNetwork.MasterClient);
        }

        var circle = GamePool.instance.GetGO("Boss_01_Up",true);
        circle.transform.position = new Vector3(pc.transform.position.x,0.12f,pc.transform.position.z);

        transform.SetParent(pc.transform);
        // Divides by the player's scale rate so the robot is not enlarged along with its new
        // parent; for example, a rate of 2 gives a local scale of 0.5.
        transform.localScale = Vector3.one * (1f / pc.ppData.playerScaleRate);

        transform.localPosition = new Vector3(0, -1.18f, 0);

        transform.SetAsFirstSibling();
        if (null != pc)
        {
            // Only the client that controls the player rebuilds its skills, AI config or skill
            // buttons.
            if (pc.photonView.IsMine)
            {
                pc.SkillComponent.Clear();
                if (pc.isRobot)
                {
                    pc.SetAIConfig(19);
                    pc.AI_Init();
                }
                else
                {
                    pc.SkillComponent.Init(pc, new string[] { "2000011", "2000012", "2000013", "2000014" });
                }
                PlayerButtonEventReg.instance.InitSkillButtonByRune(((PlayerCtrl.LocalPlayerInstance.SkillComponent) as SkillComponent_Normal).ActiveSkills.ToArray());
            }

            pc.characterController.radius = 1.2f;
            pc.beanCollector.radius = 2f;

            transform.rotation = pc.characterAni.transform.rotation;
            playerAni = pc.characterAni;
            // The player's own model is hidden and its animator, effect root and shot point are
            // redirected to the robot, so later player code drives the robot instead.
            playerAni.gameObject.SetActive(false);

            pc.characterAni = charAni;
            pc.effectObjInPlayerAni = gameObject;
            pc.bulletShotPoint_T = shotPoint_T;

            pc.AddArmouredCom(this);
        }
        else
        {
            Debug.LogError("机器人放错地方，已销毁");
            Destroy(gameObject);
        }
    }

    [PunRPC]
    private void RPC_AutoDamage()
    {
        // Every client applies the fixed tick of damageNum through the base OnDamage.
        OnDamage(damageNum);
    }

    /// <summary>
    /// 机器人死亡
    /// </summary>
    [PunRPC]
    private void RPC_OnDeath()
    {
        // Runs on every client: plays attack animation 3 and spawns the ground effect at the
        // robot's position.
        charAni.SetInteger("SkillNum", 3);
        charAni.SetTrigger("Attack");

        GameObject ProscenilumCircle = GamePool.instance.GetGO("Boss_01_Skill_003",true);
        ProscenilumCircle.transform.position = this.transform.position;
        StartCoroutine(IE_DelayDestroy());
    }

    public override void OnDeath()
    {
        base.OnDeath();
        // Base death logic runs locally first, then every client is told to play the death
        // sequence.
        photonView.RPC(Method_RPC_OnDeath, RpcTarget.All);
    }

    private IEnumerator IE_DelayDestroy()
    {
        yield return new WaitForSeconds(2);
        // All clients wait the two seconds, but only the master deals 100 damage to the players
        // returned within 3 units (passing the owner's ID) and destroys the object over the
        // network.
        if (PhotonNetwork.IsMasterClient)
        {
            List<CharacterBaseCtrl> nearPlayer = RoomDataManager.instance.GetNearPosPlayers(transform.position, 3f, false, belongPlayerID);
            for (int i = 0; i < nearPlayer.Count; i++)
            {
                nearPlayer[i].OnDamage(100, belongPlayerID, new List<SkillEffect>(), 0, null, 0f);
            }
            PhotonNetwork.Destroy(gameObject);
        }
    }
}
