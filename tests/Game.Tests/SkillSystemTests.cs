/*
 * Drives skills in a LavaRank round and checks what they do to robots. StartWithRunes starts the
 * round from the menu and gives the hero its runes. RobotAhead, RobotsBehind and CastEvent place
 * robots relative to the hero, taking the direction from the hero toward the world origin as
 * ahead, and Hold runs frames while pinning the robots in place. A hit is read from the target's
 * ppData.DamageList under the attacker's OwnerID, so tests that reuse robots clear those lists
 * between casts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class SkillSystemTests : EngineTest
    {
        /// <summary>A LavaRank round from the menu, run until it has started; the hero takes the runes the way the robot suit gives them (SkillComponent.Init, then the buttons).</summary>
        static PlayerCtrl StartWithRunes(params string[] skillIds)
        {
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            LaunchManager.instance.GameStartButton(RoomType.LavaRank);
            // Up to 100 × 0.2 s until the mode manager exists and its mode is Start; the null
            // check covers the frames before the round creates it.
            for (int i = 0; i < 100 && (GameModeManager.Instance == null || GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start); i++) Host.RunFor(0.2f);
            PlayerCtrl hero = PlayerCtrl.LocalPlayerInstance;
            Assert.False(hero.HasDead);
            // Init first, then the buttons are built from the active skills it set up; called with
            // no ids it gives the hero no rune buttons.
            hero.SkillComponent.Init(hero, skillIds);
            PlayerButtonEventReg.instance.InitSkillButtonByRune((hero.SkillComponent as SkillComponent_Normal).ActiveSkills.ToArray());
            return hero;
        }

        /// <summary>Puts a robot dist ahead of the hero (toward the arena's middle) and turns the hero to it; gives the robot.</summary>
        static PlayerCtrl RobotAhead(PlayerCtrl hero, float dist)
        {
            // Ahead is the flat direction from the hero to the origin, taken as the arena's
            // middle.
            Vector3 dir = -hero.transform.position;
            dir.y = 0;
            dir.Normalize();
            // The nearest living robot is the one moved dist ahead.
            PlayerCtrl robot = Host.All<PlayerCtrl>().Where(p => p.isRobot && !p.HasDead).OrderBy(p => (p.transform.position - hero.transform.position).magnitude).First();
            robot.transform.position = hero.transform.position + dir * dist;
            hero.characterAni.transform.rotation = Quaternion.LookRotation(dir);
            return robot;
        }

        static void Cast(PlayerCtrl hero, string skillId, PlayerCtrl at)
        {
            hero.SkillComponent.UseSkill(skillId, new SkillTarget(hero.characterAni.transform.eulerAngles, at.transform.position, at.OwnerID, SkillTargetEnum.Enemy, false));
        }

        static float Flat(Vector3 a, Vector3 b)
        {
            // Distance on the ground plane only, so height gained in a jump doesn't count.
            a.y = b.y = 0;
            return (a - b).magnitude;
        }

        [Theory]
        [InlineData("1001")]
        [InlineData("1002")]
        [InlineData("1003")]
        [InlineData("6001")]
        [InlineData("2001")]
        [InlineData("2003")]
        public void JumpAndFlashRunesMoveTheHeroAndHitOnTheWay(string skillId)
        {
            PlayerCtrl hero = StartWithRunes(skillId);
            HeroTests.StillRobots(hero, true);
            PlayerCtrl robot = RobotAhead(hero, 3f);
            Vector3 start = hero.transform.position;
            int hp = robot.Health;

            Cast(hero, skillId, robot);
            float farthest = 0;
            // 75 frames, keeping the farthest flat distance, because some runes bring the hero
            // back before the end.
            for (int i = 0; i < 75; i++)
            {
                Host.Frame();
                farthest = Mathf.Max(farthest, Flat(hero.transform.position, start));
            }

            Assert.True(farthest > 2f, "moved " + farthest);
            Assert.True(robot.Health < hp, "robot hp " + robot.Health + " of " + hp);
            // 2003 runs back to where it began when its shield ends (JumpToBegin)
            Assert.Equal(skillId == "2003", Flat(hero.transform.position, start) < 0.5f);
        }

        /// <summary>Runs the frames of the seconds with the robots held where they are put (their AI walks them otherwise).</summary>
        static void Hold(Dictionary<PlayerCtrl, Vector3> at, float seconds)
        {
            // Time.deltaTime is read each frame, so the frame count follows the frame step;
            // positions are written again before every frame.
            for (float t = 0; t < seconds; t += Time.deltaTime)
            {
                foreach (KeyValuePair<PlayerCtrl, Vector3> kv in at) kv.Key.transform.position = kv.Value;
                Host.Frame();
            }
        }

        /// <summary>Every living robot held in a row behind the hero (away from the middle), out of the skills' way.</summary>
        static Dictionary<PlayerCtrl, Vector3> RobotsBehind(PlayerCtrl hero)
        {
            // Back is the hero's flattened position direction, pointing away from the middle.
            Vector3 back = hero.transform.position.normalized;
            back.y = 0;
            Vector3 side = Vector3.Cross(Vector3.up, back);
            List<PlayerCtrl> robots = Host.All<PlayerCtrl>().Where(p => p.isRobot && !p.HasDead).ToList();
            // Each robot stands 0.1 behind the hero and 20 + 3 × index to the side: with three
            // robots that is 20, 23 and 26 units off, out of reach of short-range skills.
            return robots.ToDictionary(r => r, r => hero.transform.position - back * 0.1f + side * (20 + 3 * robots.IndexOf(r)));
        }

        static bool HitBy(PlayerCtrl target, PlayerCtrl hero)
        {
            // Any DamageList entry under the hero's OwnerID counts as a hit, whatever the amount.
            return target.ppData.DamageList.ContainsKey(hero.OwnerID);
        }

        [Fact]
        public void LandmineArmsHidesAndGoesOffOnTheFirstEnemyOnIt()
        {
            PlayerCtrl hero = StartWithRunes("5001");
            Dictionary<PlayerCtrl, Vector3> held = RobotsBehind(hero);
            PlayerCtrl[] two = held.Keys.Take(2).ToArray();
            // Facing the middle, so the mine is laid ahead of the hero.
            hero.characterAni.transform.rotation = Quaternion.LookRotation(-hero.transform.position);
            Assert.True(HostInput.Click(GameObject.Find("Skill_5001")));
            GameObject mine = GameObject.Find("5001_Mine");
            // An empty child of the mine; once the mine is armed the test expects this child
            // inactive while the mine itself stays active.
            GameObject look = new GameObject("look");
            look.transform.SetParent(mine.transform, false);
            // The first robot stands on the mine from the moment it is laid.
            held[two[0]] = mine.transform.position;

            // not armed for 1.5 s: an enemy on it is not hit
            Hold(held, 1.3f);
            Assert.False(HitBy(two[0], hero));
            // Moved off before the 1.5 s mark, so nobody is on the mine when it arms.
            held[two[0]] = hero.transform.position + Vector3.right * 20;
            Hold(held, 0.5f);
            Assert.True(mine.activeSelf);
            Assert.False(look.activeSelf);

            // two step on it: the first one found sets it off, and it is gone
            held[two[0]] = held[two[1]] = mine.transform.position;
            // Both stand on the mine at once; exactly one is hit, and the mine is then inactive.
            Hold(held, 0.3f);
            Assert.Equal(1, two.Count(r => HitBy(r, hero)));
            Assert.False(mine.activeSelf);
        }

        [Fact]
        public void GuidedBallSetOffByTheSecondPressSendsMissilesThatHomeIn()
        {
            PlayerCtrl hero = StartWithRunes("8013");
            Dictionary<PlayerCtrl, Vector3> held = RobotsBehind(hero);
            PlayerCtrl target = held.Keys.First();
            Vector3 ahead = -hero.transform.position;
            ahead.y = 0;
            ahead.Normalize();
            hero.characterAni.transform.rotation = Quaternion.LookRotation(ahead);
            // The target is 6 units out and 45° off the facing, so the missiles have to turn to
            // reach it.
            held[target] = hero.transform.position + Quaternion.Euler(0, 45, 0) * ahead * 6;
            Cast(hero, "8013", target);
            Hold(held, 0.3f);
            SkillEntityBase entity = hero.SkillComponent.GetSkillItemBySkillId("8013");
            // After the first press the skill shows another tab and is not yet on cooldown: it
            // waits for the second press.
            Assert.Equal("Rune_7001_004_0", entity.UITab);
            Assert.False(entity.InCD);
            Assert.False(HitBy(target, hero));

            Cast(hero, "8013", target);
            // The second press clears the tab and sets the ball off.
            Assert.Null(entity.UITab);
            Hold(held, 2f);
            Assert.True(HitBy(target, hero));
            // four missiles of 12 (raised by the hero's bonuses) all land
            Assert.InRange(target.ppData.DamageList[hero.OwnerID], 4 * 12, 4 * 15);
        }

        /// <summary>A SkillSystem skill cast the way the game sends one (RPC_SkillAction on the caster's view) from the hero toward the middle; the robots are held in a row behind it, the first ones put at the given points ahead (x to the right, z ahead).</summary>
        static Dictionary<PlayerCtrl, Vector3> CastEvent(PlayerCtrl hero, int skillId, params Vector2[] ahead)
        {
            Dictionary<PlayerCtrl, Vector3> held = RobotsBehind(hero);
            Vector3 z = -hero.transform.position;
            z.y = 0;
            z.Normalize();
            Vector3 x = Vector3.Cross(Vector3.up, z);
            PlayerCtrl[] robots = held.Keys.ToArray();
            // Point (x, z) is x units right of the facing and z units ahead; (0, 3), for example,
            // is 3 straight ahead.
            for (int i = 0; i < ahead.Length; i++) held[robots[i]] = hero.transform.position + x * ahead[i].x + z * ahead[i].y;
            hero.characterAni.transform.rotation = Quaternion.LookRotation(z);
            // A short hold so the placements are applied before the cast.
            Hold(held, 0.02f);
            SkillParameterData spd = new SkillParameterData();
            spd.skillID = skillId;
            // A new bullet id taken from the hero for this cast.
            spd.instanceID = hero.GetBulletID();
            // Sent to all as JSON text, the same way the game sends a skill.
            hero.photonView.RPC("RPC_SkillAction", Photon.Pun.RpcTarget.All, spd.ToJson().ToStringForJS());
            return held;
        }

        [Fact]
        public void ShotsPierceOrStopAsTheirSkillsHitNumberSays()
        {
            PlayerCtrl hero = StartWithRunes();
            // 4001 passes through everyone in its way
            Dictionary<PlayerCtrl, Vector3> held = CastEvent(hero, 4001, new Vector2(0, 3), new Vector2(0, 6));
            PlayerCtrl[] line = held.Keys.Take(2).ToArray();
            // The two robots stand in one line, at 3 and 6 ahead.
            Hold(held, 2f);
            Assert.All(line, r => Assert.True(HitBy(r, hero)));

            // 2001 hits one and is gone
            foreach (PlayerCtrl r in line) r.ppData.DamageList.Clear();
            held = CastEvent(hero, 2001, new Vector2(0, 3), new Vector2(0, 6));
            Hold(held, 2f);
            Assert.True(HitBy(line[0], hero));
            Assert.False(HitBy(line[1], hero));
        }

        [Fact]
        public void ShotReflectedByAReflectingHeroFliesBackAtItsCaster()
        {
            PlayerCtrl hero = StartWithRunes();
            PlayerCtrl reflector = RobotsBehind(hero).Keys.First();
            // Raising the ReflectBullet state count makes this robot reflect shots.
            reflector.playerStateNum[(int)PlayerState.ReflectBullet]++;
            Dictionary<PlayerCtrl, Vector3> held = CastEvent(hero, 2001, new Vector2(0, 5));
            // The reflector stands 5 ahead; the shot turns back and hits the hero, credited to the
            // reflector.
            Hold(held, 2f);
            Assert.False(HitBy(reflector, hero));
            Assert.True(HitBy(hero, reflector));
        }

        [Fact]
        public void BounceShotJumpsFromItsTargetToTheNearestOtherEnemy()
        {
            PlayerCtrl hero = StartWithRunes();
            // Robots at (0,4), (4,5) and (-12,4): from the first, the second is about 4.1 away and
            // the third 12, so the bounce goes only to the second.
            Dictionary<PlayerCtrl, Vector3> held = CastEvent(hero, 6006, new Vector2(0, 4), new Vector2(4, 5), new Vector2(-12, 4));
            PlayerCtrl[] three = held.Keys.Take(3).ToArray();
            Hold(held, 2f);
            Assert.True(HitBy(three[0], hero));
            Assert.True(HitBy(three[1], hero));
            Assert.False(HitBy(three[2], hero));
        }

        [Fact]
        public void AreaTicksDamageOnEnemiesAndHealsAlliesInIt()
        {
            PlayerCtrl hero = StartWithRunes();
            PlayerCtrl[] two = RobotsBehind(hero).Keys.Take(2).ToArray();
            // Put on the hero's team, then given 50 damage by the other robot, so there is health
            // to heal back.
            two[1].ppData.TeamID = hero.ppData.TeamID;
            two[1].OnDamage(50, two[0].OwnerID, null, 0);
            int allyHp = two[1].Health;
            // Both stand 1 ahead, 0.5 to either side, inside the area.
            Dictionary<PlayerCtrl, Vector3> held = CastEvent(hero, 7004, new Vector2(0.5f, 1), new Vector2(-0.5f, 1));
            Hold(held, 0.7f);
            // After 0.7 s the damage so far is a single tick.
            int tick = two[0].ppData.DamageList[hero.OwnerID];
            Hold(held, 1f);
            // After 1.7 s in all, the damage is exactly three ticks.
            Assert.Equal(3 * tick, two[0].ppData.DamageList[hero.OwnerID]);
            Assert.True(two[1].Health > allyHp, "ally hp " + two[1].Health + " was " + allyHp);
            // The heal on the ally leaves no damage entry from the hero.
            Assert.False(HitBy(two[1], hero));
        }
    }
}
