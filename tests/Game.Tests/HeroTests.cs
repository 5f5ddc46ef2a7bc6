/*
 * Plays LavaRank rounds through the engine host and checks what the local hero and the robots do
 * in them: movement, charged casts, damage and health bars, death, revival, levels, beans, the
 * lava and the AI rows. StartRound brings a round from the menu to its Start state and returns the
 * hero. StillRobots keeps the robots from interfering, standing them still and, on request, moving
 * each to a tile far from the hero. Most tests then run the host by frames or seconds and check
 * positions measured flat in the XZ plane with Flat. Input goes through HostInput pointer events
 * on the same buttons and joystick a player would touch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class HeroTests : EngineTest
    {
        /// <summary>A LavaRank round from the menu, run until it has started; gives the local hero.</summary>
        static PlayerCtrl StartRound()
        {
            // A guide level of 20 is well past every guide step the guide tests use, so no guide
            // panel interrupts the round.
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            LaunchManager.instance.GameStartButton(RoomType.LavaRank);
            // Eight seconds lets the lobby fill. The loop then polls for up to ten more
            // half-seconds, because the start time can vary, before requiring the Start state.
            Host.RunFor(8f);
            for (int i = 0; i < 10 && GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start; i++) Host.RunFor(0.5f);
            Assert.Equal(GameModeBase.ModeState.Start, GameModeManager.Instance.GameMode.ModeState1);
            // Exactly one player is not a robot, and Single throws if that ever fails to hold.
            return Host.All<PlayerCtrl>().Single(p => !p.isRobot);
        }

        /// <summary>Keeps the robots from pushing the hero: each gets the standing AI of the tutorial's robots (config 21,
        /// as the program sets one) and, with away, is moved by its own RPC_ChangePos to a tile out of the hero's search range.</summary>
        internal static List<PlayerCtrl> StillRobots(PlayerCtrl hero, bool away)
        {
            // the robots join a second apart; they hold still while the round is paused, until the last of them is in
            GameModeBase mode = GameModeManager.Instance.GameMode;
            // The current state is kept so it can be restored after the pause, whatever it was.
            GameModeBase.ModeState state = mode.ModeState1;
            mode.ModeState1 = GameModeBase.ModeState.Pause;
            // Waits up to 20 half-seconds, 10 s in all, until every robot ID the launch manager
            // holds has a robot that has finished initialising.
            for (int i = 0; i < 20 && Host.All<PlayerCtrl>().Count(p => p.isRobot && p.InitDown) < LaunchManager.instance.RobotIDs.Count; i++) Host.RunFor(0.5f);
            mode.ModeState1 = state;
            List<PlayerCtrl> robots = Host.All<PlayerCtrl>().Where(p => p.isRobot).ToList();
            // Tiles are sorted by flat distance from the hero, farthest first, so robot i gets the
            // i-th farthest tile and no two robots share one. This needs at least as many tiles as
            // robots.
            List<LavaGround> far = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList
                .OrderByDescending(g => Flat(g.transform.position - hero.transform.position)).ToList();
            for (int i = 0; i < robots.Count; i++)
            {
                // Config 21 with AI_Init replaces each robot's own AI with the standing one. Tests
                // that need a robot active again call ResumeConfigId and AI_Init on it.
                robots[i].SetAIConfig(21);
                robots[i].AI_Init();
                // The move goes through the robot's own RPC so every client moves it. The height
                // of 1.1 sets it on the tile rather than inside it.
                if (away) robots[i].photonView.RPC("RPC_ChangePos", Photon.Pun.RpcTarget.All, new Vector3(far[i].transform.position.x, 1.1f, far[i].transform.position.z), false);
            }
            // Two frames let the RPCs and the new AI take effect before the caller reads
            // positions.
            Host.Frames(2);
            return robots;
        }

        [Fact]
        public void HeroWalksWhileTheStickIsHeldAndStopsOnRelease()
        {
            PlayerCtrl hero = StartRound();
            StillRobots(hero, true);
            Vector3 start = hero.transform.position;
            // The stick is pushed toward the arena centre, so the walk stays on the floor.
            // toCentre is the unit XZ vector from the start toward the origin.
            Vector2 toCentre = new Vector2(-start.x, -start.z).normalized;
            GameObject stick = PlayerButtonEventReg.instance.joyStick.gameObject;

            HostInput.PointerDown(stick, new Vector2(500, 300));
            HostInput.DragTo(new Vector2(500, 300) + toCentre * 100f);
            Host.RunFor(0.5f);
            Vector3 walked = hero.transform.position - start;
            // Over 0.5 s the hero must cover more than 0.3 units along the pushed direction, not
            // just move.
            Assert.True(Vector2.Dot(new Vector2(walked.x, walked.z), toCentre) > 0.3f, "walked " + walked);
            // The model must face within a few degrees of the stick direction, since a dot product
            // above 0.9 is a small angle.
            Assert.True(Vector3.Dot(hero.characterAni.transform.forward, new Vector3(toCentre.x, 0f, toCentre.y)) > 0.9f);

            HostInput.PointerUp();
            // The first 0.2 s after release is allowed for stopping. After that, the hero may
            // drift less than 0.05 units in 0.5 s.
            Host.RunFor(0.2f);
            Vector3 stopped = hero.transform.position;
            Host.RunFor(0.5f);
            Assert.True((hero.transform.position - stopped).magnitude < 0.05f);
        }

        [Fact]
        public void HoldingTheWeaponButtonChargesTheReleasedCast()
        {
            PlayerCtrl hero = StartRound();
            StillRobots(hero, true);
            // The button for the charged weapon skill is a child of skillRoot named Skill_ plus
            // its skill id.
            string weapon = hero.SkillComponent.SkillEntityCharge.SkillId;
            GameObject button = PlayerButtonEventReg.instance.skillRoot.Find("Skill_" + weapon).gameObject;
            GameObject icon = MyGameMgr_Extensions_Normal.instance.PressIconLogic.gameObject;

            // the weapon's skill jumps the hero forward by its reach, lengthened by the charge
            Vector3 start = hero.transform.position;
            HostInput.PointerDown(button, new Vector2(900, 100));
            Host.RunFor(1.5f);
            Assert.True(icon.activeSelf);
            // While charging, the press icon shows and the hero's scale has grown past 1.2.
            Assert.True(hero.transform.localScale.x > 1.2f);
            // The charge factor is read before release, because releasing resets the press time.
            // One plus ChargePerSecond times the time held gives the factor the jump length is
            // scaled by.
            float charge = 1 + SkillEntityCharge.ChargePerSecond * hero.TrullyPressTime;
            HostInput.PointerUp();
            Host.RunFor(1f);
            float charged = (hero.transform.position - start).magnitude;

            Assert.False(icon.activeSelf);
            Assert.Equal(hero.InitPressTime, hero.PressTime);
            Assert.True(charge > 1.2f);
            // The jump must be the skill's distance times the factor, within 0.05 of the factor
            // either way. For example, with a distance of 5 and a factor of 1.5, it lies between
            // 7.25 and 7.75.
            Assert.InRange(charged, hero.SkillComponent.SkillEntityCharge.Data.Distance * (charge - 0.05f), hero.SkillComponent.SkillEntityCharge.Data.Distance * (charge + 0.05f));
        }

        [Fact]
        public void AReleaseRefusedWhileTheWeaponCoolsDownDropsItsChargeAndTheNextTapJumpsUncharged()
        {
            PlayerCtrl hero = StartRound();
            StillRobots(hero, true);
            string weapon = hero.SkillComponent.SkillEntityCharge.SkillId;
            GameObject button = PlayerButtonEventReg.instance.skillRoot.Find("Skill_" + weapon).gameObject;
            // A first tap casts the weapon and puts it on cooldown, so the hold that follows
            // happens during the cooldown.
            Assert.True(HostInput.Click(button));
            Host.Frame();
            Assert.True(hero.SkillComponent.InSkillCD(weapon));

            // held while the weapon cools down: the release is refused and the charge goes
            HostInput.PointerDown(button, new Vector2(900, 100));
            Host.RunFor(1f);
            HostInput.PointerUp();
            Assert.True(hero.SkillComponent.InSkillCD(weapon));
            // The refused release leaves the weapon on cooldown and still resets the press time to
            // its initial value, so no charge carries over.
            Assert.Equal(hero.InitPressTime, hero.PressTime);

            while (hero.SkillComponent.InSkillCD(weapon)) Host.Frame();
            Vector3 start = hero.transform.position;
            Assert.True(HostInput.Click(button));
            Host.RunFor(1f);
            // An uncharged tap jumps the skill's plain distance, compared to one decimal place.
            Assert.Equal(hero.SkillComponent.SkillEntityCharge.Data.Distance, (hero.transform.position - start).magnitude, 1);
        }

        [Fact]
        public void SkillButtonCastsAtTheAimedRobotAndLowersItsHealthOnItsBar()
        {
            PlayerCtrl hero = StartRound();
            SearchSystem search = hero.search_T.GetComponent<SearchSystem>();
            // The robots stand still where they are rather than being moved away, so one stays
            // within the hero's search range to be aimed at.
            List<PlayerCtrl> robots = StillRobots(hero, false);
            Transform root = PlayerButtonEventReg.instance.skillRoot;
            // The first active button under skillRoot is used, and its skill id is its name
            // without the Skill_ prefix.
            GameObject button = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).gameObject).First(b => b.activeSelf);
            string skillId = button.name.Substring("Skill_".Length);

            // walk to the aimed robot with the stick and cast when it is in reach, until one is hit
            GameObject stick = PlayerButtonEventReg.instance.joyStick.gameObject;
            PlayerCtrl hit = null;
            // Up to 300 rounds of 5 frames each. The loop stops once a robot has recorded damage
            // from the hero, or once the hero dies.
            for (int i = 0; i < 300 && hit == null && !hero.HasDead; i++)
            {
                if (search.Target != null)
                {
                    Vector3 to = search.Target.transform.position - hero.transform.position;
                    // Beyond 4 flat units the stick steers the hero toward the aimed robot. Within
                    // that reach the stick is released and the skill is cast whenever it is off
                    // cooldown.
                    if (new Vector2(to.x, to.z).magnitude > 4f)
                    {
                        HostInput.PointerDown(stick, new Vector2(500, 300));
                        HostInput.DragTo(new Vector2(500, 300) + new Vector2(to.x, to.z).normalized * 100f);
                    }
                    else
                    {
                        HostInput.PointerUp();
                        if (!hero.SkillComponent.InSkillCD(skillId)) HostInput.Click(button);
                    }
                }
                Host.Frames(5);
                // A robot counts as hit once its damage list holds an entry keyed by the hero's
                // owner ID.
                hit = robots.FirstOrDefault(r => r.ppData.DamageList.ContainsKey(hero.OwnerID));
            }

            // The message records death, time, cooldown and the target's offset, so a miss can be
            // traced.
            Assert.True(hit != null, "no robot hit; hero dead " + hero.HasDead + " t " + Time.time + " cd " + hero.SkillComponent.InSkillCD(skillId) + " tgt " + (search.Target == null ? "none" : "" + (search.Target.transform.position - hero.transform.position)));
            Assert.True(hit.Health < hit.maxHealth);
            // The robot's health bar lives under HpUIRoot as Hp_ plus its owner ID, and its text
            // must match the robot's current health.
            Assert.Equal(hit.Health.ToString(), GameObject.Find("HpUIRoot/Hp_" + hit.OwnerID + "/HpText").GetComponent<Text>().text);
        }

        [Fact]
        public void KilledHeroLeavesATombstoneScoresItsKillerAndRevivesThroughTheVideoAfterTheCountdown()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl killer = Host.All<PlayerCtrl>().First(p => p.isRobot && !p.HasDead);
            int score = killer.PlayerScore, kills = killer.ppData.ScoreArray[0], level = killer.ppData.Level;
            Vector3 at = hero.transform.position;

            // 100000 damage is far beyond any health, so one hit kills. The killer's owner ID
            // credits the kill to that robot.
            hero.OnDamage(100000, killer.OwnerID, null, 0);
            Host.Frames(2);
            Assert.True(hero.HasDead);
            // The tombstone must stand where the hero died, within 0.01 units flat.
            Assert.Contains(Host.All<TombstoneCom>(), t => t.gameObject.activeSelf && Flat(t.transform.position - at) < 0.01f);
            // The score string starts with the kill count followed by @, so one kill more must
            // show there.
            Assert.StartsWith(kills + 1 + "@", killer.ppDataScoreStr);
            Assert.Equal(score + 1, killer.PlayerScore);
            // A kill raises the killer's level by one, and the label caps the shown level at 5.
            Assert.Equal("Lv." + Mathf.Min(level + 1, 5), GameObject.Find("HpUIRoot/Hp_" + killer.OwnerID + "/txtLevel").GetComponent<Text>().text);
            WndReborn reborn = MyGameMgr_Extensions_Normal.instance.WndReborn;
            Assert.True(reborn.gameObject.activeInHierarchy);
            // While the revive window is shown, the round is paused.
            Assert.Equal(GameModeBase.ModeState.Pause, GameModeManager.Instance.GameMode.ModeState1);

            Assert.True(HostInput.Click(reborn.RebornBtn));
            // The revive button starts a countdown that shows 3 at first, and the hero stays dead
            // until it ends.
            Assert.Equal("3", GameObject.Find("Canvas_RebornCountDown(Clone)/txtNum").GetComponent<Text>().text);
            Assert.True(hero.HasDead);
            Host.RunFor(6f);

            Assert.False(hero.HasDead);
            Assert.Equal(hero.maxHealth, hero.Health);
            Assert.False(reborn.gameObject.activeSelf);
            // The six-second run covers the countdown. Afterwards the hero is alive at full
            // health, the window is closed, the round runs again, and the count of video revives
            // left has dropped to 2.
            Assert.Equal(2, LaunchManager.instance.gameRoomCanReviveForAdsNum);
            Assert.Equal(GameModeBase.ModeState.Start, GameModeManager.Instance.GameMode.ModeState1);
        }

        [Fact]
        public void WithoutTheVideoTheRevivePromptsCountdownEndsTheRound()
        {
            PlayerCtrl hero = StartRound();
            // An owner ID of "0" kills the hero without crediting a robot.
            hero.OnDamage(100000, "0", null, 0);
            Host.RunFor(7f);
            WndReborn reborn = MyGameMgr_Extensions_Normal.instance.WndReborn;
            // After 7 s unanswered, the prompt's countdown has reached 1 and the round is still
            // paused.
            Assert.Equal("1", reborn.CountDownTxt.text);
            Assert.Equal(GameModeBase.ModeState.Pause, GameModeManager.Instance.GameMode.ModeState1);
            Host.RunFor(1.5f);
            Assert.True(hero.HasDead);
            // When the prompt runs out, the hero stays dead and the round ends.
            Assert.Equal(GameModeBase.ModeState.End, GameModeManager.Instance.GameMode.ModeState1);
        }

        [Fact]
        public void AfterAMasterSwitchTheHeroStillCastsAndTheRobotsRestartTheirAi()
        {
            PlayerCtrl hero = StartRound();
            string weapon = hero.SkillComponent.SkillEntityCharge.SkillId;
            // Every player object is told the local player is now master, as happens after a
            // master switch.
            foreach (PlayerCtrl p in Host.All<PlayerCtrl>()) p.OnMasterClientSwitched(Photon.Pun.PhotonNetwork.LocalPlayer);
            Host.Frames(2);

            // Only robots that are initialised and alive are required to have rebuilt their AI
            // component.
            Assert.All(Host.All<PlayerCtrl>().Where(p => p.isRobot && p.InitDown && !p.HasDead), r => Assert.NotNull(r.AiComponent));
            Assert.True(HostInput.Click(PlayerButtonEventReg.instance.skillRoot.Find("Skill_" + weapon).gameObject));
            Host.Frame();
            Assert.Equal(weapon, hero.SkillComponent.CurUseSkillId);
        }

        [Fact]
        public void RobotsWalkAndCastThroughTheirAi()
        {
            StartRound();
            List<PlayerCtrl> robots = Host.All<PlayerCtrl>().Where(p => p.isRobot).ToList();
            Dictionary<PlayerCtrl, Vector3> start = robots.ToDictionary(r => r, r => r.transform.position);
            HashSet<PlayerCtrl> cast = new HashSet<PlayerCtrl>();
            // Thirty runs of 0.2 s cover six seconds. After each run, any robot casting a skill at
            // that moment is recorded.
            for (int i = 0; i < 30; i++)
            {
                Host.RunFor(0.2f);
                cast.UnionWith(robots.Where(r => !string.IsNullOrEmpty(r.SkillComponent.CurUseSkillId)));
            }

            Assert.All(robots, r => Assert.NotNull(r.AiComponent));
            // At least one robot must have moved more than 2 units and at least one must have
            // cast. Every robot that cast must do so through the AI skill component.
            Assert.Contains(robots, r => (r.transform.position - start[r]).magnitude > 2f);
            Assert.NotEmpty(cast);
            Assert.All(cast, r => Assert.IsType<AI.AISkillComponent>(r.SkillComponent));
        }
            [Fact]
        public void EatenBeanLevelsTheHeroAndTheBossBallArmourWearsDownAndFallsOff()
        {
            PlayerCtrl hero = StartRound();
            StillRobots(hero, true);
            string weapon = hero.SkillComponent.SkillEntityCharge.SkillId;
            Animator model = hero.characterAni;

            // a big bean gives a hero 16 exp, once: two fill level 1 (20) and leave 12
            MyGameManager.Instance.CreateBeanForPosition(hero.transform.position, BuildingPoolType.BEAN_3);
            Host.RunFor(1f);
            // One big bean gives 16 exp and does not trigger a second time. Two of them give 32,
            // which fills level 1's 20 and leaves 12 at level 2.
            Assert.Equal(16, hero.ppData.PlayerExp);
            MyGameManager.Instance.CreateBeanForPosition(hero.transform.position, BuildingPoolType.BEAN_3);
            Host.RunFor(1f);
            Assert.Equal(2, hero.PlayerLevel);
            Assert.Equal(2, hero.ppData.Level);
            Assert.Equal(12, hero.ppData.PlayerExp);

            MyGameManager.Instance.CreateBeanForPosition(hero.transform.position, BuildingPoolType.BEAN_7_BossBall);
            Host.RunFor(1f);
            // The boss ball puts a RobotComponent armour on the hero. Its animator becomes the
            // hero's, the original model is hidden, and the armour brings its own skill button.
            RobotComponent armour = hero.GetComponentInChildren<RobotComponent>();
            Assert.NotNull(armour);
            Assert.Same(armour.charAni, hero.characterAni);
            Assert.False(model.gameObject.activeSelf);
            Assert.NotNull(PlayerButtonEventReg.instance.skillRoot.Find("Skill_2000011"));
            int health = armour.Health;
            Host.RunFor(3f);
            // Over 3 s the armour's health must drop by between 10 and 15.
            Assert.InRange(health - armour.Health, 10, 15);

            // worn to nothing (as its ticks do): the hero gets its model and skills back, the armour is gone
            armour.OnDamage(armour.Health);
            Host.Frames(2);
            // The hero gets its original animator and model back, and its weapon button reappears.
            Assert.Same(model, hero.characterAni);
            Assert.True(model.gameObject.activeSelf);
            Assert.NotNull(PlayerButtonEventReg.instance.skillRoot.Find("Skill_" + weapon));
            Host.RunFor(2.5f);
            // After 2.5 s the armour object has been destroyed, and Unity's equality operator
            // reports a destroyed object as null.
            Assert.True(armour == null);
            // the model's shot point is back: a hit on the hero shows its effect
            hero.CreateOneHitEffect(hero.transform.position, HitPoolType.SKILL_ID_1001, "");
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void RobotInLavaFlashesAndWalksToTheSafeTile()
        {
            PlayerCtrl hero = StartRound();
            // the robot farthest out gets its own AI back; the others stand
            PlayerCtrl robot = StillRobots(hero, true).Where(r => !r.HasDead).OrderByDescending(r => Flat(r.transform.position)).First();
            robot.ResumeConfigId();
            robot.AI_Init();
            // one tile is left safe (the mode marks the others Down): one along the edge, 7 to 10 away
            Vector3 at = robot.transform.position;
            List<LavaGround> tiles = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList;
            // The safe tile lies 7 to 10 flat units from the robot. Among those, the one whose
            // direction is most nearly at right angles to the line from the centre through the
            // robot is taken, which is a tile along the edge.
            LavaGround safe = tiles.Where(g => Flat(g.transform.position - at) > 7f && Flat(g.transform.position - at) < 10f)
                .OrderBy(g => Mathf.Abs(Vector3.Dot((g.transform.position - at).normalized, at.normalized))).First();
            // Every other tile is marked Down, so the safe tile is the only one left to aim at.
            foreach (LavaGround g in tiles) if (g != safe) g.State = LavaState.Down;
            // it stands in lava, as the lava's trigger marks it
            robot.InUnsafeArea = true;

            bool flashed = false;
            for (int i = 0; i < 50; i++)
            {
                Host.Frame();
                // Within 50 frames the robot must at some frame be casting skill 6001, the flash
                // out of the lava.
                flashed |= robot.SkillComponent.CurUseSkillId == "6001";
            }
            Assert.True(flashed);
            // The flash must bring the robot at least 4.5 units closer to the safe tile than it
            // started.
            Assert.True(Flat(safe.transform.position - robot.transform.position) < Flat(safe.transform.position - at) - 4.5f, "flashed from " + at + " to " + robot.transform.position + ", safe " + safe.transform.position);
            // then it walks onto the tile (its run aims up to 2 units off the centre)
            Host.RunFor(4f);
            // Four more seconds let it walk onto the tile. Since the walk may end up to 2 units
            // from the centre, the check allows 3.
            Assert.True(Flat(safe.transform.position - robot.transform.position) < 3f, "at " + robot.transform.position);
        }

        [Fact]
        public void ARobotInTheLavaWithNoStandingTileLeftRunsItsAiOn()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl robot = StillRobots(hero, true).First(r => !r.HasDead);
            robot.ResumeConfigId();
            robot.AI_Init();
            // every tile is marked down and the robot stands in the lava: its flash has no tile to aim at
            foreach (LavaGround g in MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList) g.State = LavaState.Down;
            robot.InUnsafeArea = true;
            // With no tile standing, the flash has no target. Fifty frames must pass without any
            // exception being raised.
            Host.Frames(50);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ABeanRequestThatArrivesBehindTheCountIsIgnoredAndKeepsTheCount()
        {
            StartRound();
            PhotonView view = MyGameManager.Instance.photonView;
            // beans 1-3 made from the count 0 take it to 3; a request made from 0 as well arrives after them
            view.RPC(MyGameManager.Method_RPC_MyManagerAddBeans, RpcTarget.All, new[] { "1", "2", "3" }, new Vector2[3], "0", 0, (int)BuildingPoolType.BEAN_1, false, Vector3.zero);
            // A request also made from count "0" now arrives behind the count. It must be dropped
            // rather than move the count.
            view.RPC(MyGameManager.Method_RPC_MyManagerAddBeans, RpcTarget.All, new[] { "1" }, new Vector2[1], "0", 0, (int)BuildingPoolType.BEAN_1, false, Vector3.zero);
            // The count is a private field, so it is read through reflection.
            Assert.Equal(3, typeof(MyGameManager).GetField("beanCreateID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MyGameManager.Instance));
        }

        [Fact]
        public void ARobotOnASunkTileLeavesTheLavaForAStandingTileByItsAi()
        {
            PlayerCtrl hero = StartRound();
            // The robot farthest from the hero is used, so the hero is not near it.
            PlayerCtrl robot = StillRobots(hero, true).Where(r => !r.HasDead).OrderByDescending(r => Flat(r.transform.position - hero.transform.position)).First();
            // its tile as a drop leaves it, sunk into the lava; the robot on it runs its own AI again
            LavaGround tile = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>().DropAreaList.OrderBy(g => Flat(g.transform.position - robot.transform.position)).First();
            tile.State = LavaState.Down;
            tile.transform.position = new Vector3(tile.transform.position.x, GameMode_WarlockBattle.MinHeight, tile.transform.position.z);
            // The robot is set just below the floor on the sunk tile and given its own AI. After
            // two frames it must count as being in the lava.
            robot.photonView.RPC("RPC_ChangePos", Photon.Pun.RpcTarget.All, new Vector3(tile.transform.position.x, -1f, tile.transform.position.z), false);
            robot.ResumeConfigId();
            robot.AI_Init();
            Host.Frames(2);
            Assert.True(robot.InUnsafeArea);

            // Up to 300 frames are run, stopping as soon as the robot has left the lava.
            for (int i = 0; i < 300 && robot.InUnsafeArea; i++) Host.Frame();
            Assert.False(robot.HasDead);
            Assert.False(robot.InUnsafeArea);
            // It must still be alive, out of the lava and standing above a height of 0.5, which is
            // back on a tile.
            Assert.True(robot.transform.position.y > 0.5f, "at " + robot.transform.position);
        }

        [Fact]
        public void ARoundLeftWithTheStickHeldStartsTheNextWithTheHeroStandingStill()
        {
            PlayerCtrl hero = StartRound();
            // The stick is held pushed to the right while the hero dies.
            HostInput.PointerDown(PlayerButtonEventReg.instance.joyStick.gameObject, new Vector2(500, 300));
            HostInput.DragTo(new Vector2(600, 300));
            // the hero falls with the stick held; the revive prompt counts down and the round is left
            hero.OnDamage(100000, "0", null, 0);
            // Polls up to 30 half-seconds, 15 s in all, until the menu scene is active again. Only
            // then is the held pointer released.
            for (int i = 0; i < 30 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != Play.Scenes.Menu; i++) Host.RunFor(0.5f);
            HostInput.PointerUp();

            hero = StartRound();
            StillRobots(hero, true);
            Vector3 start = hero.transform.position;
            Host.RunFor(0.5f);
            // In the next round the hero must not walk on from the stale stick input, moving less
            // than 0.05 units in 0.5 s.
            Assert.True((hero.transform.position - start).magnitude < 0.05f, "walked from " + start + " to " + hero.transform.position);
        }

        /// <summary>
        /// The length of a vector in the XZ plane, ignoring height, for distances across the floor.
        /// </summary>
        static float Flat(Vector3 v)
        {
            return new Vector2(v.x, v.z).magnitude;
        }

        [Fact]
        public void RobotHitsAreScaledByItsModelAndExpOverTheLevelsNeedCarriesOn()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl robot = Host.All<PlayerCtrl>().First(p => p.isRobot);
            int health = hero.Health;
            // A hit with the robot's transform is scaled by 0.5 plus one hundredth of its model
            // ID, then rounded. For model 10, 40 × 0.6 = 24.
            hero.OnDamage(40, robot.OwnerID, null, 0, robot.transform);
            Assert.Equal(health - Mathf.RoundToInt(40 * (0.5f + robot.ppData.ModelId * 0.01f)), hero.Health);
            health = hero.Health;
            // A hit with no attacker transform is taken unscaled.
            hero.OnDamage(40, "0", null, 0);
            Assert.Equal(health - 40, hero.Health);

            // level 1 needs 20 exp, level 2 needs 40
            hero.AddScore(25);
            // A frame after each AddScore lets the level-up take effect before it is read.
            Host.Frame();
            Assert.Equal(2, hero.ppData.Level);
            Assert.Equal(5, hero.ppData.PlayerExp);
            hero.AddScore(34);
            Host.Frame();
            Assert.Equal(2, hero.ppData.Level);
            hero.AddScore(1);
            Host.Frame();
            Assert.Equal(3, hero.ppData.Level);
            Assert.Equal(0, hero.ppData.PlayerExp);
        }

        [Fact]
        public void ARobotSentPastTheFloorsEdgeWalksToTheEdgeAndNoFurther()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl robot = StillRobots(hero, true).First(r => !r.HasDead);
            // The robot's AI is cleared so only the move below drives it.
            robot.AiComponent.Clear();
            robot.photonView.RPC("RPC_ChangePos", Photon.Pun.RpcTarget.All, new Vector3(3f, 1.1f, 0f), false);
            // the open ground of the NavMesh goes on past the tiles (the row ends at 13.5), as a point a saunter picks can
            robot.AiMoveComponent.Move(new Vector3(40f, 0f, 0f), 0f, null);
            Host.RunFor(5f);
            Assert.False(robot.HasDead);
            Assert.False(robot.InUnsafeArea);
            // After 5 s the robot must be alive, out of the lava, and stopped between 11 and 13.5
            // on x.
            Assert.InRange(robot.transform.position.x, 11f, 13.5f);
        }

        [Fact]
        public void ARobotAtTheTopLevelStillChargesPastItsLevelsStart()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl robot = StillRobots(hero, true).First(r => !r.HasDead);
            // its own AI again, with its skills, far from the hero
            robot.ResumeConfigId();
            robot.AI_Init();
            // a killer's level, capped at 5: the charge starts at 5 s and the robot can still hold it longer
            robot.photonView.RPC(PlayerCtrl.Method_RPC_RefreshLevel, Photon.Pun.RpcTarget.All, 5);
            float charge = 0;
            for (int i = 0; i < 50; i++)
            {
                Host.Frame();
                // Keeps the longest charge seen over 50 frames. Holding past the starting press
                // time must still give a charge above 0.5.
                charge = Mathf.Max(charge, robot.TrullyPressTime);
            }
            Assert.Equal(5f, robot.InitPressTime);
            Assert.True(charge > 0.5f, "charge " + charge);
        }

        [Fact]
        public void AiRowRunsOnlyWhenItsConditionsHoldAndInterruptsOnlyTheActionItNames()
        {
            StartRound();
            PlayerCtrl robot = Host.All<PlayerCtrl>().First(p => p.isRobot && p.AiComponent != null && !p.HasDead);
            AIDataList rows = BaseRefDataSingleton<AIDataList>.Instance;
            // Builds a standalone AI row from the table row with the given ID, bound to this
            // robot's AI component, so its condition and interrupt rules can be checked without
            // running it.
            AI.AIBase Row(int id)
            {
                AI.AIBase ai = new AI.AIBase();
                ai.Init(robot.AiComponent, rows.GetDataByID(id));
                return ai;
            }
            AI.AIBase flee = Row(1), goLand = Row(2), skill = Row(3), getScore = Row(15);

            // row 1 flashes out of lava with 6001: in lava and 6001 off cooldown
            robot.InUnsafeArea = false;
            // Row 1 needs the robot in the lava and skill 6001 off cooldown. Once 6001 is put on
            // cooldown, row 1 fails and row 2 holds instead.
            Assert.False(flee.CheckCondition());
            robot.InUnsafeArea = true;
            Assert.True(flee.CheckCondition());
            robot.SkillComponent.GetSkillItemBySkillId("6001").GoToCD(true);
            Assert.False(flee.CheckCondition());
            Assert.True(goLand.CheckCondition());

            // -1 interrupts every action, another type only the action of that type, and only an interruptible one
            Assert.True(flee.CanInterruptOtherAI(skill) && flee.CanInterruptOtherAI(goLand));
            Assert.True(skill.CanInterruptOtherAI(getScore));
            Assert.False(skill.CanInterruptOtherAI(goLand));
            Assert.True(getScore.ActionPart.CanInterrupt());
            // Row 15's action can be interrupted and row 2's cannot. Row 15 cannot interrupt row
            // 3.
            Assert.False(goLand.ActionPart.CanInterrupt());
            Assert.False(getScore.CanInterruptOtherAI(skill));
        }
    }
}
