/*
 * Exercises the part-A menu windows by clicking their buttons through HostInput and advancing time
 * through Host. Each test then asserts on the saved GameDataManager values, the PlayerPrefs keys
 * and the visible widgets. Most tests begin with StartMenu, which seeds the guide level, the
 * diamond count and today's calendar key before the menu builds, so windows that pop up on start
 * stay shut. Daily limits are reset by writing an old date under each window's recover-date key.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main-menu windows of part A, each used as a player would, then the rules they rest on.</summary>
    public class WindowsATests : EngineTest
    {
        /// <summary>The menu started past the newbie guide, with the given diamonds and today's calendar already shown.</summary>
        static void StartMenu(int diamonds)
        {
            // A guide level of 10 keeps the newbie panel out of the way; the rename test sets 3 so
            // that it enters the guide instead.
            GameDataManager.HandGuideLevel = 10;
            GameDataManager.PlayerCurrencyCT = diamonds;
            // Storing today's date under the calendar key keeps the daily calendar from opening on
            // top of the menu.
            PlayerPrefs.SetString(WndNewEightDay.DayKey, CommonFunction.Getxxxx_xx_xx_Date());
            MenuTests.StartMenu();
        }

        static void Click(GameObject go)
        {
            // Fails with the object's name when the simulated touch reached nothing, rather than
            // letting a later assertion fail without context.
            Assert.True(HostInput.Click(go), go.name + " took no touch");
        }

        [Fact]
        public void TopBarShowsEnergyRefillBuffCooldownAndAutoMergeTime()
        {
            // Energy is 20 out of a cap of 30, with 125 seconds left to the next point. The bar is
            // expected to read 02:04, one second below the stored value.
            PlayerPrefs.SetInt("EnergySystem_Count", 20);
            PlayerPrefs.SetInt("EnergySystem_RestSec", 125);
            AutoSystem.AutoTime = 0;
            StartMenu(0);
            WndNewCommonMono top = WndNewCommon.Instance.mono;
            Assert.Equal("20/30", top.energyCount.text);
            Assert.Equal("02:04", top.nowRecoverTimeCount.text);

            // The buff is bought through its video button. Afterwards the small buff icon and its
            // countdown show, and the red dot goes away.
            Click(top.startbuffBtn);
            Click(WndNewStartBuff.Instance.mono.objAds);
            Assert.True(GameDataManager.PlayerBattleBuffType > 0);
            Assert.True(top.StartBuffSmallObj.activeSelf);
            Assert.True(top.startBuffCountDown_Root.activeSelf);
            Assert.False(top.startBuff_Reddot.activeSelf);

            // Two clicks on the top-bar button are needed before 300 seconds (five minutes) of
            // auto merge are granted.
            Click(top.autoCombineBtn);
            Click(top.autoCombineBtn);
            Assert.Equal(300, AutoSystem.AutoTime);
            // Just over one second later, the 300-second timer reads 04:59.
            Host.RunFor(1.05f);
            Assert.Equal("04:59", top.autoCombineText.text);
            Assert.False(top.autoCombineName_Root.activeSelf);
            // AutoTime is set back to zero so that no auto merge runs into later tests.
            AutoSystem.AutoTime = 0;
        }

        [Fact]
        public void AdsGoldGrantsTheLastHerosPrice()
        {
            StartMenu(0);
            WndAdsGold.Instance.OnOpen();
            // The offer shows 100 gold. The gold balance is kept as text, so it is compared as a
            // string.
            Assert.Equal("100", WndAdsGold.Instance.mono.textNum.text);
            Click(WndAdsGold.Instance.mono.btnAds);
            Assert.Equal("600", GameDataManager.PlayerCurrencyDT);
            Assert.False(WndAdsGold.Instance.isOpen);
        }

        [Fact]
        public void HatTrickSpendsAPlayShufflesAndGrantsThePickedHat()
        {
            StartMenu(0);
            WndHatTrickMono m = WndHatTrick.Instance.mono;
            WndHatTrick.Instance.OnOpen();
            // A fresh day starts with five plays.
            Assert.Equal("Plays left today: 5", m.text_TodayTimes.text);
            Click(m.btnAds);
            // Watching the video and pressing play starts the shuffle. A hat clicked during the
            // shuffle grants nothing, so the diamonds stay at zero.
            Click(m.btnPlay);
            Click(m.wndItems[0].transformHat.gameObject);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);

            // The buttons stay hidden while the hats shuffle. After 3.5 s the shuffle has stopped
            // and hat 1 shows its effect, ready to be picked.
            Assert.False(m.btns.activeSelf);
            Host.RunFor(3.5f);
            Assert.True(m.wndItems[1].goFx.activeSelf);
            Click(m.wndItems[1].transformHat.gameObject);
            Host.RunFor(1f);
            // Picking hat 1 pays its Value in diamonds and uses one of the five plays, and the
            // label then shows four left.
            Assert.Equal(m.wndItems[1].Value, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(4, WndHatTrick.DailyCount);
            Assert.False(WndHatTrick.Instance.isRolling);
            Assert.Equal("Plays left today: 4", m.text_TodayTimes.text);
        }

        [Fact]
        public void AutoCombineOfferBuysFiveMinutes()
        {
            AutoSystem.AutoTime = 0;
            StartMenu(0);
            WndNewAutoCombine.Instance.OnOpen();
            // The offer's text and the 300 seconds it grants both amount to five minutes.
            Assert.Equal("Heroes merge by themselves for 5 minutes", WndNewAutoCombine.Instance.mono.autoDes.text);
            Click(WndNewAutoCombine.Instance.mono.adsObj);
            Assert.Equal(300, AutoSystem.AutoTime);
            Assert.False(WndNewAutoCombine.Instance.isOpen);
            // Reset so that auto merge does not carry into other tests.
            AutoSystem.AutoTime = 0;
        }

        [Fact]
        public void BattlePickerSetsTheMainWindowsMode()
        {
            StartMenu(0);
            Click(WndNewMain.Instance.mono.btnBattleMode);
            Click(WndNewBattle.Instance.mono.objBtn_2);
            Assert.Equal(2, WndNewMain.Instance._selectBattleMode);
            Assert.Equal("Endless Battle", WndNewMain.Instance.mono.txtBattle_Language.text);
            Assert.False(WndNewBattle.Instance.isOpen);
        }

        [Fact]
        public void CapsuleToysFreeDrawFirstThenVideoDrawsCounted()
        {
            StartMenu(0);
            WndNewCapsuleToysMono m = WndNewCapsuleToys.Instance.mono;
            WndNewCapsuleToys.Instance.OnOpen();
            // The day's free draw is offered first. The video button appears only once the free
            // draw is used.
            Assert.True(m.btnAds_Free.activeSelf);
            Assert.False(m.btnAds.activeSelf);

            Click(m.btnAds_Free);
            Assert.True(m.btnAds.activeSelf);
            // 2.2 s lets the draw animation finish and show the reward panel. A free draw leaves
            // the five video draws untouched.
            Host.RunFor(2.2f);
            Assert.True(m.btnRewardRoot.activeSelf);
            Assert.True(m.purpleLight.activeSelf);
            Assert.StartsWith("You got Purple Egg", m.text_RewardDes.text);
            Assert.Equal(5, GameDataManager.PlayerCapsuleToysRewardCount);

            Click(m.btnRewardGet);
            // A video draw takes one of the five, leaving 4, and the counter shows 4/5.
            Click(m.btnAds);
            Host.RunFor(2.2f);
            Assert.Equal(4, GameDataManager.PlayerCapsuleToysRewardCount);
            Assert.Equal("Today:(4/5)", m.text_TodayTimes.text);
            Assert.False(WndNewCapsuleToys.Instance.isRolling);
        }

        [Fact]
        public void ChallengeClaimsClearedTiersOnceAndRetriesAfterALoss()
        {
            // AI level 3 with a battle allowed and a season time of now: the battle button shows,
            // tier 1 offers no claim, and tier 4 is shown greyed out.
            GameDataManager.PlayerSeasonAiLevel = 3;
            GameDataManager.PlayerSeasonCanBattle = 1;
            GameDataManager.PlayerSeasonTime = CommonFunction.GetLongTime(System.DateTime.Now);
            StartMenu(0);
            WndNewChallengeMono m = WndNewChallenge.Instance.mono;
            Click(WndNewMain.Instance.mono.btnChallenge);
            Assert.True(m.btnBattle.activeSelf);
            Assert.False(m.item_1.objGet.activeSelf);
            Assert.True(m.item_4.objItemToggle.activeSelf);
            Assert.True(m.item_4.objGray.activeSelf);

            // Claiming tier 3 adds 30 diamonds, records the claim in PlayerSeasonGetReward3, and
            // swaps the claim button for the claimed mark.
            Click(m.item_3.objGet);
            Assert.Equal(30, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(1, GameDataManager.PlayerSeasonGetReward3);
            Assert.True(m.item_3.objHadGet.activeSelf);
            Assert.False(m.item_3.objGet.activeSelf);

            // At AI level 5 the battle button is disabled. The double claim of tier 5 adds 150
            // diamonds, taking the balance from 30 to 180.
            GameDataManager.PlayerSeasonAiLevel = 5;
            WndNewChallenge.Instance.OnOpen();
            Assert.True(m.btnDisable.activeSelf);
            Click(m.item_5.objDoubleGet);
            Assert.Equal(180, GameDataManager.PlayerCurrencyCT);

            // A lost run (level 2, no battle left) is restarted by the video. The level goes back
            // to 0 and one battle is allowed again.
            GameDataManager.PlayerSeasonAiLevel = 2;
            GameDataManager.PlayerSeasonCanBattle = 0;
            WndNewChallenge.Instance.OnOpen();
            Click(m.btnAds);
            Assert.Equal(0, GameDataManager.PlayerSeasonAiLevel);
            Assert.Equal(1, GameDataManager.PlayerSeasonCanBattle);
            Assert.True(m.btnBattle.activeSelf);
        }

        [Fact]
        public void ChanceTableShowsTheWheelsOdds()
        {
            StartMenu(0);
            WndNewChanceMono m = WndNewChance.Instance.mono;
            WndNewChance.Instance.OnOpen();
            Assert.Equal("Prize Chances", m.txtTitle.text);
            Assert.Equal("Diamondsx20", m.item_4.txtItemName.text);
            Assert.Equal("9%", m.item_4.txtItemValue.text);
            Assert.Equal("Herox4", m.item_6.txtItemName.text);
            // The odds of the six rows must add up to exactly 100 percent.
            int sum = 0;
            foreach (WndNewChanceItemMono row in new[] { m.item_1, m.item_2, m.item_3, m.item_4, m.item_5, m.item_6 }) sum += row.itemValue;
            Assert.Equal(100, sum);
        }

        [Fact]
        public void RenameFromTheGuideFiltersTheNameAndThenOpensTheCalendar()
        {
            // Guide level 3 leaves the newbie panel at its third step, whose button opens the
            // rename window.
            GameDataManager.HandGuideLevel = 3;
            PlayerPrefs.SetString(WndNewEightDay.DayKey, CommonFunction.Getxxxx_xx_xx_Date());
            MenuTests.StartMenu();
            WndNewChangeNameMono m = WndNewChangeName.Instance.mono;
            Click(WndNewbiePanel.Instance.mono.Step3Btn);
            Assert.True(WndNewChangeName.Instance.isOpen);

            // The change button fills in a generated name that differs from the current one.
            Click(m.btnChange);
            Assert.NotEqual(GameDataManager.PlayerNickname, m.inputPlayerName.text);
            // The banned part of the typed name is masked before it is saved and shown, with one
            // asterisk for each of its four letters.
            m.inputPlayerName.text = "Bigshit";
            Assert.False(WndNewEightDay.Instance.isOpen);
            Click(m.btnOK);
            Assert.Equal("Big****", GameDataManager.PlayerNickname);
            Assert.Equal("Big****", WndNewMain.Instance.mono.txtPlayerName.text);
            Assert.False(WndNewChangeName.Instance.isOpen);
            // Confirming the name closes the window and then opens the calendar, even though
            // today's date is already stored under the calendar key.
            Assert.True(WndNewEightDay.Instance.isOpen);
        }

        [Fact]
        public void CountryPickIsSavedOnConfirm()
        {
            StartMenu(0);
            WndNewCountrySelect.Instance.OnOpen();
            // Inactive cells are dropped so that the indexes match the visible list.
            WndNewCountrySelectItemMono[] cells = System.Array.FindAll(WndNewCountrySelect.Instance.mono.GetComponentsInChildren<WndNewCountrySelectItemMono>(),
                c => c.gameObject.activeInHierarchy);
            // The first country starts ticked. Picking the third country and confirming saves its
            // short name as the local country.
            Assert.True(cells[0].chosenTickObj.activeSelf);
            Click(cells[2].btnGet.gameObject);
            Click(WndNewCountrySelect.Instance.mono.confirmObj);
            Assert.Equal(BaseRefDataSingleton<RefCountryList>.Instance.refList[2].ShortName, BaseRefDataSingleton<RefCountryList>.Instance.GetLocalCountry());
        }

        [Fact]
        public void ConfirmationsRunTheirActionOnOk()
        {
            StartMenu(0);
            int ran = 0;
            WndNewConfirmation.Instance.Show("Sure?", () => ran++);
            // A second OK click runs nothing, so the action fires once per Show. The message text
            // stays as shown.
            Click(WndNewConfirmation.Instance.mono.btnOK);
            Click(WndNewConfirmation.Instance.mono.btnOK);
            Assert.Equal(1, ran);
            Assert.Equal("Sure?", WndNewConfirmation.Instance.mono.txtMessage.text);

            // With no battle buff yet taken from a video, AddBattleBuff opens the second
            // confirmation. Its OK runs the action, closes the window and sets the flag.
            LaunchManager.instance.HadBattleBuffFormAds = false;
            WndNewCommon.Instance.AddBattleBuff(() => ran++);
            Assert.True(WndNewConfirmation2.Instance.isOpen);
            Click(WndNewConfirmation2.Instance.mono.btnOK);
            Assert.Equal(2, ran);
            Assert.False(WndNewConfirmation2.Instance.isOpen);
            Assert.True(LaunchManager.instance.HadBattleBuffFormAds);

            // The third confirmation runs its action on Yes and closes.
            WndNewConfirmation3.Instance.Show("Leave?", () => ran++);
            Click(WndNewConfirmation3.Instance.mono.btnYes);
            Assert.Equal(3, ran);
            Assert.False(WndNewConfirmation3.Instance.isOpen);
        }

        [Fact]
        public void EnergyIsBoughtWithDiamondsOrVideosUntilTodaysVideosRunOut()
        {
            // With 250 diamonds, one purchase costs 200 and sets energy to 50. The second click,
            // with 50 diamonds left, changes nothing.
            StartMenu(250);
            WndNewEnergyMono m = WndNewEnergy.Instance.mono;
            Click(WndNewCommon.Instance.mono.addEnergyBtn);
            Click(m.diamondBtn);
            Assert.Equal(50, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(50, EnergySystem.Ins.Count);
            Click(m.diamondBtn);
            Assert.Equal(50, EnergySystem.Ins.Count);

            // With one video left for today, a video gives 5 energy. The video button is then
            // swapped for its disabled form.
            PlayerPrefs.SetInt(WndNewEnergy.Key_VideoGetTimes, 1);
            Click(m.videoBtn);
            Assert.Equal(55, EnergySystem.Ins.Count);
            Assert.False(m.videoBtn.activeSelf);
            Assert.True(m.videoBtn_Disable.activeSelf);
        }

        [Fact]
        public void FloatingDiamondBoxGrantsItsBonusForAVideo()
        {
            StartMenu(0);
            WndNewFlyDiamondBox.Instance.OnOpen();
            // The box shows a random bonus of 20 to 40 diamonds, which is granted in full once the
            // confirmation's video is watched.
            int bonus = int.Parse(WndNewFlyDiamondBox.Instance.mono.diamondCount.text);
            Assert.InRange(bonus, 20, 40);
            Click(WndNewFlyDiamondBox.Instance.mono.clickObj);
            Assert.True(WndNewFlyDiamondConfirm.Instance.isOpen);
            Click(WndNewFlyDiamondConfirm.Instance.mono.btnAds);
            Assert.Equal(bonus, GameDataManager.PlayerCurrencyCT);
            Assert.False(WndNewFlyDiamondConfirm.Instance.isOpen);
        }

        [Fact]
        public void AirdropIsBoughtWithDiamondsAndPushesFiveEggs()
        {
            // With 120 diamonds, the airdrop costs 50, leaving 70, and its eggs land within one
            // second.
            StartMenu(120);
            WndNewFlyGiftShow.Instance.OnOpen();
            Click(WndNewFlyGiftShow.Instance.mono.clickObj);
            Assert.True(WndNewFlyGift.Instance.isOpen);
            Assert.False(WndNewFlyGiftShow.Instance.isOpen);
            // randomType is fixed at 0 before buying so that the count check can expect exactly
            // five new eggs.
            WndNewFlyGift.randomType = 0;
            int pets = WndNewMain.Instance._dicPetItemList.Count;
            Click(WndNewFlyGift.Instance.mono.castObj);
            Host.RunFor(1f);
            Assert.Equal(70, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(pets + 5, WndNewMain.Instance._dicPetItemList.Count);

            WndNewFlyGift.Instance.OnOpen();
            // With 10 diamonds the purchase is refused: nothing is spent and the window stays
            // open.
            GameDataManager.PlayerCurrencyCT = 10;
            Click(WndNewFlyGift.Instance.mono.castObj);
            Assert.Equal(10, GameDataManager.PlayerCurrencyCT);
            Assert.True(WndNewFlyGift.Instance.isOpen);
        }

        [Fact]
        public void CalendarClaimsTheNextDayOncePerDay()
        {
            // An old login date makes today's claim available. A login count of 0 means the next
            // day to claim is day 1.
            GameDataManager.PlayerLoginNum = 0;
            GameDataManager.SystemLoginDate = 20000101;
            StartMenu(0);
            WndNewEightDayMono m = WndNewEightDay.Instance.mono;
            WndNewEightDay.Instance.OnOpen();
            // Day 1 carries the sign-in toggle, day 2 is unmasked and day 3 is still masked.
            Assert.True(m.dayItem_1.objToggleSign.activeSelf);
            Assert.True(m.dayItem_3.objMask.activeSelf);
            Assert.False(m.dayItem_2.objMask.activeSelf);
            // Claiming pays 20 diamonds, advances the login count, and swaps the claim button for
            // its disabled form.
            Click(m.objGet);
            Assert.Equal(20, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(1, GameDataManager.PlayerLoginNum);
            Assert.True(m.objGetDisable.activeSelf);
            Assert.False(m.objGet.activeSelf);
            Assert.True(m.dayItem_1.objItemHadGet.activeSelf);
        }

        [Fact]
        public void CalendarWingDaysGiveWingsOnlyByVideoThenDiamonds()
        {
            // A login count of 2 makes day 3, a wing day, the next to claim. The plain claim
            // grants nothing and closes the window.
            GameDataManager.PlayerLoginNum = 2;
            GameDataManager.SystemLoginDate = 20000101;
            StartMenu(0);
            WndNewEightDayMono m = WndNewEightDay.Instance.mono;
            WndNewEightDay.Instance.OnOpen();
            Click(m.objGet);
            Assert.Equal(2, GameDataManager.PlayerLoginNum);
            Assert.False(WndNewEightDay.Instance.isOpen);

            WndNewEightDay.Instance.OnOpen();
            // The double claim grants wings 2 and advances the count to 3, without paying
            // diamonds.
            Click(m.objDoubleGet);
            Assert.True(WndNewWingsSelect.HasWings(2));
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(3, GameDataManager.PlayerLoginNum);

            // With wings 6 already set, the day-14 double claim pays 240 diamonds instead.
            WndNewWingsSelect.SetWings(6);
            GameDataManager.PlayerLoginNum = 13;
            GameDataManager.SystemLoginDate = 20000101;
            WndNewEightDay.Instance.OnOpen();
            Click(m.objDoubleGet);
            Assert.Equal(240, GameDataManager.PlayerCurrencyCT);
        }

        [Fact]
        public void DailyCountersRefillOnANewDate()
        {
            StartMenu(0);
            // Today's recover date with zero plays leaves only the disabled button. An old date
            // makes OnRefreshCount refill the plays to five.
            PlayerPrefs.SetString(WndHatTrick.Key_RecoverDate, CommonFunction.Getxxxx_xx_xx_Date());
            WndHatTrick.DailyCount = 0;
            WndHatTrick.Instance.OnOpen();
            Assert.True(WndHatTrick.Instance.mono.btnDisable.activeSelf);
            PlayerPrefs.SetString(WndHatTrick.Key_RecoverDate, "2000_01_01");
            WndHatTrick.Instance.OnRefreshCount();
            Assert.Equal(5, WndHatTrick.DailyCount);
            Assert.True(WndHatTrick.Instance.mono.btnAds.activeSelf);

            // The capsule window follows the same pattern with its own date keys. A used free draw
            // and zero video draws disable the button, and an old recover date refills the draws
            // to five.
            PlayerPrefs.SetString(WndNewCapsuleToys.Key_CaptsuleToysEveryDayFirstTimes, CommonFunction.Getxxxx_xx_xx_Date());
            GameDataManager.PlayerCapsuleToysRewardCount = 0;
            PlayerPrefs.SetString(WndNewCapsuleToys.Key_CaptsuleToysRecoverDate, CommonFunction.Getxxxx_xx_xx_Date());
            WndNewCapsuleToys.Instance.OnOpen();
            Assert.True(WndNewCapsuleToys.Instance.mono.btnAds_Disable.activeSelf);
            PlayerPrefs.SetString(WndNewCapsuleToys.Key_CaptsuleToysRecoverDate, "2000_01_01");
            WndNewCapsuleToys.Instance.OnRefreshCapsuleToysRewardCount();
            Assert.Equal(5, GameDataManager.PlayerCapsuleToysRewardCount);
            Assert.True(WndNewCapsuleToys.Instance.mono.btnAds.activeSelf);

            // An old record date resets the energy window's video allowance to 10 when it opens.
            PlayerPrefs.SetString(WndNewEnergy.Key_RecordDate, "2000_01_01");
            PlayerPrefs.SetInt(WndNewEnergy.Key_VideoGetTimes, 0);
            WndNewEnergy.Instance.OnOpen();
            Assert.Equal(10, PlayerPrefs.GetInt(WndNewEnergy.Key_VideoGetTimes));
        }

        [Fact]
        public void CapsuleTiersRollByWeightWithPurpleOnlyAfterTheVideosAreSpent()
        {
            StartMenu(0);
            PlayerPrefs.SetInt("WndNewCapsuleToys_Times", 1);
            WndNewCapsuleToysMono m = WndNewCapsuleToys.Instance.mono;
            // With all five video draws still unused, ten free draws never land on purple.
            GameDataManager.PlayerCapsuleToysRewardCount = 5;
            for (int i = 0; i < 10; i++)
            {
                // An old date under the first-time key makes each OnClickFree a free draw, and
                // 2.15 s lets its result show.
                PlayerPrefs.SetString(WndNewCapsuleToys.Key_CaptsuleToysEveryDayFirstTimes, "2000_01_01");
                WndNewCapsuleToys.Instance.OnClickFree(null);
                Host.RunFor(2.15f);
                Assert.False(m.purpleLight.activeSelf);
            }
            // Once the video draws are spent, purple must appear within 25 free draws. The loop
            // stops at the first purple.
            GameDataManager.PlayerCapsuleToysRewardCount = 0;
            bool purple = false;
            for (int i = 0; i < 25 && !purple; i++)
            {
                PlayerPrefs.SetString(WndNewCapsuleToys.Key_CaptsuleToysEveryDayFirstTimes, "2000_01_01");
                WndNewCapsuleToys.Instance.OnClickFree(null);
                Host.RunFor(2.15f);
                purple = m.purpleLight.activeSelf;
            }
            Assert.True(purple);
        }
    }
}
