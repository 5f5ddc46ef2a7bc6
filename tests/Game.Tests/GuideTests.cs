/*
 * Drives the menu's newbie guide through the engine host and checks which guide step it shows and
 * where each step leads. StartMenu seeds the guide level, the player level and the count of
 * feature guides done before the menu opens, because the step shown at start is chosen from those
 * values. Steps reads the open guide panel through reflection, and DragStrip moves a carousel
 * strip with a simulated drag. The same helpers serve the lobby test and the hero and wings
 * carousel tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class GuideTests : EngineTest
    {
        /// <summary>
        /// The guide panel's behaviour object, whose Step fields and step buttons the tests read
        /// and click.
        /// </summary>
        static WndNewbieMono Guide { get { return WndNewbiePanel.Instance.mono; } }

        static void StartMenu(int guideLevel, int playerLevel, int featureGuidesDone)
        {
            // These three values must be set before MenuTests.StartMenu, since the guide step is
            // chosen as the menu opens.
            GameDataManager.HandGuideLevel = guideLevel;
            // The player level is stored as a JSON string with Level and Exp fields, so the level
            // is spliced into that text.
            GameDataManager.PlayerLevelUpData = "{\"Level\":" + playerLevel + ",\"Exp\":0}";
            PlayerPrefs.SetInt("WndNewMain_FeatureGuide", featureGuidesDone);
            MenuTests.StartMenu();
        }

        /// <summary>The numbers of the steps the guide panel shows, "" while it is closed.</summary>
        static string Steps()
        {
            if (!WndNewbiePanel.Instance.isOpen) return "";
            // The step objects are public fields named Step1 to Step12, so each is read by name
            // through reflection and kept when active. A panel showing step 8 alone gives "8", and
            // a panel with no active step gives "".
            return string.Join(",", Enumerable.Range(1, 12).Where(i => ((GameObject)typeof(WndNewbieMono).GetField("Step" + i).GetValue(Guide)).activeSelf));
        }

        /// <summary>Drags the carousel strip by dx, or (absolute) so that it ends at x.</summary>
        static void DragStrip(GameObject strip, float x, bool absolute)
        {
            // An absolute target becomes a relative drag from the strip's current local x. From
            // -612, an absolute x of -100 is a drag of +512. The drag always has no vertical part
            // and runs over 5 steps.
            HostInput.Drag(strip, Vector2.zero, new Vector2(absolute ? x - strip.transform.localPosition.x : x, 0), 5);
        }

        /// <summary>
        /// Each row gives the guide level, the player level, the number of feature guides done and
        /// the steps expected. A step only appears once the player level reaches its row: guide 4
        /// shows nothing at level 7 and step 4 at level 8. At guide 5 the count of feature guides
        /// done picks step 5, 9 or 11, and once three are done nothing is shown.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 0, "2")]
        [InlineData(3, 9, 0, "3")]
        [InlineData(4, 7, 0, "")]
        [InlineData(4, 8, 0, "4")]
        [InlineData(5, 8, 0, "")]
        [InlineData(5, 9, 0, "5")]
        [InlineData(5, 10, 1, "9")]
        [InlineData(5, 11, 2, "11")]
        [InlineData(5, 11, 3, "")]
        public void TheGuideLevelAndThePlayerLevelChooseTheStepShownAtStart(int guideLevel, int playerLevel, int featureGuidesDone, string steps)
        {
            StartMenu(guideLevel, playerLevel, featureGuidesDone);

            Assert.Equal(steps, Steps());
            // Host.Exceptions gathers exceptions raised while the host ran, so an empty list means
            // the menu opened cleanly.
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ARankPastTheLastTierStillShowsTheFirstStep()
        {
            // A rank far past any tier must not stop the first step from showing or throw while
            // the menu opens.
            GameDataManager.PlayerRank = 1000000;
            StartMenu(0, 1, 0);

            Assert.Equal("1", Steps());
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void StepOneStartsTheGuideBattleWithItsHandGuideAndLeavingItStartsARankedRound()
        {
            MenuTests.StartMenu();
            // Step one leaves the menu for the guide battle, so the guide panel closes and the
            // room type switches.
            HostInput.Click(Guide.Step1Btn);
            Assert.Equal("", Steps());
            Assert.Equal(RoomType.LavaGuide, GameDataManager.RoomType);

            // The exit button stays hidden for at least the first second. After about 5.1 s in
            // all, the hand guide and the exit button are both shown.
            Host.RunFor(1f);
            Assert.False(WndNewGuidePanel.Instance.mono.ExitBtn.activeSelf);
            Host.RunFor(4.1f);
            Assert.True(WndNewHandGuide.Instance.mono.gameObject.activeSelf);
            Assert.True(WndNewGuidePanel.Instance.mono.ExitBtn.activeSelf);
            HostInput.Click(WndNewGuidePanel.Instance.mono.ExitBtn);

            // Leaving the guide battle raises the guide level to 1 and queues a ranked round in
            // the wait window.
            Assert.Equal(1, GameDataManager.HandGuideLevel);
            Assert.False(WndNewHandGuide.Instance.mono.gameObject.activeSelf);
            Assert.Equal(RoomType.LavaRank, GameDataManager.RoomType);
            Assert.True(WndNewWait.Instance.isOpen);
        }

        [Fact]
        public void StepTwoBuysHeroesUntilTwoCanMergeAndTheMergeLeadsToStepThree()
        {
            StartMenu(1, 1, 0);
            // The first click on the step-two button buys a hero and leaves step two shown. The
            // 1.5 s wait lets it settle before the second click buys again.
            HostInput.Click(Guide.Step2Btn);
            Host.RunFor(1.5f);
            Assert.Equal("2", Steps());
            HostInput.Click(Guide.Step2Btn);
            Host.RunFor(1.5f);
            // After the second purchase the guide level is 2, the panel closes, and the merge
            // guide shows its mask.
            Assert.Equal(2, GameDataManager.HandGuideLevel);
            Assert.Equal("", Steps());
            Assert.True(WndNewMain.Instance.mono.GetComponent<CombineGuideLogic>().ImageMask.activeSelf);

            // The hero keyed 2 in the pet list is dragged onto the first grid cell to merge it.
            // Its world position is flattened to screen-plane coordinates for the drag.
            PetItemBase pet = WndNewMain.Instance._dicPetItemList[2];
            Vector3 from = pet.transform.position, to = WndNewMain.Instance.mono.gridBaseMono._list[0].transform.position;
            HostInput.Drag(pet.gameObject, new Vector2(from.x, from.y), new Vector2(to.x, to.y), 5);
            Host.RunFor(1f);
            // The merge opens the unlock window, and only confirming it moves the guide on to
            // level 3 and step 3.
            HostInput.Click(WndNewUnLock.Instance.mono.objOK);

            Assert.Equal(3, GameDataManager.HandGuideLevel);
            Assert.Equal("3", Steps());
            // Step three labels the panel with the player's nickname.
            Assert.Equal(GameDataManager.PlayerNickname, Guide.txtPlayerName.text);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void StepFourEndsTheGuideAndStartsAnEndlessRound()
        {
            StartMenu(4, 8, 0);
            HostInput.Click(Guide.Step4Btn);

            // Step four ends the guide at level 5 and starts an endless round rather than a ranked
            // one.
            Assert.Equal(5, GameDataManager.HandGuideLevel);
            Assert.Equal("", Steps());
            Assert.Equal(RoomType.LavaRankDeadFight, GameDataManager.RoomType);
            Assert.True(WndNewWait.Instance.isOpen);
        }

        [Fact]
        public void LotteryGuideOpensTheWheelAndSpinsItForFree()
        {
            StartMenu(5, 9, 0);
            // The lottery step opens the wheel window and moves the guide on to step 8 at the spin
            // button.
            HostInput.Click(Guide.Step5_btn);
            Assert.True(WndNewLottery3.Instance.isOpen);
            Assert.Equal("8", Steps());

            HostInput.Click(Guide.Step8_btn);
            Assert.Equal("", Steps());
            // The guided spin counts as a play. The 6 s run lets the wheel stop, after which the
            // reward is shown.
            Assert.Equal(1, WndNewLottery3.LotteryPlayCount);
            Host.RunFor(6f);
            Assert.True(WndNewLottery3.Instance.mono.goRewardShow.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void EggGuideOpensTheCapsuleWindowAndDrawsForFree()
        {
            StartMenu(5, 10, 1);
            // The egg button's parent stays hidden until the egg guide is clicked, and only then
            // is it shown.
            Assert.False(WndNewMain.Instance.mono.btnEgg.transform.parent.gameObject.activeSelf);
            HostInput.Click(Guide.Step9_btn);
            Assert.True(WndNewCapsuleToys.Instance.isOpen);
            Assert.True(WndNewMain.Instance.mono.btnEgg.transform.parent.gameObject.activeSelf);
            Assert.Equal("10", Steps());

            HostInput.Click(Guide.Step10_btn);
            // The guided draw runs for 6 s, after which a reward description has been written.
            Host.RunFor(6f);
            Assert.Equal("", Steps());
            Assert.False(string.IsNullOrEmpty(WndNewCapsuleToys.Instance.mono.text_RewardDes.text));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void TimeShopGuideOpensTheMenuAndThenTheTimeShop()
        {
            StartMenu(5, 11, 2);
            HostInput.Click(Guide.Step11_btn);
            // The time-shop step first opens the main menu at step 12. Clicking step 12 closes the
            // menu again and opens the time shop.
            Assert.True(WndNewMain.Instance.mono.objMenu.activeSelf);
            Assert.Equal("12", Steps());

            HostInput.Click(Guide.Step12_btn);
            Assert.Equal("", Steps());
            Assert.False(WndNewMain.Instance.mono.objMenu.activeSelf);
            Assert.True(WndNewTimeShop.Instance.isOpen);
        }

        [Fact]
        public void LobbySlotsFillOneByOneAsPlayersJoin()
        {
            StartMenu(5, 1, 0);
            // Starting a ranked round opens the wait window with ten slots, of which only the
            // player's own is uncovered at first.
            LaunchManager.instance.GameStartButton(RoomType.LavaRank);
            WndNewWaitMono wait = WndNewWait.Instance.mono;
            Assert.Equal("1/10", wait.CheckNum.text);
            Assert.Equal(new[] { GameDataManager.PlayerNickname }, wait._infoList.Where(s => !s.objCover.activeSelf).Select(s => s.txtItemName.text));

            Host.RunFor(1f);
            // The joined count is the number before the slash in a label such as "4/10".
            int joined = int.Parse(wait.CheckNum.text.Split('/')[0]);
            // After one second between 3 and 10 players have joined. The count must match the
            // slots that are uncovered and show a name.
            Assert.InRange(joined, 3, 10);
            Assert.Equal(joined, wait._infoList.Count(s => !s.objCover.activeSelf && s.txtItemName.gameObject.activeSelf));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void DraggingTheHeroCarouselSelectsTheHeroUnderTheMarker()
        {
            // Three heroes are unlocked, so the carousel has heroes 1 to 3 to choose from.
            GameDataManager.PlayerMaxModelId = 3;
            StartMenu(5, 1, 0);
            HostInput.Click(WndNewMain.Instance.mono.btnSelect);
            // One frame lets the select window lay out its strip before it is dragged.
            Host.Frame();
            WndNewSelectMono select = WndNewSelect.Instance.mono;

            // An absolute drag to -1124 selects hero 3. A relative drag of +40 to the right from
            // there is already enough to step back to hero 2.
            DragStrip(select.objGrid, -1124, true);
            Assert.Equal(BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(3).GetName(), select.txtHeroName.text);
            DragStrip(select.objGrid, 40, false);
            Assert.Equal(BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(2).GetName(), select.txtHeroName.text);

            HostInput.Click(select.btnSelect);
            Assert.Equal(2, GameDataManager.PlayerCurrModelId);

            // reopened, the window keeps the chosen hero centred; then back to hero 1
            HostInput.Click(WndNewMain.Instance.mono.btnSelect);
            // After hero 2 is chosen, reopening the window centres the strip at -612. An absolute
            // drag to -100 then selects hero 1.
            Assert.Equal(-612f, select.objGrid.transform.localPosition.x);
            DragStrip(select.objGrid, -100, true);
            Assert.Equal(BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(1).GetName(), select.txtHeroName.text);
            HostInput.Click(select.btnClose);
        }

        [Fact]
        public void DraggingTheWingsCarouselSelectsTheWingUnderTheMarker()
        {
            StartMenu(5, 1, 0);
            HostInput.Click(WndNewMain.Instance.mono.btnWings);
            Host.Frame();
            WndNewWingsSelectMono wings = WndNewWingsSelect.Instance.mono;

            // The same drag logic drives the wings strip. An absolute drag to -1100 selects level
            // 3, and a relative +600 from there selects level 2.
            DragStrip(wings.objGrid, -1100, true);
            Assert.Equal(3, WndNewWingsSelect._selectLvl);
            Assert.Equal(BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(3).GetWingsName(), wings.wingsNameText.text);
            DragStrip(wings.objGrid, 600, false);
            Assert.Equal(2, WndNewWingsSelect._selectLvl);
            HostInput.Click(wings.btnClose);
        }
    }
}
