/*
 * Tests buffs, timed states, hauls and other effects on heroes and robots in a LavaRank round.
 * Send builds a SkillEffect with optional cap, tick interval, shooter, distance and target
 * position. Robot(i) picks the i-th living robot ordered by OwnerID, so an index names the same
 * robot throughout a test while none dies. Effects are observed through the hero's addition
 * totals, its playerStateNum slots, its buff list and its health.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using SkillTrigger;
using SkillTrigger.Buff;
using UnityEngine;
using Xunit;
using State = SkillTrigger.Buff.PlayerState.Type;

namespace Game.Tests
{
    /// <summary>Buffs as a skill sends them (Base_RPC_BuffAdd with "skillId_type" and the effect's JSON), in a LavaRank round.</summary>
    public class BuffTests : EngineTest
    {
        /// <summary>A LavaRank round from the menu; the robots lose their skills, so only the test's buffs reach the heroes.</summary>
        static PlayerCtrl StartRound()
        {
            BattleTests.StartRoundFromMenu();
            foreach (PlayerCtrl robot in Host.All<PlayerCtrl>().Where(p => p.isRobot)) robot.SkillComponent.Clear();
            return PlayerCtrl.LocalPlayerInstance;
        }

        static void Send(CharacterBaseCtrl target, SkillEffectType type, float value, float time, int cap = 0, float interval = -1, string shooter = "", float dis = 0, Vector3 pos = default)
        {
            // An interval of -1 is used for effects that do not tick, and the target position
            // defaults to the origin. As in the other buff tests, the key ties repeated sends of
            // one type to one buff.
            SkillEffect se = new SkillEffect { skillId = "1001", shoterID = shooter, FxName = "", effectType = type, effectValue = value, effectTime = time, effectInterval = interval, SuperpositionMax = cap, buffProbability = 100, effectDis = dis, targetPos = pos };
            target.Base_RPC_BuffAdd(RpcTarget.All, se.skillId + "_" + (int)se.effectType, JsonUtilityPlus.ToStringForJS(se.ToJson()));
        }

        static PlayerCtrl Robot(int i)
        {
            // ElementAt throws when fewer than i + 1 robots are alive.
            return Host.All<PlayerCtrl>().Where(p => p.isRobot && !p.HasDead).OrderBy(p => p.OwnerID).ElementAt(i);
        }

        [Fact]
        public void StatBuffsChangeTheTotalWhileTheyLastStackToTheirCapAndComeOff()
        {
            PlayerCtrl hero = StartRound();
            BufferAddition total = hero.TotalAddition.Add;
            // Each stat type maps to a getter that reads the shared total when called, so the
            // getters see the changes buffs make later.
            Dictionary<SkillEffectType, Func<float>> stats = new Dictionary<SkillEffectType, Func<float>>
            {
                { SkillEffectType.SkillDamageUp, () => total.SkillDamagePer }, { SkillEffectType.SkillCriticalUp, () => total.SkillCriticalPer },
                { SkillEffectType.SkillCdCoolDownUp, () => total.SkillCd }, { SkillEffectType.DamageReduction, () => total.DamageReductionValue },
                { SkillEffectType.BeDamageInCrease, () => total.BeDamageInCreaseValue }, { SkillEffectType.ReflectDamage, () => total.ReflectDamage },
                { SkillEffectType.SuckBlood, () => total.SuckBlood }, { SkillEffectType.MaxHealthUp, () => total.PlayerHpPer },
                { SkillEffectType.ExpSpeedUp, () => total.ExpSpeed }, { SkillEffectType.FxScale, () => total.AddSkillSize },
                { SkillEffectType.SkillDamageAdditionByHealth, () => total.DamageByHealth }, { SkillEffectType.SkillDamageAdditionByDebuff, () => total.DamageByDebuff },
            };
            // A snapshot of every stat before any buff is sent, used to compare against later.
            Dictionary<SkillEffectType, float> before = stats.ToDictionary(s => s.Key, s => s.Value());
            int maxHealth = hero.ppData.playerMaxHealth;
            foreach (SkillEffectType type in stats.Keys)
            {
                // three hits of a buff capped at two stacks
                for (int i = 0; i < 3; i++) Send(hero, type, 0.1f, 1f, 2);
            }
            // Three +0.1 hits capped at two stacks give +0.2 for each type, with one buff entry
            // per type: 12 in all.
            foreach (SkillEffectType type in stats.Keys) Assert.Equal(before[type] + 0.2f, stats[type](), 3);
            Assert.Equal(12, hero.BuffManager.List.Count(b => stats.ContainsKey(b.Info.effectType)));
            Assert.True(hero.ppData.playerMaxHealth > maxHealth);

            // After 1.1 s every 1 s buff has ended, so each stat and the maximum health return to
            // their snapshot values.
            Host.RunFor(1.1f);
            foreach (SkillEffectType type in stats.Keys) Assert.Equal(before[type], stats[type](), 3);
            Assert.Equal(maxHealth, hero.ppData.playerMaxHealth);

            // 60 damage leaves a missing share of health for blood rage to read.
            hero.OnDamage(60, Robot(0).OwnerID, new List<SkillEffect>(), 0);
            // blood rage: at each tick, skill damage grows with the missing share of health; a second hit stacks on it
            int errors = Host.Exceptions.Count;
            Send(hero, SkillEffectType.BloodRage, 0.01f, 1f, 2, 0.1f);
            Send(hero, SkillEffectType.BloodRage, 0.01f, 1f, 2, 0.1f);
            Assert.Equal(errors, Host.Exceptions.Count);
            Host.RunFor(0.15f);
            // Worked example: with 940 of 1000 health the missing share is 0.06, so skill damage
            // is about the snapshot plus 0.06, compared to one decimal place.
            Assert.Equal(before[SkillEffectType.SkillDamageUp] + (hero.maxHealth - hero.Health) / (float)hero.maxHealth, total.SkillDamagePer, 1);
            Host.RunFor(1f);
            // Once blood rage has ended, skill damage returns to its snapshot.
            Assert.Equal(before[SkillEffectType.SkillDamageUp], total.SkillDamagePer, 3);
        }

        [Fact]
        public void TimedStatesHoldTheirSlotWhileTheyLastAndClearAtTheEnd()
        {
            PlayerCtrl hero = StartRound();
            // debuffs first: immunity and invincibility refuse the debuffs sent after them
            Dictionary<SkillEffectType, State> states = new Dictionary<SkillEffectType, State>
            {
                { SkillEffectType.Freeze, State.BanSkill }, { SkillEffectType.STOP, State.ForbidAttack }, { SkillEffectType.Stun, State.Stun },
                { SkillEffectType.Silent, State.NormalSkillCanNotUse }, { SkillEffectType.Invisible, State.CanNotBeLock }, { SkillEffectType.Imprison, State.StateImprisoned },
                { SkillEffectType.HideSkin, State.InvisibleRole }, { SkillEffectType.Jump, State.StateLeaped }, { SkillEffectType.Shield, State.BeInvincible },
                { SkillEffectType.Invincible, State.BeInvincibleAndSuckBlood }, { SkillEffectType.ImmuneDeBuff, State.ImmuneControl },
            };
            // Every state buff lasts 1 s. The poison sent afterwards is refused by the immunity
            // already in place, so no Poison buff exists.
            foreach (SkillEffectType type in states.Keys) Send(hero, type, 0f, 1f);
            Send(hero, SkillEffectType.Poison, 5f, 1f, 0, 0.1f, Robot(0).OwnerID);
            Host.Frames(1);
            // Each listed state's slot holds 1, and the hero can neither move nor attack.
            foreach (State state in states.Values) Assert.Equal(1, hero.playerStateNum[(int)state]);
            Assert.False(hero.CanMove);
            Assert.False(hero.CanAttack);
            Assert.False(hero.BuffManager.IsBuffExistByType(SkillEffectType.Poison));

            // After 1.1 s every slot is back to 0, the hero can move, and none of these buffs
            // remain.
            Host.RunFor(1.1f);
            foreach (State state in states.Values) Assert.Equal(0, hero.playerStateNum[(int)state]);
            Assert.True(hero.CanMove);
            Assert.DoesNotContain(hero.BuffManager.List, b => states.ContainsKey(b.Info.effectType));
        }

        [Fact]
        public void HaulsPullFlashStopsShortOfAWallAndExchangeSwapsTwoHeroes()
        {
            PlayerCtrl hero = StartRound();
            hero.transform.position = new Vector3(-4f, 0.95f, 0f);
            // The haul pulls the hero from x -4 toward x -1. Slot 11 is set while it runs and
            // cleared once the hero arrives within half a second.
            Send(hero, SkillEffectType.Haul, 10f, 3f, 0, 0f, "", 0f, new Vector3(-1f, 5f, 0f));
            Host.Frames(1);
            Assert.Equal(1, hero.playerStateNum[11]);
            Host.RunFor(0.5f);
            Assert.Equal(-1f, hero.transform.position.x, 1);
            Assert.Equal(0, hero.playerStateNum[11]);
            Assert.False(hero.BuffManager.IsBuffExistByType(SkillEffectType.Haul));

            // the pull ends on the position once within one unit of it, or where it stands with a wall before the position
            Send(hero, SkillEffectType.HaulToPosition, 10f, 3f, 0, 0f, "", 0f, new Vector3(-1f, 0f, 4f));
            Host.RunFor(0.5f);
            // The hero reaches z 4, and slot 36 is cleared at the end of the pull.
            Assert.Equal(4f, hero.transform.position.z, 2);
            Assert.Equal(0, hero.playerStateNum[36]);
            // The pen must be on the "Wall" layer to stop the pull. A thin wall at x -3.4 between
            // the hero and the target at x -4 leaves it between -3.3 and -2.7.
            GameObject pen = new GameObject("Wall");
            pen.layer = LayerMask.NameToLayer("Wall");
            pen.transform.position = new Vector3(-3.4f, 1.5f, 4f);
            pen.transform.localScale = new Vector3(0.2f, 3f, 3f);
            pen.AddComponent<BoxCollider>();
            Send(hero, SkillEffectType.HaulToPosition, 10f, 3f, 0, 0f, "", 0f, new Vector3(-4f, 0f, 4f));
            Host.RunFor(0.5f);
            Assert.InRange(hero.transform.position.x, -3.3f, -2.7f);

            // a flash of 3 toward a wall one unit wide ends before the wall
            GameObject wall = new GameObject("Wall");
            wall.layer = LayerMask.NameToLayer("Wall");
            wall.transform.position = new Vector3(1f, 1.5f, 0f);
            wall.AddComponent<BoxCollider>();
            hero.transform.position = new Vector3(-2f, 0.95f, 0f);
            // The flash follows the facing of effectObjInPlayerAni, turned here to +x. The move
            // happens inside Send, before any frame runs.
            hero.effectObjInPlayerAni.transform.rotation = Quaternion.LookRotation(Vector3.right);
            Send(hero, SkillEffectType.Flash, 3f, 1f);
            Assert.InRange(hero.transform.position.x, -0.5f, 0.1f);
            Assert.Equal(0f, hero.transform.position.z, 1);

            PlayerCtrl robot = Robot(0);
            Vector3 heroAt = hero.transform.position, robotAt = robot.transform.position;
            // With the robot as shooter, the exchange swaps the x and z of the two at once.
            Send(hero, SkillEffectType.ExchangePosition, 0f, 0.1f, 0, -1, robot.OwnerID);
            Assert.Equal(robotAt.x, hero.transform.position.x, 3);
            Assert.Equal(robotAt.z, hero.transform.position.z, 3);
            Assert.Equal(heroAt.x, robot.transform.position.x, 3);
            Assert.Equal(heroAt.z, robot.transform.position.z, 3);
        }

        [Fact]
        public void PoisonTicksRecoverHealsAndGroupDamageHitsTheOwnersSideAroundIt()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl owner = Robot(0), mate = Robot(1), other = Robot(2);
            int health = owner.Health;
            // Poison of 7 every 0.25 s for 1 s gives four ticks: at least 28 damage. The upper
            // bound allows up to two more ticks.
            Send(owner, SkillEffectType.Poison, 7f, 1f, 0, 0.25f, hero.OwnerID);
            Host.RunFor(1.1f);
            Assert.InRange(health - owner.Health, 28, 27 + 7 * 2);

            // 80 damage gives room to heal. Recovery of 10 every 0.5 s heals at least 20 and holds
            // the StateNotBlultTreat slot only while it lasts.
            hero.OnDamage(80, owner.OwnerID, new List<SkillEffect>(), 0);
            health = hero.Health;
            Send(hero, SkillEffectType.RecoverHP, 10f, 1f, 0, 0.5f, hero.OwnerID);
            Assert.Equal(1, hero.playerStateNum[(int)State.StateNotBlultTreat]);
            Host.RunFor(1.1f);
            Assert.True(hero.Health - health >= 20);
            Assert.Equal(0, hero.playerStateNum[(int)State.StateNotBlultTreat]);

            // in the middle, clear of the floor's edge, and apart
            owner.transform.position = new Vector3(0f, owner.transform.position.y, 0f);
            // Setting the mate's TeamID to the owner's side puts it on the owner's side; the other
            // robot stays off it.
            mate.ppData.TeamID = owner.SideID;
            mate.transform.position = owner.transform.position + new Vector3(2.5f, 0f, 0f);
            other.transform.position = owner.transform.position + new Vector3(-2.5f, 0f, 0f);
            int[] before = { owner.Health, mate.Health, other.Health };
            // Group damage of 40 within 3 units hits the owner and its mate 2.5 units away with at
            // least 40 each. The other robot, also 2.5 away, takes less than 40.
            Send(owner, SkillEffectType.GroupDot, 40f, 0.2f, 0, -1, hero.OwnerID, 3f);
            Host.RunFor(0.25f);
            Assert.True(before[0] - owner.Health >= 40);
            Assert.True(before[1] - mate.Health >= 40);
            Assert.True(before[2] - other.Health < 40);
        }

        [Fact]
        public void TheSheepTakesTheHerosPlaceAndGivesItBackAndRemoveDebuffClearsOnlyDebuffs()
        {
            PlayerCtrl hero = StartRound();
            Animator model = hero.characterAni;
            float speed = hero.TotalAddition.Add.PlayerSpeedPer;
            // The sheep's animator takes the place of the hidden model, both skill slots are
            // blocked and speed falls by 0.5. All of this is reversed after 1.1 s.
            Send(hero, SkillEffectType.BecomeSheep, -0.5f, 1f);
            Assert.Same(hero.GetComponentInChildren<SheepLogic>().Animator, hero.characterAni);
            Assert.False(model.gameObject.activeSelf);
            Assert.Equal(1, hero.playerStateNum[(int)State.FunctionSkillCanNotUse]);
            Assert.Equal(1, hero.playerStateNum[(int)State.NormalSkillCanNotUse]);
            Assert.Equal(speed - 0.5f, hero.TotalAddition.Add.PlayerSpeedPer, 3);
            Host.RunFor(1.1f);
            Assert.Same(model, hero.characterAni);
            Assert.True(model.gameObject.activeSelf);
            Assert.Equal(0, hero.playerStateNum[(int)State.FunctionSkillCanNotUse]);
            Assert.Equal(0, hero.playerStateNum[(int)State.NormalSkillCanNotUse]);
            Assert.Equal(speed, hero.TotalAddition.Add.PlayerSpeedPer, 3);

            Send(hero, SkillEffectType.Stun, 0f, 5f);
            Send(hero, SkillEffectType.Silent, 0f, 5f);
            Send(hero, SkillEffectType.SkillDamageUp, 0.1f, 5f);
            // RemoveBuff clears the stun and the silence, including the input's silence flag, but
            // keeps the SkillDamageUp buff.
            Send(hero, SkillEffectType.RemoveBuff, 0f, 1f);
            Assert.Equal(0, hero.playerStateNum[(int)State.Stun]);
            Assert.Equal(0, hero.playerStateNum[(int)State.NormalSkillCanNotUse]);
            Assert.False(PlayerButtonEventReg.instance.inSilence);
            Assert.False(hero.BuffManager.IsBuffExistByType(SkillEffectType.Stun));
            Assert.True(hero.BuffManager.IsBuffExistByType(SkillEffectType.SkillDamageUp));
        }

        [Fact]
        public void OneRemovalCallEndsEveryTimedBuffAndKeepsTheEndlessOnes()
        {
            PlayerCtrl hero = StartRound();
            // Removing everything first starts the hero with an empty buff list.
            hero.BuffManager.RemoveAllBuff(true);
            Send(hero, SkillEffectType.Stun, 0f, 5f);
            Send(hero, SkillEffectType.SkillDamageUp, 0.1f, 5f);
            Send(hero, SkillEffectType.Silent, 0f, 5f);
            // A time of -1 makes Reflect endless, so removal with false keeps only it, and stun
            // and damage reduction are undone.
            Send(hero, SkillEffectType.Reflect, 0f, -1f);
            Send(hero, SkillEffectType.DamageReduction, 0.2f, 5f);
            hero.BuffManager.RemoveAllBuff(false);
            Assert.Equal(new[] { SkillEffectType.Reflect }, hero.BuffManager.List.Select(b => b.Info.effectType).ToArray());
            Assert.Equal(0, hero.playerStateNum[(int)State.Stun]);
            Assert.Equal(0f, hero.TotalAddition.Add.DamageReductionValue, 3);
            // Removal with true ends the endless buff too and clears its ReflectShoot slot.
            hero.BuffManager.RemoveAllBuff(true);
            Assert.Empty(hero.BuffManager.List);
            Assert.Equal(0, hero.playerStateNum[(int)State.ReflectShoot]);
        }

        [Fact]
        public void APassivePutsItsEffectOnItsOwnerWhenItsConditionHappens()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl robot = Robot(0);
            // Passives are kept in the order they are set: "80003", then "80001".
            hero.SetPassiveSkill(BaseRefDataSingleton<RefPassiveDataList>.Instance.GetDataByID("80003"));
            hero.SetPassiveSkill(BaseRefDataSingleton<RefPassiveDataList>.Instance.GetDataByID("80001"));
            Assert.Equal(new[] { "80003", "80001" }, hero.ppData.PassiveSkillList.ToArray());
            float reduction = hero.TotalAddition.Add.DamageReductionValue, robotReduction = robot.TotalAddition.Add.DamageReductionValue;

            // both step into the lava: only the hero holds the lava passive; the reborn passive waits
            hero.transform.position = new Vector3(0f, -1f, 20f);
            robot.transform.position = new Vector3(2f, -1f, 20f);
            Host.Frames(2);
            Assert.True(hero.InUnsafeArea);
            Assert.Equal(reduction + 0.3f, hero.TotalAddition.Add.DamageReductionValue, 3);
            Assert.Equal(robotReduction, robot.TotalAddition.Add.DamageReductionValue, 3);
            Assert.False(hero.BuffManager.IsBuffExistByType(SkillEffectType.Invincible));
        }

        [Fact]
        public void TheKillPlayerConditionHoldsOnceThatPlayerHasNoHealth()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl robot = Robot(0);
            // The condition is set up with the robot's id. It is false while the robot lives and
            // true once 99999 damage has left it with no health.
            SkillTriggerConditionBase condition = new SkillTriggerCondition_KillPlayer();
            condition.Init(new[] { robot.OwnerID });
            Assert.False(condition.CheckCondition());
            robot.OnDamage(99999, hero.OwnerID, new List<SkillEffect>(), 0);
            Assert.True(condition.CheckCondition());
        }
    }
}
