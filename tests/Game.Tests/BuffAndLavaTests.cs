/*
 * Tests a LavaRank battle round started from the menu: lava damage, tile pickups, skill buffs, the
 * portal, capturable and automatic scene items, beans and the dead line. Each test works on the
 * local hero, moving it by setting its transform directly and advancing simulated time with Host
 * frames or RunFor. SendBuff sends an effect through Base_RPC_BuffAdd as a skill would, keyed by
 * skill id and effect type. TileUnder picks the drop-area tile closest to the hero so a test can
 * sink it or spawn pickups on it.
 */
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
            // The round must already be in its Start state before any test touches the heroes.
            Assert.Equal(GameModeBase.ModeState.Start, GameModeManager.Instance.GameMode.ModeState1);
            return PlayerCtrl.LocalPlayerInstance;
        }

        /// <summary>The skill path: an effect as a skill sends it to its target.</summary>
        static void SendBuff(PlayerCtrl target, SkillEffectType type, float value, float time, int cap)
        {
            // The RPC key is the skill id plus the effect type's integer. Repeated sends of one
            // type therefore share a key and stack on a single buff, which the stacking test
            // checks.
            SkillEffect se = new SkillEffect { skillId = "1001", shoterID = "", FxName = "", effectType = type, effectValue = value, effectTime = time, effectInterval = -1, SuperpositionMax = cap, buffProbability = 100 };
            target.Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, JsonUtilityPlus.ToStringForJS(se.ToJson()));
        }

        /// <summary>The tile the hero stands on.</summary>
        static LavaGround TileUnder(PlayerCtrl hero)
        {
            Vector3 p = hero.transform.position;
            // Distance is measured in x and z only, so a tile sunk far below the hero is still
            // found as the one under it. First throws if the scene has no tiles.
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
            // Sinking the tile to -7.5 and setting the hero at -0.4 puts the hero in the lava.
            tile.transform.position = new Vector3(at.x, -7.5f, at.z);
            hero.transform.position = new Vector3(at.x, -0.4f, at.z);
            float max = hero.ppData.playerMaxHealth;
            Host.Frames(1);
            // Worked example: with a maximum health of 1000, the three ticks take at least 10, 20
            // and 30 health, one per 0.27 s.
            for (int i = 0; i < 3; i++)
            {
                int h = hero.Health;
                Host.RunFor(0.27f);
                // each tick burns one more hundredth of the maximum health (robots' hits may come on top)
                Assert.True(h - hero.Health >= Mathf.FloorToInt((i + 1) * 0.01f * max));
            }
            Assert.True(hero.InUnsafeArea);
            Assert.True(hero.LavaDamageCount >= 4);

            // Restoring the tile and lifting the hero onto it ends the lava: the unsafe flag
            // clears and the damage count resets to zero.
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
            // The tile is registered in the mode's pickup list under its AreaId, so taking the
            // pickup can remove it from there.
            mode.allBuffDataList[tile.AreaId] = tile;
            tile.CreateBuffObjNew(1);
            Host.Frames(2);

            // Pickup type 1 on the hero's tile gives +0.3 skill damage at once. The pickup leaves
            // the list and its effect object is destroyed.
            Assert.Equal(damage + 0.3f, hero.TotalAddition.Add.SkillDamagePer, 3);
            Assert.False(mode.allBuffDataList.ContainsKey(tile.AreaId));
            // == is used instead of Assert.Null because Unity's overloaded equality reports a
            // destroyed object as null.
            Assert.True(tile.objBuffFx == null);
            Host.RunFor(10.5f);
            // After 10.5 s the pickup's bonus has worn off.
            Assert.Equal(damage, hero.TotalAddition.Add.SkillDamagePer, 3);
        }

        [Fact]
        public void AStatBuffFromASkillStacksToItsCapAndComesOffAtItsEnd()
        {
            PlayerCtrl hero = StartRound();
            float damage = hero.TotalAddition.Add.SkillDamagePer;
            for (int i = 0; i < 4; i++)
            {
                // Four sends of +0.1 with a cap of 3 stacks add only 0.3 and leave a single buff
                // entry.
                SendBuff(hero, SkillEffectType.SkillDamageUp, 0.1f, 1f, 3);
            }
            Host.Frames(1);
            Assert.Equal(damage + 0.3f, hero.TotalAddition.Add.SkillDamagePer, 3);
            Assert.Single(hero.BuffManager.List, b => b.Info.effectType == SkillEffectType.SkillDamageUp);

            // 1.2 s is past the buff's 1 s duration, so the bonus and the buff are both gone.
            Host.RunFor(1.2f);
            Assert.Equal(damage, hero.TotalAddition.Add.SkillDamagePer, 3);
            Assert.False(hero.BuffManager.IsBuffExistByType(SkillEffectType.SkillDamageUp));
        }

        [Fact]
        public void SilenceSetsItsSlotAndLocksTheLocalSkillButtonsWhileItLasts()
        {
            PlayerCtrl hero = StartRound();
            // Silence sets the hero's Silent slot to 1 and the local input's silence flag until
            // its one second ends.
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
            // Single throws unless the scene holds exactly one portal.
            ChronosphereSystem portal = Host.All<ChronosphereSystem>().Single();
            hero.transform.position = portal.transform.position;
            // After 1.5 s on the portal the hero has not moved yet. By 2.5 s it stands within 1.5
            // of the first target's x.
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
            // The cooldown is set to 5 before the capture so the timing of the rest of the test is
            // known.
            fire.sceneItemData.sceneItemCD = 5f;
            Assert.True(fire.sceneItemReady);

            // An Init capture by the hero is sent to everyone. The item goes off and records its 5
            // s cooldown; it is still not ready at 4 s and ready again by 5.5 s.
            GameMaster.instance.photonView.RPC(SceneItemSystemBase.Method_RPC_SceneItemCapture, RpcTarget.All, key, (int)SceneItemCaptureType.Init, hero.OwnerID, 0);
            Host.Frames(1);
            Assert.False(fire.sceneItemReady);
            Assert.Equal(5f, GameMaster.instance.SceneItemCD_Dict[key], 1);

            Host.RunFor(4f);
            Assert.False(fire.sceneItemReady);
            Host.RunFor(1.5f);
            Assert.True(fire.sceneItemReady);
        }

        /// <summary>The bar over the tower the local hero stands on (a tap on it opens the tower).</summary>
        static GameObject TowerBar(PlayerCtrl hero, SceneItemSystemBase tower)
        {
            // Standing on the tower for two frames brings up its bar. The bar is found by a name
            // built from the bar type and the scene item key.
            hero.transform.position = tower.transform.position;
            Host.Frames(2);
            return GameObject.Find("SliderBar_" + tower.barType + "_" + tower.sceneItemData.SceneItemKey);
        }

        [Fact]
        public void AHeroOnTheNeedleTowerPaysACrystalThroughItsBarAndTheTowerShootsTheOthers()
        {
            PlayerCtrl hero = StartRound();
            SceneItem_Dark tower = Host.All<SceneItem_Dark>().Single();
            // One crystal is the price. After the tap the crystal is spent and the tower is no
            // longer ready.
            hero.AddCrystalNum(1);
            Assert.True(HostInput.Click(TowerBar(hero, tower)));
            Assert.Equal(0, hero.playerCrystalNum);
            Assert.False(tower.sceneItemReady);
            Host.Frames(1);
            Assert.Null(GameObject.Find("SliderBar_ColorfulOpen_1"));

            Host.RunFor(2f);
            // Some robot's damage list holds the hero's id, so the tower's shots count as the
            // hero's.
            Assert.Contains(Host.All<PlayerCtrl>(), p => p.isRobot && p.ppData.DamageList.ContainsKey(hero.OwnerID));
        }

        [Fact]
        public void WithoutACrystalTheTowerBarStaysAndTheTowerStaysReady()
        {
            PlayerCtrl hero = StartRound();
            SceneItem_Ice tower = Host.All<SceneItem_Ice>().Single();
            GameObject bar = TowerBar(hero, tower);
            // With no crystal the tap does nothing: the tower stays ready and the bar remains.
            Assert.True(HostInput.Click(bar));
            Assert.True(tower.sceneItemReady);
            Assert.NotNull(GameObject.Find(bar.name));

            // leaving takes the bar away
            hero.transform.position = tower.transform.position + new Vector3(0f, 0f, 4f);
            Host.Frames(2);
            Assert.Null(GameObject.Find(bar.name));
        }

        [Fact]
        public void TheFireTrapGoesOffByItselfEachCooldownAndBurnsWhoStandsInItsJet()
        {
            PlayerCtrl hero = StartRound();
            SceneItem_FireAuto trap = Host.All<SceneItem_FireAuto>().Single();
            Vector3 at = trap.transform.position;
            while (trap.autoActive_T.gameObject.activeSelf) Host.Frame();
            hero.transform.position = new Vector3(at.x, 0.95f, at.z + 6f);
            while (!trap.autoActive_T.gameObject.activeSelf) Host.Frame();
            int h = hero.Health;
            Host.Frames(2);
            // Two frames in the jet must cost at least 15 health.
            Assert.True(h - hero.Health >= 15, "took " + (h - hero.Health));
            // Once activeTime has passed the jet is off, and its recorded cooldown lies between 0
            // and the item's cooldown.
            Host.RunFor(trap.activeTime + 0.1f);
            Assert.False(trap.autoActive_T.gameObject.activeSelf);
            Assert.InRange(GameMaster.instance.SceneItemCD_Dict[trap.sceneItemData.SceneItemKey], 0f, trap.sceneItemData.sceneItemCD);
        }

        [Fact]
        public void ThunderStrikesTheHeroThatEnteredItsZoneWhereverItGoes()
        {
            PlayerCtrl hero = StartRound();
            ItemTrigger_Thunder zone = Host.All<ItemTrigger_Thunder>().Single();
            // Entering the zone marks the hero. Moving 8 units away in x then shows that the
            // strike follows the hero's new position.
            hero.transform.position = zone.transform.position;
            Host.Frames(2);
            Vector3 away = new Vector3(zone.transform.position.x - 8f, 0.95f, zone.transform.position.z);
            hero.transform.position = away;
            int h = hero.Health;
            Host.RunFor(0.55f);
            GameObject strike = GameObject.Find(WeaponPoolType.SKILL_THUNDER_PUNISH.ToString());
            Assert.Equal(away.x, strike.transform.position.x, 1);
            Assert.True(hero.Health < h);
        }

        [Fact]
        public void SkillHitsBreakTheTreasureBoxWhichClosesForItsCooldown()
        {
            PlayerCtrl hero = StartRound();
            SceneItem_HitBox box = Host.All<SceneItem_HitBox>().Single();
            Vector3 at = box.transform.position - new Vector3(3f, 0f, 0f);
            // The hero hits the box once a second, hpMax times in all, from 3 units to its left
            // using skill "3002" aimed at it. The box must stay ready until the last hit.
            for (int i = 0; i < box.hpMax; i++)
            {
                Assert.True(box.sceneItemReady);
                hero.transform.position = at;
                hero.SkillComponent.UseSkill("3002", new SkillTarget(new Vector3(0f, 90f, 0f), box.transform.position, "0", SkillTargetEnum.Enemy, false));
                Host.RunFor(1f);
            }
            // The broken box is not ready, its collider is off and its cooldown is running.
            Assert.False(box.sceneItemReady);
            Assert.False(box.GetComponent<Collider>().enabled);
            Assert.True(GameMaster.instance.SceneItemCD_Dict[box.sceneItemData.SceneItemKey] > 0f);
        }

        [Fact]
        public void ABeanFliesToTheHeroThatPassesAndGivesItsExpWithAPopup()
        {
            PlayerCtrl hero = StartRound();
            int exp = hero.ppData.PlayerExp;
            // A bean at the hero's own position is collected within a second: it leaves the bean
            // dictionary, the hero gains exp and a "+1" popup appears.
            MyGameManager.Instance.CreateBeanForPosition(hero.transform.position, BuildingPoolType.BEAN_1, false);
            Assert.Single(MyGameManager.Instance.AllBeansPosDic_public);
            Host.RunFor(1f);
            Assert.Empty(MyGameManager.Instance.AllBeansPosDic_public);
            Assert.True(hero.ppData.PlayerExp > exp);
            Assert.Equal("+1", hero.GetComponentInChildren<OnDestory>().text.text);
        }

        [Fact]
        public void ACrystalKeyBeanGivesTheHeroACrystal()
        {
            PlayerCtrl hero = StartRound();
            // The crystal-key bean raises the hero's crystal count to exactly 1.
            MyGameManager.Instance.CreateBeanForPosition(hero.transform.position, BuildingPoolType.BEAN_6_CrystalKey, false);
            Host.RunFor(1f);
            Assert.Equal(1, hero.playerCrystalNum);
        }

        [Fact]
        public void TheSlowingGroundHalvesTheSpeedOfTheHeroOnItUntilItStepsOff()
        {
            PlayerCtrl hero = StartRound();
            LavaGround tile = TileUnder(hero);
            float speed = hero.MoveSpeed;
            // Pickup type 3 makes the tile slowing ground. On it the hero's speed falls below 60%
            // of its earlier value and the Slow slot is 1.
            tile.CreateBuffObjNew(3);
            Host.Frames(2);
            Assert.True(hero.MoveSpeed < speed * 0.6f);
            Assert.Equal(1, hero.playerStateNum[(int)PlayerState.Slow]);

            // Stepping 6 units off along z restores the exact speed and clears the Slow slot.
            hero.transform.position += new Vector3(0f, 0f, 6f);
            Host.Frames(2);
            Assert.Equal(speed, hero.MoveSpeed, 3);
            Assert.Equal(0, hero.playerStateNum[(int)PlayerState.Slow]);
        }

        [Fact]
        public void AHeroPastTheDeadLineDies()
        {
            PlayerCtrl hero = StartRound();
            // Single throws unless there is exactly one dead line; two frames on it kill the hero.
            hero.transform.position = Host.All<LavaDeadLine>().Single().transform.position;
            Host.Frames(2);
            Assert.True(hero.HasDead);
        }
    }
}
