/*
 * Checks the main menu's state just after a start. StartMenu clears the login singleton, registers
 * the scenes, loads the menu scene at once and runs a little over a second of frames. Both tests
 * call it before asserting on window singletons, GameDataManager values and PlayerPrefs. The
 * second test writes old saved values first, and only that order (seed, then start) lets the
 * start-up code find an earlier day.
 */
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : EngineTest
    {
        /// <summary>A fresh start of the program: the main-menu scene loaded, one second run.</summary>
        internal static void StartMenu()
        {
            // Set to null before the load, so no MgrGameDataLogin instance from an earlier test
            // carries over into this start.
            MgrGameDataLogin.Instance = null;
            Scenes.Register();
            SceneManager.LoadNow(Scenes.Menu);
            // Runs slightly over one second, so whatever the menu does in its first second has run
            // before any assert reads its state.
            Host.RunFor(1.1f);
        }

        [Fact]
        public void FirstStartBindsTheWindowsShowsTheTopBarAndTheGuidesFirstStep()
        {
            StartMenu();

            Assert.True(BaseMgrSingleton<MgrNewUI>.Instance.InitDown);
            Assert.NotNull(BaseWndSingleton<WndNewShop, WndNewShopMono>.Instance.mono);
            Assert.NotNull(BaseWndSingleton<WndHatTrick, WndHatTrickMono>.Instance.mono);
            WndNewCommonMono top = BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.mono;
            // The values a fresh profile shows: full energy as 30/30 and the starting hero's model
            // name.
            Assert.Equal("30/30", top.energyCount.text);
            Assert.Equal("Ember Novice", top.txtModelName.text);
            Assert.False(string.IsNullOrEmpty(top.heroCatchwordText.text));
            WndNewbieMono guide = BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.mono;
            Assert.True(guide.gameObject.activeSelf);
            Assert.True(guide.Step1.activeSelf);
            Assert.False(guide.Step2.activeSelf);
            Assert.False(BaseWndSingleton<WndNewBattle, WndNewBattleMono>.Instance.isOpen);
            Assert.False(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnAdsGold.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void StartOnALaterDayResetsTheDailyTasksAndSeasonAndOpensTheCalendar()
        {
            // A day key and task date from long before today, so the start sees a later day; the
            // last assert checks that the key is rewritten to today's date.
            PlayerPrefs.SetString("WndNewEightDay_DayKey", "2000_01_01");
            GameDataManager.PlayerDaliyTasks = "{\"1\":{\"TaskId\":\"1\",\"TaskType\":1,\"TaskDate\":20000101,\"TaskStatus\":1}}";
            // Non-zero and "can battle" 0, so the resets are visible: the count must drop to 0 and
            // the flag must rise to 1.
            GameDataManager.PlayerDaliySynthesisNum = 7;
            GameDataManager.PlayerSeasonTime = 946684800;
            GameDataManager.PlayerSeasonCanBattle = 0;

            StartMenu();

            Assert.Equal(0, GameDataManager.PlayerDaliySynthesisNum);
            Assert.Equal(0, JsonUtilityPlus.ToObject(GameDataManager.PlayerDaliyTasks).Get("1").Get("TaskStatus").GetInt());
            Assert.Equal(1, GameDataManager.PlayerSeasonCanBattle);
            Assert.True(BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>.Instance.isOpen);
            Assert.Equal(CommonFunction.Getxxxx_xx_xx_Date(), PlayerPrefs.GetString("WndNewEightDay_DayKey"));
        }
    }
}
