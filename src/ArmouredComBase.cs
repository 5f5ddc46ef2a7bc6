/*
 * Tracks a networked armour component's health, sending health and the owning player ID through
 * the Photon stream and applying damage. OnDamage clamps health. When health reaches zero, only
 * the master client runs OnDeath, sends RPC_GetCharacterAni to all clients through the linked
 * PlayerCtrl, and takes ownership of this view.
 */
using UnityEngine;
using Photon.Pun;

/// <summary>
/// 技能装甲组件基类
/// </summary>
public class ArmouredComBase : Photon.Pun.MonoBehaviourPunCallbacks, Photon.Pun.IPunObservable
{
	//  PlayerCtrl 脚本句柄  
	[HideInInspector]
	public PlayerCtrl pc;
	//    animator组件
	public Animator charAni;
	protected int health = 300;
	public int maxHealth=300;
	[HideInInspector] 
	public string belongPlayerID = "0";
	public int Health {get{return this.health;}}
	//网络数据协议体
	public void OnPhotonSerializeView(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
	{
		//发送数据
		if(stream.IsWriting){
			//我自己的视角 把自己的数据发送出去
			stream.SendNext(this.health);
			stream.SendNext(this.belongPlayerID);
		}else{
			//别人的视角
			this.health=(int)stream.ReceiveNext();
			// Values are read back in the order they were written: health first, then
			// belongPlayerID.
			this.belongPlayerID=(string)stream.ReceiveNext();
		}

	}
	//伤害计算
	public void OnDamage(int damage)
	{
		//如果已经气血为0 了 不执行下面的代码
		if(this.health<=0){
			return;
		}

		// Clamp keeps health within 0..maxHealth. For example, 300 - 120 gives 180 and 300 - 500
		// gives 0. A negative damage heals, but never above maxHealth.
		this.health=Mathf.Clamp(this.health-damage,0,this.maxHealth);  
		//判断容量是不是不够了
		if(this.health<=0){
			if (PhotonNetwork.IsMasterClient)
			{
                OnDeath();
                pc.photonView.RPC("RPC_GetCharacterAni", RpcTarget.All);
				//  所有权转移到 操作者账号
                base.photonView.TransferOwnership(PhotonNetwork.LocalPlayer);
            }
        }
	}

    public virtual void OnDeath()
    {
    }
}
