using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RuneTests : EngineTest
    {
        /// <summary>A LavaRank round from the menu, held still (paused: no robot walks or casts), the hero at the centre
        /// holding the runes (as its skill component gets them), robots 0-4 put at the spots, the others far off.</summary>
        static PlayerCtrl Round(string[] skillIds, out List<PlayerCtrl> robots)
        {
            BattleTests.StartRoundFromMenu();
            GameModeManager.Instance.GameMode.ModeState1 = GameModeBase.ModeState.Pause;
            PlayerCtrl hero = PlayerCtrl.LocalPlayerInstance;
            hero.SkillComponent.Init(hero, skillIds);
            float y = hero.transform.position.y;
            hero.transform.position = new Vector3(0, y, 0);
            Vector3[] spots = { new Vector3(0, y, 4), new Vector3(0, y, 7), new Vector3(2, y, 3), new Vector3(-4, y, 0), new Vector3(0, y, -4) };
            robots = Host.All<PlayerCtrl>().Where(p => p.isRobot && !p.HasDead).ToList();
            for (int i = 0; i < robots.Count; i++)
                robots[i].transform.position = i < spots.Length ? spots[i] : new Vector3(40 + i * 5, y, 40);
            Host.Frame();
            return hero;
        }

        /// <summary>Casts as the skill button does: facing the aim point, toward it.</summary>
        static void Cast(PlayerCtrl hero, string skillId, Vector3 aim)
        {
            hero.characterAni.transform.rotation = Quaternion.LookRotation(aim - hero.transform.position);
            hero.SkillComponent.UseSkill(skillId, new SkillTarget(hero.characterAni.transform.eulerAngles, aim, "0", SkillTargetEnum.Enemy, false));
        }

        /// <summary>Damage each of robots 0-4 has taken from the hero.</summary>
        static int[] Taken(PlayerCtrl hero, List<PlayerCtrl> robots)
        {
            return robots.Take(5).Select(r => r.ppData.DamageList.TryGetValue(hero.OwnerID, out int d) ? d : 0).ToArray();
        }

        /// <summary>One hit of the rune's damage, raised by the hero's skill bonuses.</summary>
        static int Hit(PlayerCtrl hero, string skillId)
        {
            BufferAddition add = hero.TotalAddition.Add;
            return Mathf.RoundToInt(SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(skillId).Damage * (1 + add.AddSkillDamage) * (1 + add.SkillDamagePer));
        }

        [Fact]
        public void ProjectileRuneHitsTheFirstEnemyInItsPathThenEndsAndAPiercingShotGoesOn()
        {
            PlayerCtrl hero = Round(new[] { "8003", "8006" }, out List<PlayerCtrl> robots);
            int errors = Host.Exceptions.Count;

            Cast(hero, "8003", new Vector3(0, 0, 4));
            Host.Frames(4); // it flies: 3 to go at 12 a second
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Taken(hero, robots));
            Host.RunFor(1.5f);
            // the fireball stops at robot 0 and its blast (chained where it ended) hits it again; robot 1 behind it is spared
            int hit = Hit(hero, "8003");
            Assert.Equal(new[] { 2 * hit, 0, 0, 0, 0 }, Taken(hero, robots));

            Cast(hero, "8006", new Vector3(0, 0, 4));
            Host.RunFor(1.5f);
            int pierce = Hit(hero, "8006");
            Assert.Equal(new[] { 2 * hit + pierce, pierce, 0, 0, 0 }, Taken(hero, robots));
            Assert.Equal(errors, Host.Exceptions.Count);
        }

        [Fact]
        public void AGrownShotFliesOverTheFloorAndAWallStopsIt()
        {
            PlayerCtrl hero = Round(new[] { "8006" }, out List<PlayerCtrl> robots);
            hero.AddPower(5, PowerType.Size);
            hero.CalculateCustomAdd_Player();
            // a wall (on the wall layer, like the floor tiles) between robot 0 and robot 1
            GameObject wall = new GameObject("Wall");
            wall.layer = Play.BattleScene.WallLayer;
            wall.transform.position = new Vector3(0, 0, 5.5f);
            wall.transform.localScale = new Vector3(6, 6, 0.5f);
            wall.AddComponent<BoxCollider>();
            robots[2].transform.position += new Vector3(-0.6f, 0, 0);

            Cast(hero, "8006", new Vector3(0, 0, 4));
            Host.RunFor(1.5f);

            // half again as wide, it grazes robot 2 (1.4 off its line) too
            Assert.Equal(new[] { Hit(hero, "8006"), 0, Hit(hero, "8006"), 0, 0 }, Taken(hero, robots));
        }

        [Theory]
        [InlineData("8005", new[] { 1, 0, 1, 1, 1 })]  // ring of 8 at 45° steps: the first robot on each line
        [InlineData("80151", new[] { 1, 1, 0, 0, 0 })] // the shot splits at robot 0 into a fan; its middle child passes it and hits robot 1
        public void VolleyAndSplitRunesSpawnTheirShots(string skillId, int[] hits)
        {
            PlayerCtrl hero = Round(new[] { skillId }, out List<PlayerCtrl> robots);

            Cast(hero, skillId, new Vector3(0, 0, 4));
            Host.RunFor(2f);

            Assert.Equal(hits.Select(h => h * Hit(hero, skillId)).ToArray(), Taken(hero, robots));
        }

        [Fact]
        public void AreaRuneHitsEveryEnemyInTheAreaAtItsDelay()
        {
            PlayerCtrl hero = Round(new[] { "3001", "8001" }, out List<PlayerCtrl> robots);

            // 8001 strikes at once 3 ahead of the hero: only robot 0 is in it
            Cast(hero, "8001", new Vector3(0, 0, 4));
            Host.Frames(3);
            int first = Hit(hero, "8001");
            Assert.Equal(new[] { first, 0, 0, 0, 0 }, Taken(hero, robots));

            // 3001 is aimed at a point (pointer type 2): its net lands there and strikes 0.7 s later
            Cast(hero, "3001", new Vector3(0, 0, 5));
            Host.RunFor(0.6f);
            Assert.Equal(new[] { first, 0, 0, 0, 0 }, Taken(hero, robots));
            Host.RunFor(0.2f);
            int hit = Hit(hero, "3001");
            Assert.Equal(new[] { first + hit, hit, hit, 0, 0 }, Taken(hero, robots));
        }

        [Fact]
        public void ScriptReadsChannelsDelaysEmptySlotsAndVectorsAndRunsObjectCommandsFromTheSpawn()
        {
            SubSkillBase sub = new SubSkillBase();
            sub.Init("8006", "t", "PlayStartFx(100, 0.2, , , , 8006_Bullet, 0|0|2, 0, 0, 0.3, 1);\n"
                + "CheckCollider(103,0.25,,,,1, 12|13, 0, 999, 0, 0);\n"
                + "HitTarget(103, , , , , 1, 10, 1, , 5);\n"
                + "broken line\n"
                + "HideFx(100, 2, , , );");

            Assert.Equal(new[] { "PlayStartFx", "CheckCollider", "HitTarget", "HideFx" }, sub.Commands.Select(c => c.Name));
            SubSkillBase.SkillCommand fx = sub.Commands[0];
            Assert.Equal(SubSkillBase.ChannelCast, fx.Channel);
            Assert.Equal(0.5f, fx.Delay, 3); // its delay plus the extra spawn delay of its fifth argument
            Assert.Equal(new Vector3(0, 0, 2), fx.Vector(1));
            SubSkillBase.SkillCommand check = sub.Commands[1];
            Assert.Equal(SubSkillBase.ChannelObject, check.Channel);
            Assert.Equal(0.25f, check.Delay, 3);
            Assert.Equal((1 << 12) | (1 << 13), check.LayerMask(1));
            Assert.Equal(0f, sub.Commands[2].Delay);
            Assert.Equal("", sub.Commands[2].Text(3));
            Assert.Equal(0f, sub.Commands[2].Float(3));
            Assert.Empty(sub.Commands[3].Args);

            // run by the hero at robot 0 (2 ahead of the spawn point): nothing before the spawn at 0.5 s and the check at
            // 0.25 s after it, then one hit of 10
            PlayerCtrl hero = Round(new string[0], out List<PlayerCtrl> robots);
            hero.transform.position += new Vector3(0, 0, 2);
            sub.Play(null, null, hero, new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false), 1f);
            Host.RunFor(0.7f);
            Assert.Equal(0, Taken(hero, robots)[0]);
            Host.RunFor(0.1f);
            BufferAddition add = hero.TotalAddition.Add;
            Assert.Equal(Mathf.RoundToInt(10 * (1 + add.AddSkillDamage) * (1 + add.SkillDamagePer)), Taken(hero, robots)[0]);
        }

        [Fact]
        public void RuneScriptsKeepTheirFractionsOnADeviceWithADecimalComma()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            CultureInfo.CurrentCulture = comma;
            try
            {
                // the sprint 2001 spawns its object at once, for its duration of 0.6 s, at its size of 1.2
                SubSkillBase.SkillCommand fx = SkillTrigger.ParseSkillTxt.Instance.GetSkillMain("1", "2001").GetStage(0)[0].Commands.First(c => c.Name == "PlayStartFx");
                Assert.Equal(0f, fx.Delay);
                Assert.Equal(0.6f, fx.Float(3), 3);
                Assert.Equal(1.2f, fx.Float(5), 3);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AHitShovesTheTargetAwayFromTheShooterAndAWallStopsTheShove()
        {
            PlayerCtrl hero = Round(new[] { "8003", "8006" }, out List<PlayerCtrl> robots);
            // robot 3, 4 west of the hero, is shoved west
            Cast(hero, "8003", robots[3].transform.position);
            Host.RunFor(1.5f);
            Assert.InRange(robots[3].transform.position.x, -20f, -6f);

            // robot 0, 4 north, stops at a wall 1 ahead of its front
            PlayerCtrl robot = robots[0];
            float r = robot.characterController.radius * robot.transform.lossyScale.x, front = robot.transform.position.z + r;
            GameObject wall = new GameObject("Wall");
            wall.layer = Play.BattleScene.WallLayer;
            wall.transform.position = new Vector3(0, 0, front + 1.25f);
            wall.transform.localScale = new Vector3(6, 6, 0.5f);
            wall.AddComponent<BoxCollider>();
            Cast(hero, "8006", robot.transform.position);
            Host.RunFor(1.5f);
            Assert.InRange(robot.transform.position.z + r, front + 0.5f, front + 1.05f);
        }
    }
}
