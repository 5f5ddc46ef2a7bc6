/*
 * Group damage over time. While active it raises the owner's state counter at index 25. On Finish,
 * the master client damages each living player whose SideID equals the owner's and who stands
 * within effectDis of the owner. Each takes CeilToInt(_buffValue), credited to the shooter and the
 * attacker. The counter is lowered afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 群体持续伤害
    /// </summary>
    public class BuffGroupDot : BuffBase
    {
        public BuffGroupDot() {
        }

        public override void StartLogic()
        {
            _owner.playerStateNum[25]++;
            base.StartLogic();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
        }

        public override void Finish()
        {
            base.Finish();
            if (PhotonNetwork.IsMasterClient)
            {
                List<PlayerPrivateData> allPlayers = RoomDataManager.instance.GetAllPlayerData();
                int length = allPlayers.Count;
                for (int i = 0; i < length; i++)
                {
                    CharacterBaseCtrl playerCtrl = allPlayers[i].BaseCtrl;
                    // Skips players with no controller, dead players and players on another side.
                    if (playerCtrl == null || playerCtrl.HasDead==true || playerCtrl.SideID != _owner.SideID)
                        continue;
                    // Compares squared distances to avoid a square root. effectDis 3 means dis <=
                    // 9.
                    float dis = Vector3.SqrMagnitude(_owner.transform.position - playerCtrl.transform.position);
                    // _atker must be non-null because its transform is passed to OnDamage.
                    if (dis <= _info.effectDis * _info.effectDis && _atker!=null)
                    {
                        playerCtrl.OnDamage(Mathf.CeilToInt(_buffValue), _info.shoterID, new List<SkillEffect>(), 0, _atker.transform);
                    }
                }
            }
            _owner.playerStateNum[25]--;
        }


    }
}
