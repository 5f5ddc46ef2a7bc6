using System.Linq;
using Photon.Pun;
using SkillTrigger.Buff;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class BuffAndLavaTests : EngineTest
    {
        /// <summary>A LavaRank round from the menu, run until the floor's first pickups are out; the local hero.</summary>
        static PlayerCtrl StartRound()
        {
            BattleTests.StartRoundFromMenu();
            Assert.Equal(GameModeBase.ModeState.Start, GameModeManager.Instance.GameMode.ModeState1);
            return PlayerCtrl.LocalPlayerInstance;
        }

        /// <summary>The skill path: an effect as a skill sends it to its target.</summary>
        static void SendBuff(PlayerCtrl target, SkillEffectType type, float value, float time, int cap)
        {
            SkillEffect se = new SkillEffect { skillId = "1001", shoterID = "", FxName = "", effectType = type, effectValue = value, effectTime = time, effectInterval = -1, SuperpositionMax = cap, buffProbability = 100 };
            target.Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, JsonUtilityPlus.ToStringForJS(se.ToJson()));
        }

        /// <summary>The tile the hero stands on.</summary>
        static LavaGround TileUnder(PlayerCtrl hero)
        {
            Vector3 p = hero.transform.position;
            return MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList
                .OrderBy(t => new Vector2(t.transform.position.x - p.x, t.transform.position.z - p.z).sqrMagnitude).First();
        }

        [Fact]
        public void LavaHurtsMoreEachTickUntilTheHeroLeaves()
        {
            PlayerCtrl hero = StartRound();
            // the hero's tile sinks until the hero stands knee-deep in the lava
            LavaGround tile = TileUnder(hero);
            Vector3 at = tile.transform.position;
            tile.transform.position = new Vector3(at.x, -7.5f, at.z);
            hero.transform.position = new Vector3(at.x, -0.4f, at.z);
            float max = hero.ppData.playerMaxHealth;
            Host.Frames(1);
            for (int i = 0; i < 3; i++)
            {
                int h = hero.Health;
                Host.RunFor(0.27f);
                // each tick burns one more hundredth of the maximum health (robots' hits may come on top)
                Assert.True(h - hero.Health >= Mathf.FloorToInt((i + 1) * 0.01f * max));
            }
            Assert.True(hero.InUnsafeArea);
            Assert.True(hero.LavaDamageCount >= 4);

            tile.transform.position = at;
            hero.transform.position = new Vector3(at.x, 1.1f, at.z);
            Host.Frames(2);
            Assert.False(hero.InUnsafeArea);
            Assert.Equal(0, hero.LavaDamageCount);
        }

        [Fact]
        public void ATilePickupGoesToTheHeroThatTouchesItAndDisappears()
        {
            PlayerCtrl hero = StartRound();
            LavaGround tile = TileUnder(hero);
            GameMode_WarlockBattle mode = (GameMode_WarlockBattle)GameModeManager.Instance.GameMode;
            float damage = hero.TotalAddition.Add.SkillDamagePer;
            mode.allBuffDataList[tile.AreaId] = tile;
            tile.CreateBuffObjNew(1);
            Host.Frames(2);

            Assert.Equal(damage + 0.3f, hero.TotalAddition.Add.SkillDamagePer, 3);
            Assert.False(mode.allBuffDataList.ContainsKey(tile.AreaId));
            Assert.True(tile.objBuffFx == null);
            Host.RunFor(10.5f);
            Assert.Equal(damage, hero.TotalAddition.Add.SkillDamagePer, 3);
        }

        [Fact]
        public void AStatBuffFromASkillStacksToItsCapAndComesOffAtItsEnd()
        {
            PlayerCtrl hero = StartRound();
            float damage = hero.TotalAddition.Add.SkillDamagePer;
            for (int i = 0; i < 4; i++)
            {
                SendBuff(hero, SkillEffectType.SkillDamageUp, 0.1f, 1f, 3);
            }
            Host.Frames(1);
            Assert.Equal(damage + 0.3f, hero.TotalAddition.Add.SkillDamagePer, 3);
            Assert.Single(hero.BuffManager.List, b => b.Info.effectType == SkillEffectType.SkillDamageUp);

            Host.RunFor(1.2f);
            Assert.Equal(damage, hero.TotalAddition.Add.SkillDamagePer, 3);
            Assert.False(hero.BuffManager.IsBuffExistByType(SkillEffectType.SkillDamageUp));
        }

        [Fact]
        public void SilenceSetsItsSlotAndLocksTheLocalSkillButtonsWhileItLasts()
        {
            PlayerCtrl hero = StartRound();
            SendBuff(hero, SkillEffectType.Silent, 0f, 1f, 0);
            Host.Frames(1);
            Assert.Equal(1, hero.playerStateNum[(int)PlayerState.Silent]);
            Assert.True(PlayerButtonEventReg.instance.inSilence);

            Host.RunFor(1.2f);
            Assert.Equal(0, hero.playerStateNum[(int)PlayerState.Silent]);
            Assert.False(PlayerButtonEventReg.instance.inSilence);
        }

        [Fact]
        public void ThePortalMovesAHeroThatStaysOnItTwoSeconds()
        {
            PlayerCtrl hero = StartRound();
            ChronosphereSystem portal = Host.All<ChronosphereSystem>().Single();
            hero.transform.position = portal.transform.position;
            Host.RunFor(1.5f);
            Assert.Equal(0f, hero.transform.position.x, 1);
            Host.RunFor(1f);
            float target = portal.targetPosList[0].position.x;
            Assert.InRange(hero.transform.position.x, target - 1.5f, target + 1.5f);
        }

        [Fact]
        public void ACapturedSceneItemGoesOffOnceAndWaitsItsCooldown()
        {
            PlayerCtrl hero = StartRound();
            SceneItem_Fire fire = Host.All<SceneItem_Fire>().Single();
            int key = fire.sceneItemData.SceneItemKey;
            fire.sceneItemData.sceneItemCD = 5f;
            Assert.True(fire.sceneItemReady);

            GameMaster.instance.photonView.RPC(SceneItemSystemBase.Method_RPC_SceneItemCapture, RpcTarget.All, key, (int)SceneItemCaptureType.Init, hero.OwnerID, 0);
            Host.Frames(1);
            Assert.False(fire.sceneItemReady);
            Assert.Equal(5f, GameMaster.instance.SceneItemCD_Dict[key], 1);

            Host.RunFor(4f);
            Assert.False(fire.sceneItemReady);
            Host.RunFor(1.5f);
            Assert.True(fire.sceneItemReady);
        }
    }
}
