/*
 * Wandering action: each time a random timer of up to 2 seconds runs out it picks a destination
 * and moves the bot there. In the two lava room types the destination is a random idle lava
 * ground, otherwise a random navmesh point within the configured radius of the bot. Finish only
 * re-arms a flag, so the action never reports Finished by itself.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.AI;

namespace AI
{
    public class AIActionSaunter : AIActionBase
    {
        private float _time = 0;
        private float _radius;
        private bool _gotoNextPoint = true;



        public AIActionSaunter(CharacterBaseCtrl ctrl, string param, int interrupt, string interruptParam) : base(ctrl, param, interrupt, interruptParam)
        {
            string[] strs = CommonFunction.ParseString(param);
            // The first parameter field is the wander radius in world units; it scales the random
            // offset and also bounds the navmesh search.
            _radius = float.Parse(strs[0]);
        }
        public override void Action()
        {
            GotoPoint();
        }
        private void GotoPoint()
        {
            // A new goal is sent each time the timer runs out, whether or not the previous move
            // has called Finish.
            if (Time.time > _time)
            {
                Vector3 point = RandomNavmeshLocation();
                _ctrl.AiMoveComponent.Move(point, 0, Finish);
                // The next pick comes 0 to 2 seconds later.
                _time = UnityEngine.Random.Range(0.0f, 2f) + Time.time;
                _gotoNextPoint = false;
            }
        }

        /// <summary>
        /// 如果是岩浆模式取岩浆随意点，反之则为AI随意点。
        /// </summary>
        public Vector3 RandomNavmeshLocation()
        {
            Vector3 point = _ctrl.transform.position;
            // Only these two room types use lava ground; every other room wanders freely within
            // the radius.
            if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight)
            {
                // With no instance the result stays the bot's own position.
                if (MyGameMgr_Extensions_Normal.instance != null)
                {
                    WarLockScene warlockScene = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>();
                    if (warlockScene != null)
                    {
                        int count = warlockScene.DropAreaList.Count;
                        // Collects only ground in the Idle state, so the bot is never sent to
                        // ground in any other state.
                        List<LavaGround> idleGround = new List<LavaGround>();
                        for (int i = 0; i < count; i++)
                        {
                            if (warlockScene.DropAreaList[i].State == LavaGroundStateEnum.Idle)
                            {
                                idleGround.Add(warlockScene.DropAreaList[i]);
                            }
                        }
                        if (idleGround.Count > 0)
                        {
                            LavaGround land = idleGround[UnityEngine.Random.Range(0, idleGround.Count)];
                            NavMeshHit hit;
                            // Samples from height 1.4 within 4 units; on failure the result stays
                            // the bot's own position.
                            if (NavMesh.SamplePosition(new Vector3(land.Vec.position.x, 1.4f, land.Vec.position.z), out hit, 4, 1))
                            {
                                point = hit.position;
                            }
                        }
                        else
                        {
                            // With no idle ground left the bot falls back to a free wander.
                            point = Saunter();
                        }
                    }
                    else
                    {
                        point = Saunter();
                    }
                }
            }
            else
            {
                point = Saunter();
            }
            return point;
        }



        public override void Finish()
        {
            _gotoNextPoint = true;
        }

        private Vector3 Saunter()
        {
            Vector3 point = _ctrl.transform.position;
            // insideUnitSphere scaled by the radius with y zeroed gives a horizontal offset no
            // longer than the radius; e.g. radius 5 puts the probe within 5 units of the bot, and
            // the navmesh is then searched up to 5 more units from there.
            Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * _radius;
            randomDirection.y = 0;
            randomDirection += _ctrl.transform.position;
            NavMeshHit hit;
            if (NavMesh.SamplePosition(randomDirection, out hit, _radius, 1))
            {
                point = hit.position;
            }
            // The bot's own position when sampling fails, so the bot stays where it is.
            return point;
        }
    }
}
