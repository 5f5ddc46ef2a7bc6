/*
 * Exercises the part-B windows: the shop, hints, settings, hero and wing selection, the lottery
 * wheel and its chests, battle results, and the small offer windows. Each test opens a window
 * through the main menu or its singleton, clicks through HostInput and advances time with Host. It
 * then checks GameDataManager values, the AdsManager placements recorded in Shown, and the widget
 * texts. Hints are read back as the open hint's message, and several tests end by asserting that
 * the host caught no exceptions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class WindowsBTests : EngineTest
    {
        static void StartMenu()
        {
            // Guide level 5 starts the menu clear of the newbie steps. Clearing Shown means each
            // test sees only the video placements it triggers.
            GameDataManager.HandGuideLevel = 5;
            AdsManager.instance.Shown.Clear();
            MenuTests.StartMenu();
        }

        /// <summary>
        /// Shorthand for a window singleton, so a test names the window and its mono component
        /// types together.
        /// </summary>
        static T Wnd<T, TMono>() where T : BaseWndSingleton<T, TMono>, new() where TMono : Component
        {
            return BaseWndSingleton<T, TMono>.Instance;
        }

        static TRow Row<TRow>(GameObject grid, int index) where TRow : Component
        {
            // Counts active rows only and skips the grid's own component, so index 0 is the first
            // visible row.
            return grid.GetComponentsInChildren<TRow>(false).Where(r => r.gameObject != grid).ElementAt(index);
        }

        static PlayerPrivateData Player(string id, int rank, int score)
        {
            // The id doubles as the nickname, only the score varies, and the rank is set after
            // parsing.
            PlayerPrivateData player = new PlayerPrivateData(JsonUtilityPlus.ToObject("{\"PlayerID\":\"" + id + "\",\"NickName\":\"" + id + "\",\"IsRobot\":false,\"IsCreated\":true,\"ModelId\":1,\"TeamID\":10001,\"Level\":1,\"PlayerExp\":0,\"PlayerScore\":" + score + ",\"ScoreArray\":[2,0,1],\"SkillIDList\":[],\"RuneSkillIDList\":[]}"));
            player.Rank = rank;
            return player;
        }

        static string Hint()
        {
            WndNewHint hint = Wnd<WndNewHint, WneNewHintMono>();
            // Returns null when no hint is open, so a missing hint fails the equality check.
            return hint.isOpen ? hint.mono.txtMessage.text : null;
        }

        [Fact]
        public void ShopBuysAHeroWithGoldAndRaisesTheNextPrice()
        {
            // Plenty of gold, and an ad reward date of now, so the free-hero video is on cooldown
            // and the gold button shows.
            GameDataManager.PlayerCurrencyDT = "100000";
            GameDataManager.SystemAdsRewardDate = CommonFunction.GetLongTime(System.DateTime.Now);
            StartMenu();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnShop);
            WndNewShopItemMono row = Row<WndNewShopItemMono>(Wnd<WndNewShop, WndNewShopMono>().mono.objGridHero.gameObject, 0);
            string price = row.txtGoldPrice.text;

            HostInput.Click(row.btnGold);

            // 100000 less the first hero's price shows as '99.9k'. The purchase is counted under
            // hero 1's AllBuyCount, and the row's gold price rises.
            Assert.Equal("99.9k", GameDataManager.PlayerCurrencyDT);
            Assert.Equal(1, JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords).Get("1").Get("AllBuyCount").GetInt());
            Assert.NotEqual(price, row.txtGoldPrice.text);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ShopSellsTheHeroesTwoAndThreeBelowTheBestForDiamonds()
        {
            // With a best hero of 8, row index 5 holds hero 6, which is offered for diamonds. Row
            // 6 (hero 7) is greyed out.
            GameDataManager.PlayerMaxModelId = 8;
            GameDataManager.PlayerCurrencyCT = 1000;
            StartMenu();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnShop);
            GameObject grid = Wnd<WndNewShop, WndNewShopMono>().mono.objGridHero.gameObject;
            WndNewShopItemMono row = Row<WndNewShopItemMono>(grid, 5);
            ModelData hero = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(6);
            Assert.True(row.btnDiamond.activeSelf);
            Assert.True(Row<WndNewShopItemMono>(grid, 6).objGray.activeSelf);
            // The diamond price is CurrencyCT rounded up. After one purchase the shown price
            // becomes ProgParams times CurrencyCT, also rounded up.
            Assert.Equal(Mathf.CeilToInt(hero.CurrencyCT).ToString(), row.txtDiamondPrice.text);

            HostInput.Click(row.btnDiamond);

            Assert.Equal(1000 - Mathf.CeilToInt(hero.CurrencyCT), GameDataManager.PlayerCurrencyCT);
            Assert.Equal(1, JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords).Get("6").Get("AllBuyCount").GetInt());
            Assert.Equal(Mathf.CeilToInt(hero.ProgParams * hero.CurrencyCT).ToString(), row.txtDiamondPrice.text);
        }

        [Fact]
        public void ShopRefusesWithoutGoldOrWithoutAFreeSlot()
        {
            GameDataManager.PlayerCurrencyDT = "0";
            GameDataManager.SystemAdsRewardDate = CommonFunction.GetLongTime(System.DateTime.Now);
            StartMenu();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnShop);
            WndNewShopItemMono row = Row<WndNewShopItemMono>(Wnd<WndNewShop, WndNewShopMono>().mono.objGridHero.gameObject, 0);

            HostInput.Click(row.btnGold);
            // With no gold, the click gives hint 1010.
            Assert.Equal(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1010), Hint());

            GridBaseMono grid;
            CommonFunction.GetCombineCount(out grid);
            // Giving every grid cell an entry in the pet list, even a null one, leaves no free
            // slot.
            foreach (MyBaseItem cell in grid._list) Wnd<WndNewMain, WndNewMainMono>()._dicPetItemList[cell.itemId] = null;
            HostInput.Click(row.btnGold);
            // Gold is still zero, yet hint 1012 is expected, so the slot check comes before the
            // gold check. Nothing is spent.
            Assert.Equal(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1012), Hint());
            Assert.Equal("0", GameDataManager.PlayerCurrencyDT);
        }

        [Fact]
        public void ShopFreeHeroByVideoThenGoldDuringTheCooldown()
        {
            // No ad reward date is seeded here, so the free hero's video button shows.
            StartMenu();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnShop);
            WndNewShopItemMono row = Row<WndNewShopItemMono>(Wnd<WndNewShop, WndNewShopMono>().mono.objGridHero.gameObject, 0);
            Assert.True(row.btnAds.activeSelf);

            HostInput.Click(row.btnAds);

            // The video is recorded under placement NO_11. Afterwards the row falls back to the
            // gold button and the cooldown date is stored.
            Assert.Contains("NO_11", AdsManager.instance.Shown);
            Assert.False(row.btnAds.activeSelf);
            Assert.True(row.btnGold.activeSelf);
            Assert.True(GameDataManager.SystemAdsRewardDate > 0);
        }

        [Fact]
        public void PrivilegeBoughtWithDiamondsRaisesTheLevelAndTheRedDot()
        {
            GameDataManager.PlayerCurrencyCT = 100000;
            StartMenu();
            WndNewShop shop = Wnd<WndNewShop, WndNewShopMono>();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnShop);
            HostInput.Click(shop.mono.objToggle_2);
            // With ample diamonds, the red dot on the privilege tab shows.
            shop.RefreshRedDot();
            Assert.True(shop.mono.reddotObj.activeSelf);
            // The first privilege row whose gold button is visible is the one that can be bought.
            WndNewShopItem2Mono row = shop.mono.objGridPrivilege.GetComponentsInChildren<WndNewShopItem2Mono>(false).First(r => r.btnGold.activeInHierarchy);
            int gain = GameDataManager.PlayerGainLevel, discount = GameDataManager.PlayerDiscountLevel;

            HostInput.Click(row.btnGold);

            // Exactly one of the gain or discount levels goes up by one.
            Assert.Equal(1, GameDataManager.PlayerGainLevel + GameDataManager.PlayerDiscountLevel - gain - discount);
            Assert.True(GameDataManager.PlayerCurrencyCT < 100000);
            // With no diamonds left, refreshing clears the red dot.
            GameDataManager.PlayerCurrencyCT = 0;
            shop.RefreshRedDot();
            Assert.False(shop.mono.reddotObj.activeSelf);
        }

        [Fact]
        public void HintClosesItselfAfterOneSecondEvenWhenShownTwice()
        {
            StartMenu();
            WndNewHint hint = Wnd<WndNewHint, WneNewHintMono>();
            // Each Show restarts the one-second close. At 1.2 s after the first Show the second
            // text is still up; 0.6 s later, 1.2 s after the second Show, the hint has closed.
            hint.Show("first");
            Host.RunFor(0.6f);
            hint.Show("second");
            Host.RunFor(0.6f);
            Assert.Equal("second", Hint());
            Host.RunFor(0.6f);
            Assert.False(hint.isOpen);
        }

        [Fact]
        public void SettingTogglesMusicAndSwitchesTheLanguage()
        {
            StartMenu();
            WndNewSetting setting = Wnd<WndNewSetting, WndNewSettingMono>();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnSetting);

            // Turning off effects and music and then choosing Chinese saves '0', '0' and
            // 'Chinese', and redraws the label in the new language.
            HostInput.Click(setting.mono.objToggleMusic.gameObject);
            HostInput.Click(setting.mono.objToggleMusicBg.gameObject);
            string english = setting.mono.txtMusic_Language.text;
            HostInput.Click(setting.mono.objToggleChinese.gameObject);

            Assert.Equal("0", GameDataManager.SystemMusic);
            Assert.Equal("0", GameDataManager.SystemMusicBg);
            Assert.Equal("Chinese", GameDataManager.SystemLanguage);
            Assert.NotEqual(english, setting.mono.txtMusic_Language.text);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void BattleSoundTogglesTurnOffTheMenuSettingsMusicAndEffects()
        {
            // The in-battle toggles stop both music and clip playback and save the same settings
            // the menu uses.
            BattleTests.StartRoundFromMenu();
            MyGameManager game = MyGameManager.Instance;
            game.OpenSettingWnd();
            HostInput.Click(game.Tog_MusicBg.gameObject);
            HostInput.Click(game.Tog_Music.gameObject);

            Assert.False(MgrMusic.Instance.isPlayBGM);
            Assert.False(MgrMusic.Instance.isPlayClip);
            Assert.Equal("0", GameDataManager.SystemMusic);
            Assert.Equal("0", GameDataManager.SystemMusicBg);
        }

        [Fact]
        public void SelectSnapsTheCarouselToAHeroAndSelectsIt()
        {
            GameDataManager.PlayerMaxModelId = 3;
            StartMenu();
            WndNewSelect select = Wnd<WndNewSelect, WndNewSelectMono>();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnSelect);
            // Moving the carousel to x = -612 (-100 - 512) and broadcasting the refresh makes it
            // snap to hero 2, whose first stat shows 6%.
            select.mono.objGrid.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100 - 512, 155);
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshHeroSelect);
            Assert.Equal(BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(2).GetName(), select.mono.txtHeroName.text);
            Assert.Equal("6%", select.mono.txtParams_1.text);

            // Selecting stores hero 2 as the current model and closes the window.
            HostInput.Click(select.mono.btnSelect);

            Assert.Equal(2, GameDataManager.PlayerCurrModelId);
            Assert.False(select.isOpen);
        }

        [Fact]
        public void WingsBoughtWithGoldThenSelected()
        {
            GameDataManager.PlayerCurrencyDT = "100000";
            StartMenu();
            WndNewWingsSelect wings = Wnd<WndNewWingsSelect, WndNewWingsSelectMono>();
            HostInput.Click(Wnd<WndNewMain, WndNewMainMono>().mono.btnWings);

            // The first wings cost 50k of the 100000 gold. Selecting them makes them current and
            // lifts the offline gain above 1.
            HostInput.Click(wings.mono.btnGold);
            Assert.True(WndNewWingsSelect.HasWings(1));
            Assert.Equal("50k", GameDataManager.PlayerCurrencyDT);
            HostInput.Click(wings.mono.btnSelect);

            Assert.Equal(1, GameDataManager.PlayerCurrWingsId);
            Assert.True(WndNewWingsSelect.GetWingsOfflineGain() > 1f);
        }

        [Fact]
        public void WingsForVideosAreGrantedOnceTheCountOfWatchedVideosIsReached()
        {
            StartMenu();
            WndNewWingsSelect wings = Wnd<WndNewWingsSelect, WndNewWingsSelectMono>();
            // The energy video and the gold video each count as one watched video, so the
            // wings-for-videos condition reads 2 of 3.
            WndNewEnergy.Instance.OnOpen();
            HostInput.Click(WndNewEnergy.Instance.mono.videoBtn);
            WndAdsGold.Instance.OnOpen();
            HostInput.Click(WndAdsGold.Instance.mono.btnAds);

            wings.OnOpen();
            wings.OnSelectData(4);
            Assert.EndsWith("(2/3)", wings.mono.conditionText.text);
            Assert.False(WndNewWingsSelect.HasWings(4));

            // A third video reaches the count, and OnSelectData then grants wings 4 and shows the
            // select button.
            HostInput.Click(WndNewEnergy.Instance.mono.videoBtn);
            wings.OnSelectData(4);
            Assert.True(WndNewWingsSelect.HasWings(4));
            Assert.True(wings.mono.btnSelect.activeSelf);
        }

        [Fact]
        public void LotteryDailyFreeSpinTurnsTheWheelAndGrantsThePrizeOnClose()
        {
            StartMenu();
            WndNewLottery3 wheel = Wnd<WndNewLottery3, WndNewLottery3Mono>();
            wheel.OnOpen();
            // A fresh day gives one free spin.
            Assert.Equal(1, GameDataManager.PlayerAdsRewardCount);

            HostInput.Click(wheel.mono.castObj);
            // 5.2 s covers the spin. The free spin is used up, the play count goes to 1, the wheel
            // rests at a turned angle and the prize panel shows.
            Host.RunFor(5.2f);

            Assert.Equal(0, GameDataManager.PlayerAdsRewardCount);
            Assert.Equal(1, WndNewLottery3.LotteryPlayCount);
            Assert.True(wheel.mono.goRewardShow.activeSelf);
            Assert.NotEqual(0f, wheel.mono.objLottery.transform.localRotation.eulerAngles.z);
            // The prize is paid only on closing. The diamonds, gold and multiplier are joined into
            // one string so that a change to any of them shows.
            string ct = GameDataManager.PlayerCurrencyCT + GameDataManager.PlayerCurrencyDT + WndNewLottery3.RewardMultiple;
            HostInput.Click(wheel.mono.btnRewardClose);
            Assert.NotEqual(ct, GameDataManager.PlayerCurrencyCT + GameDataManager.PlayerCurrencyDT + WndNewLottery3.RewardMultiple);
            Assert.False(wheel.mono.castObj.activeSelf);

            // After the free spin its button is hidden, and the video button sets
            // PlayerAdsRewardCount to 4.
            HostInput.Click(wheel.mono.vedioObj);
            Assert.Equal(4, GameDataManager.PlayerAdsRewardCount);
        }

        [Fact]
        public void LotteryTenthSpinOpensTheFirstChest()
        {
            StartMenu();
            WndNewLottery3 wheel = Wnd<WndNewLottery3, WndNewLottery3Mono>();
            wheel.OnOpen();
            // Nine spins are done, so this spin is the tenth.
            WndNewLottery3.LotteryPlayCount = 9;

            wheel.PlayOnClick(null);
            Host.RunFor(5.2f);
            HostInput.Click(wheel.mono.btnRewardClose);

            // Closing the prize opens the chest panel instead of leaving the window, with the
            // first chest marked as received.
            Assert.True(wheel.mono.gameObject.activeSelf);
            Assert.True(wheel.mono.goChestPanel.activeInHierarchy);
            Assert.True(wheel.mono.lstRewardRecv[0].activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void LotteryChestGoldIsShownAndPaidUnderACommaDecimalLocale()
        {
            StartMenu();
            WndNewLottery3 wheel = Wnd<WndNewLottery3, WndNewLottery3Mono>();
            wheel.OnOpen();
            WndNewLottery3.LotteryPlayCount = 9;
            // A culture that writes decimals with a comma and groups digits with a dot.
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            // CurrentCulture applies to the whole thread, so it is put back in finally even when
            // an assertion fails.
            CultureInfo.CurrentCulture = comma;
            try
            {
                wheel.PlayOnClick(null);
                Host.RunFor(5.2f);
                HostInput.Click(wheel.mono.btnRewardClose);
                // The chest gold still shows a dot as its decimal mark. The second close pays it,
                // leaving the gold at '248.23k'.
                Assert.Equal("+242.87k", wheel.mono.txtChestGold2.text);
                HostInput.Click(wheel.mono.btnRewardClose);
                Assert.Equal("248.23k", GameDataManager.PlayerCurrencyDT);
            }
            finally
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void LotteryThirdChestShowsAndPaysItsMultiplierAndDiamonds()
        {
            StartMenu();
            WndNewLottery3 wheel = Wnd<WndNewLottery3, WndNewLottery3Mono>();
            wheel.OnOpen();
            // The third chest's preview shows its 20 diamonds; clicking the info closes the
            // preview.
            HostInput.Click(wheel.mono.goReward3);
            Assert.Equal("+20", wheel.mono.txtChestDiamond.text);
            Assert.True(wheel.mono.txtChestDiamond.gameObject.activeInHierarchy);
            HostInput.Click(wheel.mono.goChestInfo);
            // 29 spins are done, so the next spin is the thirtieth, which opens the third chest.
            WndNewLottery3.LotteryPlayCount = 29;

            wheel.PlayOnClick(null);
            Host.RunFor(5.2f);
            HostInput.Click(wheel.mono.btnRewardClose);
            Assert.True(wheel.mono.txtChestDiamond2.gameObject.activeInHierarchy);
            int diamonds = GameDataManager.PlayerCurrencyCT;
            int multiple = WndNewLottery3.RewardMultiple;
            HostInput.Click(wheel.mono.btnRewardClose);

            // The second close pays the chest: 20 diamonds, and a multiplier raised by 2.
            Assert.Equal(diamonds + 20, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(2, WndNewLottery3.RewardMultiple - multiple);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ResultOfAWinShowsTheRanksAndGrantsTheRewardOnReturn()
        {
            StartMenu();
            WndNewResult result = Wnd<WndNewResult, WndNewResultMono>();
            result.OnOpen();
            result.SetDataInit(new List<PlayerPrivateData> { Player("robot", 2, 0), Player(GameDataManager.PlayerID, 1, 0), Player("robot2", 3, 0) });

            // The player's rank 1 shows as '1st'.
            Assert.Equal("1st", result.mono.txtRankNum.text);
            // A first place is worth 30 diamonds and sets LuckyValue to 5, BattleLevel to -4 and
            // PlayerRank to 30. The diamonds are paid only on return.
            Assert.Equal("30", result.mono.txtDiamondValue.text);
            Assert.Equal(5, WndNewResult.LuckyValue);
            Assert.Equal(-4, GameDataManager.BattleLevel);
            Assert.Equal(30, GameDataManager.PlayerRank);
            Host.RunFor(2f);
            HostInput.Click(result.mono.objReturn);

            Assert.Equal(30, GameDataManager.PlayerCurrencyCT);
            Assert.False(result.isOpen);
        }

        [Fact]
        public void ResultInterstitialOnEverySecondReturnAndTripleByVideo()
        {
            StartMenu();
            WndNewResult result = Wnd<WndNewResult, WndNewResultMono>();
            for (int i = 0; i < 2; i++)
            {
                // The NO_2 interstitial is not shown on the first return, only on the second.
                Assert.DoesNotContain("NO_2", AdsManager.instance.Shown);
                result.OnOpen();
                result.SetDataInit(new List<PlayerPrivateData> { Player(GameDataManager.PlayerID, 2, 0) });
                HostInput.Click(result.mono.objReturn);
            }
            Assert.Contains("NO_2", AdsManager.instance.Shown);
            // The two second-place returns total 50 diamonds.
            Assert.Equal(50, GameDataManager.PlayerCurrencyCT);

            // With the luck meter empty, the video-to-lottery button triples a 30-diamond win: 50
            // + 3 × 30 = 140.
            WndNewResult.LuckyValue = 0;
            result.OnOpen();
            result.SetDataInit(new List<PlayerPrivateData> { Player(GameDataManager.PlayerID, 1, 0) });
            HostInput.Click(result.mono.objAdsToLottery);
            Assert.Equal(140, GameDataManager.PlayerCurrencyCT);
        }

        [Fact]
        public void ResultLuckSpinOnAFullMeterMultipliesTheRewardFiveToTenTimes()
        {
            StartMenu();
            // A LuckyValue of 8 is a full meter, so the lottery button is hidden and the luck spin
            // is offered.
            WndNewResult.LuckyValue = 8;
            WndNewResult result = Wnd<WndNewResult, WndNewResultMono>();
            result.OnOpen();
            result.SetDataInit(new List<PlayerPrivateData> { Player(GameDataManager.PlayerID, 1, 0) });
            Assert.False(result.mono.objAdsToLottery.activeSelf);

            HostInput.Click(result.mono.objAdsToLuck);
            HostInput.Click(result.mono.objReturn);
            // Nothing is paid at return; the spin pays after 4.5 s.
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            Host.RunFor(4.5f);

            // 30 diamonds times 5 to 10 is 150 to 300, always a multiple of 30, and the meter
            // empties.
            Assert.InRange(GameDataManager.PlayerCurrencyCT, 150, 300);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT % 30);
            Assert.Equal(0, WndNewResult.LuckyValue);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void EndlessResultRollsTheScoreKeepsTheBestAndGrantsGemsAndGold()
        {
            // The score of 57 beats the stored best of 40.
            GameDataManager.PlayerRecordsMax = "40";
            StartMenu();
            WndNewResult2 result = Wnd<WndNewResult2, WndNewResultMono>();
            result.OnOpen();
            result.SetDataInit(new List<PlayerPrivateData> { Player(GameDataManager.PlayerID, 1, 57) });
            // After 2.5 s the rolling digits have moved and the new best is saved.
            Host.RunFor(2.5f);

            Assert.Equal("57", GameDataManager.PlayerRecordsMax);
            Assert.Equal("57", result.mono.txtDiamondValue.text);
            Assert.NotEqual(0f, result.mono.scorNum_03.GetComponent<MeshRenderer>().material.mainTextureOffset.y);
            HostInput.Click(result.mono.objReturn);

            // The endless reward pays the score, 57, in diamonds on return.
            Assert.Equal(57, GameDataManager.PlayerCurrencyCT);
            Assert.False(result.isOpen);
        }

        [Fact]
        public void SpeedUpAdds150SecondsForDiamondsOrAVideoUpToAnHour()
        {
            // 50 diamonds buy 150 seconds once, and the second diamond click has nothing to spend.
            // The video adds another 150, making 300 (05:00).
            GameDataManager.PlayerCurrencyCT = 50;
            StartMenu();
            WndNewSpeedUp speed = Wnd<WndNewSpeedUp, WndNewSpeedUpMono>();
            speed.OnOpen();

            HostInput.Click(speed.mono.castButton);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            HostInput.Click(speed.mono.castButton);
            HostInput.Click(speed.mono.videoButton);

            Assert.Equal(300, WndNewSpeedUp.BuffTime);
            Assert.Equal("05:00", speed.mono.textTime.text);
            // 3500 + 150 would pass an hour, so the time stops at 3600.
            WndNewSpeedUp.BuffTime = 3500;
            speed.BuyBuff();
            Assert.Equal(3600, WndNewSpeedUp.BuffTime);
        }

        [Fact]
        public void TimeShopSellsHoursOfIncomeForDiamonds()
        {
            GameDataManager.PlayerCurrencyCT = 100;
            StartMenu();
            // A shop gift is thrown first, and 3 s let it land.
            GiftThrower.instance.PushGift(GiftBoxType.ShopGift, 5, 1, "UI_Egg_03");
            Host.RunFor(3f);
            WndNewTimeShop shop = Wnd<WndNewTimeShop, WndNewTimeShopMono>();
            shop.OnOpen();
            // The second offer shows greyed out.
            Assert.True(shop.mono.objGray_2.activeSelf);
            string gold = GameDataManager.PlayerCurrencyDT;

            // The first offer costs 80 diamonds (100 down to 20), pays gold and closes the window.
            HostInput.Click(shop.mono.objDiamond_1);
            Host.RunFor(3f);

            Assert.Equal(20, GameDataManager.PlayerCurrencyCT);
            Assert.False(shop.isOpen);
            Assert.NotEqual(gold, GameDataManager.PlayerCurrencyDT);
        }

        [Fact]
        public void StartBuffByVideoStoresARandomBuffAndRunsTheCallbackOnClose()
        {
            StartMenu();
            int called = 0;
            WndNewStartBuff buff = Wnd<WndNewStartBuff, WndNewStartBuffMono>();
            while (!buff.isOpen && !Wnd<WndNewStartUpgrade, WndNewStartUpgradeMono>().isOpen) buff.OpenWithCB(() => called++);
            // OpenWithCB may open the start-upgrade window instead of the buff window, so the loop
            // above repeats until one of them opens.
            if (!buff.isOpen)
            {
                HostInput.Click(Wnd<WndNewStartUpgrade, WndNewStartUpgradeMono>().mono.objAds);
                // The upgrade video sets adsUpgradeLevel to two above the best hero. The level is
                // then cleared, and the buff window is retried until it shows.
                Assert.Equal(GameDataManager.PlayerMaxModelId + 2, LaunchManager.instance.adsUpgradeLevel);
                LaunchManager.instance.adsUpgradeLevel = 0;
                buff.OpenWithCB(() => called++);
                while (!buff.isOpen) buff.OpenWithCB(() => called++);
            }
            int before = called;

            // The video stores a random buff type from 1 to 3, leaves 998 uses for today, and runs
            // the callback once as the window closes.
            HostInput.Click(buff.mono.objAds);

            Assert.InRange(GameDataManager.PlayerBattleBuffType, 1, 3);
            Assert.Equal(998, WndNewStartBuff.GetTodayCount());
            Assert.Equal(before + 1, called);
            // With a buff already stored, opening again runs the callback straight away.
            buff.OpenWithCB(() => called++);
            Assert.Equal(before + 2, called);
        }

        [Fact]
        public void TicketGivesARecordForAVideoTwiceADay()
        {
            StartMenu();
            WndNewTicket ticket = Wnd<WndNewTicket, WndNewTicketMono>();
            int records = GameDataManager.PlayerRecordsCount;
            // Two videos give two records. On the third open the video button is disabled.
            for (int i = 0; i < 2; i++)
            {
                ticket.OnOpen();
                HostInput.Click(ticket.mono.btnAds);
            }
            ticket.OnOpen();

            Assert.Equal(records + 2, GameDataManager.PlayerRecordsCount);
            Assert.False(ticket.mono.btnAds.activeSelf);
            Assert.True(ticket.mono.btnAds_Disable.activeSelf);
        }

        [Fact]
        public void UpgradeOffersThreeLevelsForAVideoOrDiamondsAndKeepsTheOldOnClose()
        {
            GameDataManager.PlayerMaxModelId = 8;
            GameDataManager.PlayerCurrencyCT = 3;
            StartMenu();
            WndNewUpgrade upgrade = Wnd<WndNewUpgrade, WndNewUpgradeMono>();
            int got = 0;

            // Offered level 2 shows lv.5, three levels up, and the video passes 5 to the callback.
            upgrade.OnData(2, l => got = l);
            Assert.Equal("lv.5", upgrade.mono.txtHeroLvl_2.text);
            HostInput.Click(upgrade.mono.btnAds);
            Assert.Equal(5, got);
            upgrade.OnData(7, l => got = l);
            // From level 7 the diamond upgrade gives 8 and spends all 3 diamonds.
            HostInput.Click(upgrade.mono.btnDiamond);
            Assert.Equal(8, got);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            // Closing after 2 s passes the original level, 2, back to the callback.
            upgrade.OnData(2, l => got = l);
            Host.RunFor(2f);
            HostInput.Click(upgrade.mono.objClose);
            Assert.Equal(2, got);
        }

        [Fact]
        public void VideoGiftGivesFiveBoxesAndClosingGivesOne()
        {
            StartMenu();
            WndNewVideoGift gift = Wnd<WndNewVideoGift, WndNewVideoGiftMono>();
            var pets = Wnd<WndNewMain, WndNewMainMono>()._dicPetItemList;
            int before = pets.Count;
            gift.OnOpen();
            // The video gift pushes five boxes, which land within 3 s. Closing after 2 s pushes
            // one more.
            HostInput.Click(gift.mono.showVideoObj);
            Host.RunFor(3f);
            Assert.Equal(before + 5, pets.Count);

            gift.OnOpen();
            Host.RunFor(2f);
            HostInput.Click(gift.mono.closeObj);
            Host.RunFor(3f);
            Assert.Equal(before + 6, pets.Count);
        }

        [Fact]
        public void UnLockShowsTheNewHeroAndGrantsTripleForAVideo()
        {
            GameDataManager.PlayerMaxModelId = 3;
            StartMenu();
            WndNewUnLock unlock = Wnd<WndNewUnLock, WndNewUnLockMono>();
            ModelData hero = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(3);

            // Unlocking hero 3 shows its name, a 9% stat and one model under objParent, and sets
            // BattleLevel to -5.
            unlock.OnSetData(3);
            Host.RunFor(0.5f);
            Assert.Equal(hero.GetName(), unlock.mono.txtItemName.text);
            Assert.Equal("9%", unlock.mono.txtItemParam_1.text);
            Assert.Equal(1, unlock.mono.objParent.transform.childCount);
            Assert.Equal(-5, GameDataManager.BattleLevel);
            // The video pays three times RewardCT, makes hero 3 current and closes the window. A
            // later plain OK pays RewardCT once more, four times in all.
            HostInput.Click(unlock.mono.objAds);

            Assert.Equal(hero.RewardCT * 3, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(3, GameDataManager.PlayerCurrModelId);
            Assert.False(unlock.isOpen);
            unlock.OnSetData(3);
            Host.RunFor(2f);
            HostInput.Click(unlock.mono.objOK);
            Assert.Equal(hero.RewardCT * 4, GameDataManager.PlayerCurrencyCT);
        }

        [Fact]
        public void LastHeroRunsOkOrCancel()
        {
            StartMenu();
            WndNewLastHero last = Wnd<WndNewLastHero, WndNewLastHeroMono>();
            string ran = "";
            // Each OnData binds one OK action and one cancel action, so one click of each gives
            // 'okcancel'.
            last.OnData(4, () => ran += "ok", () => ran += "cancel");
            Assert.Equal("Lv.4", last.mono.txtHeroLvl.text);
            HostInput.Click(last.mono.btnOK);
            last.OnData(4, () => ran += "ok", () => ran += "cancel");
            HostInput.Click(last.mono.btnCancel);
            Assert.Equal("okcancel", ran);
        }

        [Fact]
        public void RewardShowGrantsTheShownPrize()
        {
            StartMenu();
            WndNewRewardShow show = Wnd<WndNewRewardShow, WndNewRewardShowMono>();
            // Prize 4 lights image index 3, and its return pays 40 diamonds times the lottery
            // multiplier, rounded up.
            show.Show(4);
            Assert.True(show.mono.showImageList[3].gameObject.activeSelf);
            HostInput.Click(show.mono.returnObj);
            Assert.Equal(Mathf.CeilToInt(40 * WndNewLottery2Multiple.GetMultipleFloat()), GameDataManager.PlayerCurrencyCT);

            // Prize 1 grants at least 150 seconds of speed-up.
            show.Show(1);
            HostInput.Click(show.mono.returnObj);
            Assert.True(WndNewSpeedUp.BuffTime >= 150);
        }
    }
}
