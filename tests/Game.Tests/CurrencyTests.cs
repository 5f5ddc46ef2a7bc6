/*
 * Checks the currency helpers of CommonFunction against the balances kept in GameDataManager. Gold
 * is a string with a magnitude suffix that ProcessingPlayerGD adds to and spends from. The second
 * currency is an integer that ProcessingPlayerCT spends, running its action only when the balance
 * covers the cost.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CurrencyTests : EngineTest
    {
        [Fact]
        public void SuffixedGoldAddsCarriesIntoTheNextSuffixAndCompares()
        {
            GameDataManager.PlayerCurrencyDT = "999.5";
            CommonFunction.ProcessingPlayerGD("1.5", true);
            // 999.5 + 1.5 = 1001, which is shown in thousands as 1k. Spending 250 from it then
            // leaves 750, so 1k is read back as 1000.
            Assert.Equal("1k", GameDataManager.PlayerCurrencyDT);

            CommonFunction.ProcessingPlayerGD("250", false);
            Assert.Equal("750", GameDataManager.PlayerCurrencyDT);
            // Each side is an amount times a count. 53.97k × 1 against 26.98k × 2 = 53.96k holds,
            // while 1.2m against 1.21m does not.
            Assert.True(CommonFunction.AToBCanLarger("53.97k", 1, "26.98k", 2));
            Assert.False(CommonFunction.AToBCanLarger("1.2m", 1, "1.21m", 1));
            Assert.True(CommonFunction.CanBuyByGD("750"));
            Assert.False(CommonFunction.CanBuyByGD("1k"));
        }

        [Fact]
        public void AnUnaffordableSpendIsRefusedAndItsActionNeverRuns()
        {
            MenuTests.StartMenu();
            GameDataManager.PlayerCurrencyDT = "100";
            CommonFunction.ProcessingPlayerGD("2k", false);
            // A 2k spend against a balance of 100 is refused and leaves the stored string as it
            // was.
            Assert.Equal("100", GameDataManager.PlayerCurrencyDT);

            int bought = 0;
            CommonFunction.ProcessingPlayerCT(50, true, "test");
            // The spend of 200 against 50 is refused and its action is not run. The spend of 30
            // then takes the balance to 20 and runs the action once.
            CommonFunction.ProcessingPlayerCT(200, false, "test", () => bought++);
            Assert.Equal(50, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(0, bought);
            CommonFunction.ProcessingPlayerCT(30, false, "test", () => bought++);
            Assert.Equal(20, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(1, bought);
            Assert.True(BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.isOpen);
        }
    }
}
