/*
 * Action that, while the bot stands in an unsafe area, sends it to the nearest idle lava ground,
 * and finishes once it is out of the unsafe area, the move calls Finish or no idle ground remains.
 * Action searches again only when there is no target or the target has left the Idle state, so a
 * move under way is not restarted on every call. Without a WarLockScene on the game manager it
 * finishes at once.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionGoLand : AIActionBase
    {
        protected LavaGround _curLand;
        protected WarLockScene _warlockScene;

        public AIActionGoLand(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
            if (MyGameMgr_Extensions_Normal.instance != null)
            {
                _warlockScene = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>();
            }
        }
        public override void Action()
        {
            if (_warlockScene != null)
            {
                if (_curLand == null || _curLand.State != LavaGroundStateEnum.Idle)
                {
                    SearchLand();
                    RunToDestination();
                }
            }
            else
            {
                Finish();
            }
        }
        protected virtual void SearchLand()
        {
            _curLand = null;
            // Squared distance cap, so ground about 100 units or more away is ignored.
            float minDis = 9999;
            int count = _warlockScene.DropAreaList.Count;
            for (int i = 0; i < count; i++)
            {
                if (_warlockScene.DropAreaList[i].State == LavaGroundStateEnum.Idle)
                {
                    Vector3 dis = _warlockScene.DropAreaList[i].transform.position - _ctrl.transform.position;
                    dis.y = 0;
                    float Dis2 = Vector3.SqrMagnitude(dis);
                    if (Dis2 < minDis)
                    {
                        minDis = Dis2;
                        _curLand = _warlockScene.DropAreaList[i];
                    }
                }
            }
            if (_curLand == null)
            {
                Finish();
            }
        }
        protected void RunToDestination()
        {
            if (_curLand == null)
            {
                return;
            }
            // Being out of the unsafe area counts as done, even with a ground already chosen.
            if (!_ctrl.InUnsafeArea)
            {
                Finish();
                return;
            }
            // Hold marks the move as under way until Finish sets Finished.
            _state = AiLogicState.Hold;
            // The goal lands anywhere in a 4 by 4 square around the ground's point, e.g. offsets
            // 1.5 and -0.5 move it right 1.5 and back 0.5.
            float Xoffset = UnityEngine.Random.Range(-2f, 2f);
            float Zoffset = UnityEngine.Random.Range(-2f, 2f);
            NavMeshHit hit;
            if (NavMesh.SamplePosition(new Vector3(_curLand.Vec.position.x + Xoffset, _ctrl.transform.position.y, _curLand.Vec.position.z + Zoffset), out hit, 5, 1))
            {
                _ctrl.AiMoveComponent.Move(hit.position, 0.5f, Finish);
            }
            else
            {
                // Clearing the ground makes the next Action call search again.
                _curLand = null;
            }
        }

        public override void Finish()
        {
            _curLand = null;
            _state = AiLogicState.Finished;
        }
    }
}
