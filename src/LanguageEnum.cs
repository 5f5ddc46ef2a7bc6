/// <summary>
/// Language ids (RefLanguageList) of texts named in code; cast to int for GetNewLanguage.
/// </summary>
public enum LanguageEnum
{
	NewSignIn = 300001,
	NewTimePassAlreadyIsReward = 300002,
	NewHMSOfflineIncomeShareHintTitle = 300003,
	NewFreeDouble = 300004,
	NewGet = 300005,
	NewTowGet = 300006,
	NewEightDate = 300007,
	NewEnergyTodayTimeLeft = 300008,
	WatchVideoGet = 300009,
	NewHeroLiuJieTitle = 300010,
	NewGoldSpeedUpRewardTitle = 300011,
	NewFreeEgg = 300012,
	NewBuy = 300013,
	NewStartCombat = 300014,
	NewSingleBattle = 300015,
}
