/*
 * Variant of the lava-ground action whose candidates come from the warlock battle mode's reborn
 * plan, or from its next save plan when the reborn plan is empty, instead of every drop area. The
 * Action steps and RunToDestination are unchanged from the base.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionGoToSaveLand : AIActionGoLand
    {
        public AIActionGoToSaveLand(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {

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
        protected override void SearchLand()
        {
            // Both plans are read through the game mode cast with as to GameMode_WarlockBattle.
            var list = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetRebornPlan();
            if (list.Count == 0)
            {
                list = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetNextSavePlan();
            }

            _curLand = null;
            // Same squared cap as the base: ground about 100 units or more away is skipped, and
            // with no idle candidate the action finishes.
            float minDis = 9999;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (list[i].State == LavaGroundStateEnum.Idle)
                {
                    Vector3 dis = list[i].transform.position - _ctrl.transform.position;
                    dis.y = 0;
                    float Dis2 = Vector3.SqrMagnitude(dis);
                    if (Dis2 < minDis)
                    {
                        minDis = Dis2;
                        _curLand = list[i];
                    }
                }
            }
            if (_curLand == null)
            {
                Finish();
            }
        }

        public override void Finish()
        {
            // Unlike the base Finish, _curLand is left set, so a later Action call searches again
            // only if that ground is no longer Idle.
            _state = AiLogicState.Finished;
        }
    }
}
