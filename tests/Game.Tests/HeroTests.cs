using System.Collections.Generic;
using System.Linq;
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
            GameDataManager.HandGuideLevel = 20;
            MenuTests.StartMenu();
            LaunchManager.instance.GameStartButton(RoomType.LavaRank);
            Host.RunFor(8f);
            for (int i = 0; i < 10 && GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.Start; i++) Host.RunFor(0.5f);
            Assert.Equal(GameModeBase.ModeState.Start, GameModeManager.Instance.GameMode.ModeState1);
            return Host.All<PlayerCtrl>().Single(p => !p.isRobot);
        }

        [Fact]
        public void HeroWalksWhileTheStickIsHeldAndStopsOnRelease()
        {
            PlayerCtrl hero = StartRound();
            Vector3 start = hero.transform.position;
            Vector2 toCentre = new Vector2(-start.x, -start.z).normalized;
            GameObject stick = PlayerButtonEventReg.instance.joyStick.gameObject;

            HostInput.PointerDown(stick, new Vector2(500, 300));
            HostInput.DragTo(new Vector2(500, 300) + toCentre * 100f);
            Host.RunFor(0.5f);
            Vector3 walked = hero.transform.position - start;
            Assert.True(Vector2.Dot(new Vector2(walked.x, walked.z), toCentre) > 0.3f, "walked " + walked);
            Assert.True(Vector3.Dot(hero.characterAni.transform.forward, new Vector3(toCentre.x, 0f, toCentre.y)) > 0.9f);

            HostInput.PointerUp();
            Host.RunFor(0.2f);
            Vector3 stopped = hero.transform.position;
            Host.RunFor(0.5f);
            Assert.True((hero.transform.position - stopped).magnitude < 0.05f);
        }

        [Fact]
        public void SkillButtonCastsAtTheAimedRobotAndLowersItsHealthOnItsBar()
        {
            PlayerCtrl hero = StartRound();
            SearchSystem search = hero.search_T.GetComponent<SearchSystem>();
            List<PlayerCtrl> robots = Host.All<PlayerCtrl>().Where(p => p.isRobot).ToList();
            Transform root = PlayerButtonEventReg.instance.skillRoot;
            GameObject button = Enumerable.Range(0, root.childCount).Select(i => root.GetChild(i).gameObject).First(b => b.activeSelf);
            string skillId = button.name.Substring("Skill_".Length);

            // the robots walk and dodge: walk to the aimed one with the stick and cast when it is in reach, until one is hit
            GameObject stick = PlayerButtonEventReg.instance.joyStick.gameObject;
            PlayerCtrl hit = null;
            for (int i = 0; i < 300 && hit == null && !hero.HasDead; i++)
            {
                if (search.Target != null)
                {
                    Vector3 to = search.Target.transform.position - hero.transform.position;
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
                hit = robots.FirstOrDefault(r => r.ppData.DamageList.ContainsKey(hero.OwnerID));
            }

            Assert.True(hit != null, "no robot hit; hero dead " + hero.HasDead + " t " + Time.time + " cd " + hero.SkillComponent.InSkillCD(skillId) + " tgt " + (search.Target == null ? "none" : "" + (search.Target.transform.position - hero.transform.position)));
            Assert.True(hit.Health < hit.maxHealth);
            Assert.Equal(hit.Health.ToString(), GameObject.Find("HpUIRoot/Hp_" + hit.OwnerID + "/HpText").GetComponent<Text>().text);
        }

        [Fact]
        public void KilledHeroRevivesThroughTheVideoInWndReborn()
        {
            PlayerCtrl hero = StartRound();
            PlayerCtrl killer = Host.All<PlayerCtrl>().First(p => p.isRobot && !p.HasDead);

            hero.OnDamage(100000, killer.OwnerID, null, 0);
            Host.Frames(2);
            Assert.True(hero.HasDead);
            Assert.StartsWith("1@", killer.ppDataScoreStr);
            WndReborn reborn = MyGameMgr_Extensions_Normal.instance.WndReborn;
            Assert.True(reborn.gameObject.activeInHierarchy);
            Assert.Equal(GameModeBase.ModeState.Pause, GameModeManager.Instance.GameMode.ModeState1);

            Assert.True(HostInput.Click(reborn.RebornBtn));
            Host.RunFor(6f);

            Assert.False(hero.HasDead);
            Assert.Equal(hero.maxHealth, hero.Health);
            Assert.False(reborn.gameObject.activeSelf);
            Assert.Equal(2, LaunchManager.instance.gameRoomCanReviveForAdsNum);
            Assert.Equal(GameModeBase.ModeState.Start, GameModeManager.Instance.GameMode.ModeState1);
        }

        [Fact]
        public void RobotsWalkAndCastThroughTheirAi()
        {
            StartRound();
            List<PlayerCtrl> robots = Host.All<PlayerCtrl>().Where(p => p.isRobot).ToList();
            Dictionary<PlayerCtrl, Vector3> start = robots.ToDictionary(r => r, r => r.transform.position);
            HashSet<PlayerCtrl> cast = new HashSet<PlayerCtrl>();
            for (int i = 0; i < 30; i++)
            {
                Host.RunFor(0.2f);
                cast.UnionWith(robots.Where(r => !string.IsNullOrEmpty(r.SkillComponent.CurUseSkillId)));
            }

            Assert.All(robots, r => Assert.NotNull(r.AiComponent));
            Assert.Contains(robots, r => (r.transform.position - start[r]).magnitude > 2f);
            Assert.NotEmpty(cast);
            Assert.All(cast, r => Assert.IsType<AI.AISkillComponent>(r.SkillComponent));
        }
    }
}
