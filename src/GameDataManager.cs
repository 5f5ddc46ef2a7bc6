using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The player's saved profile. Each value is kept in PlayerPrefs under a key named after its
/// property (longs as text); a key never written gives what a new player starts with.
/// </summary>
public static class GameDataManager
{
    private static readonly long _startupSeconds = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - (long)Time.realtimeSinceStartup;

    // Not saved: the mode of the room being made or played. LaunchManager and the guide panel set it.
    public static RoomType RoomType { get; set; } = RoomType.LavaRank;

    // Not saved: the clock in whole seconds, moved on by the engine's real time.
    public static long LocalServerTime { get { return _startupSeconds + (long)Time.realtimeSinceStartup; } }

    public static string PlayerID
    {
        get
        {
            if (!PlayerPrefs.HasKey("PlayerID"))
            {
                PlayerPrefs.SetString("PlayerID", Guid.NewGuid().ToString("N"));
            }
            return PlayerPrefs.GetString("PlayerID");
        }
        set { PlayerPrefs.SetString("PlayerID", value); }
    }

    public static string PlayerNickname
    {
        get
        {
            if (!PlayerPrefs.HasKey("PlayerNickname"))
            {
                PlayerPrefs.SetString("PlayerNickname", "Player" + UnityEngine.Random.Range(1000, 10000));
            }
            return PlayerPrefs.GetString("PlayerNickname");
        }
        set { PlayerPrefs.SetString("PlayerNickname", value); }
    }

    public static int IsTempData { get { return PlayerPrefs.GetInt("IsTempData", 0); } set { PlayerPrefs.SetInt("IsTempData", value); } }
    // A purchase: only the store may grant it, so there is no setter here.
    public static int IsRemoveAds { get { return PlayerPrefs.GetInt("IsRemoveAds", 0); } }

    public static string SystemLanguage { get { return PlayerPrefs.GetString("SystemLanguage", "English"); } set { PlayerPrefs.SetString("SystemLanguage", value); } }
    // Music and effects ("1"/"0"): the battle's toggles (MyGameManager) write the same flags as ints under these keys.
    public static string SystemMusic { get { return PlayerPrefs.GetInt("IsPlayBGMKey", 1).ToString(); } set { PlayerPrefs.SetInt("IsPlayBGMKey", value == "1" ? 1 : 0); } }
    public static string SystemMusicBg { get { return PlayerPrefs.GetInt("IsPlayClipKey", 1).ToString(); } set { PlayerPrefs.SetInt("IsPlayClipKey", value == "1" ? 1 : 0); } }
    public static int SystemLoginDate { get { return PlayerPrefs.GetInt("SystemLoginDate", 0); } set { PlayerPrefs.SetInt("SystemLoginDate", value); } }
    public static long SystemAdsRewardDate { get { return GetLong("SystemAdsRewardDate"); } set { SetLong("SystemAdsRewardDate", value); } }

    public static int HandGuideLevel { get { return PlayerPrefs.GetInt("HandGuideLevel", 0); } set { PlayerPrefs.SetInt("HandGuideLevel", value); } }
    // The old battle tutorial (guide room) has no way in any more: a new player starts past it (levels 0-3
    // would make every battle a tutorial one), and IsOpenGuide keeps it off.
    public static int GuideLevel { get { return PlayerPrefs.GetInt("GuideLevel", 4); } set { PlayerPrefs.SetInt("GuideLevel", value); } }
    public static bool IsOpenGuide { get { return PlayerPrefs.GetInt("IsOpenGuide", 0) == 1; } set { PlayerPrefs.SetInt("IsOpenGuide", value ? 1 : 0); } }

    // The level kept in PlayerLevelUpData.
    public static int PlayerLevel
    {
        get
        {
            Match match = Regex.Match(PlayerLevelUpData, "\"Level\"\\s*:\\s*(\\d+)");
            return match.Success ? int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : 1;
        }
    }
    public static string PlayerLevelUpData { get { return PlayerPrefs.GetString("PlayerLevelUpData", "{\"Level\":1,\"Exp\":0}"); } set { PlayerPrefs.SetString("PlayerLevelUpData", value); } }
    public static int PlayerLoginNum { get { return PlayerPrefs.GetInt("PlayerLoginNum", 0); } set { PlayerPrefs.SetInt("PlayerLoginNum", value); } }

    // Diamonds.
    public static int PlayerCurrencyCT { get { return PlayerPrefs.GetInt("PlayerCurrencyCT", 0); } set { PlayerPrefs.SetInt("PlayerCurrencyCT", value); } }
    // Gold, a suffixed amount ("53.97k"); enough for the heroes the newbie guide has the player buy.
    public static string PlayerCurrencyDT { get { return PlayerPrefs.GetString("PlayerCurrencyDT", "500"); } set { PlayerPrefs.SetString("PlayerCurrencyDT", value); } }
    public static long PlayerLastIncomeTimeStamp { get { return GetLong("PlayerLastIncomeTimeStamp"); } set { SetLong("PlayerLastIncomeTimeStamp", value); } }

    public static int PlayerMaxModelId { get { return PlayerPrefs.GetInt("PlayerMaxModelId", 1); } set { PlayerPrefs.SetInt("PlayerMaxModelId", value); } }
    public static int PlayerCurrModelId { get { return PlayerPrefs.GetInt("PlayerCurrModelId", 1); } set { PlayerPrefs.SetInt("PlayerCurrModelId", value); } }
    public static int PlayerCurrWingsId { get { return PlayerPrefs.GetInt("PlayerCurrWingsId", 0); } set { PlayerPrefs.SetInt("PlayerCurrWingsId", value); } }
    // Per model id: its current gold price and purchases; the newbie guide shows model 1's price before any purchase.
    public static string PlayerModelRecords { get { return PlayerPrefs.GetString("PlayerModelRecords", "{\"1\":{\"GDPrice\":\"100\",\"AllBuyCount\":0}}"); } set { PlayerPrefs.SetString("PlayerModelRecords", value); } }
    public static int PlayerGainLevel { get { return PlayerPrefs.GetInt("PlayerGainLevel", 0); } set { PlayerPrefs.SetInt("PlayerGainLevel", value); } }
    public static int PlayerDiscountLevel { get { return PlayerPrefs.GetInt("PlayerDiscountLevel", 0); } set { PlayerPrefs.SetInt("PlayerDiscountLevel", value); } }

    // The daily merge (type 1) and ad (type 2) tasks, dated 0 so the first login starts the day.
    public static string PlayerDaliyTasks { get { return PlayerPrefs.GetString("PlayerDaliyTasks", "{\"1\":{\"TaskId\":\"1\",\"TaskType\":1,\"TaskDate\":0,\"TaskStatus\":0},\"2\":{\"TaskId\":\"2\",\"TaskType\":2,\"TaskDate\":0,\"TaskStatus\":0}}"); } set { PlayerPrefs.SetString("PlayerDaliyTasks", value); } }
    public static int PlayerDaliySynthesisNum { get { return PlayerPrefs.GetInt("PlayerDaliySynthesisNum", 0); } set { PlayerPrefs.SetInt("PlayerDaliySynthesisNum", value); } }
    public static int PlayerDaliyAdsNum { get { return PlayerPrefs.GetInt("PlayerDaliyAdsNum", 0); } set { PlayerPrefs.SetInt("PlayerDaliyAdsNum", value); } }
    public static int PlayerAdsRewardCount { get { return PlayerPrefs.GetInt("PlayerAdsRewardCount", 0); } set { PlayerPrefs.SetInt("PlayerAdsRewardCount", value); } }
    public static int PlayerCapsuleToysRewardCount { get { return PlayerPrefs.GetInt("PlayerCapsuleToysRewardCount", 5); } set { PlayerPrefs.SetInt("PlayerCapsuleToysRewardCount", value); } }
    public static int EndlessGameVideoGetCount { get { return PlayerPrefs.GetInt("EndlessGameVideoGetCount", 2); } set { PlayerPrefs.SetInt("EndlessGameVideoGetCount", value); } }
    public static int PlayerTodayStartBuffCount { get { return PlayerPrefs.GetInt("PlayerTodayStartBuffCount", 999); } set { PlayerPrefs.SetInt("PlayerTodayStartBuffCount", value); } }
    public static int PlayerLastStartBuffTime { get { return PlayerPrefs.GetInt("PlayerLastStartBuffTime", 0); } set { PlayerPrefs.SetInt("PlayerLastStartBuffTime", value); } }
    public static int PlayerBattleBuffType { get { return PlayerPrefs.GetInt("PlayerBattleBuffType", 0); } set { PlayerPrefs.SetInt("PlayerBattleBuffType", value); } }
    public static int GameDataLevelUpCardNum { get { return PlayerPrefs.GetInt("GameDataLevelUpCardNum", 0); } set { PlayerPrefs.SetInt("GameDataLevelUpCardNum", value); } }
    public static int GameDataReviveCardNum { get { return PlayerPrefs.GetInt("GameDataReviveCardNum", 0); } set { PlayerPrefs.SetInt("GameDataReviveCardNum", value); } }

    public static int PlayerRank { get { return PlayerPrefs.GetInt("PlayerRank", 0); } set { PlayerPrefs.SetInt("PlayerRank", value); } }
    public static int MaxRankLevel { get { return PlayerPrefs.GetInt("MaxRankLevel", 0); } set { PlayerPrefs.SetInt("MaxRankLevel", value); } }
    // Starts at the floor, as after every new hero (WndNewUnLock): the easiest battles.
    public static int BattleLevel { get { return PlayerPrefs.GetInt("BattleLevel", -5); } set { PlayerPrefs.SetInt("BattleLevel", value); } }
    public static int BattleWinningStreak { get { return PlayerPrefs.GetInt("BattleWinningStreak", 0); } set { PlayerPrefs.SetInt("BattleWinningStreak", value); } }
    public static int PlayerKillNum { get { return PlayerPrefs.GetInt("PlayerKillNum", 0); } set { PlayerPrefs.SetInt("PlayerKillNum", value); } }
    // Endless-mode best score as text; empty until the first endless game.
    public static string PlayerRecordsMax { get { return PlayerPrefs.GetString("PlayerRecordsMax", ""); } set { PlayerPrefs.SetString("PlayerRecordsMax", value); } }
    // Endless-mode tickets: one a day.
    public static int PlayerRecordsCount { get { return PlayerPrefs.GetInt("PlayerRecordsCount", 1); } set { PlayerPrefs.SetInt("PlayerRecordsCount", value); } }

    public static long PlayerSeasonTime { get { return GetLong("PlayerSeasonTime"); } set { SetLong("PlayerSeasonTime", value); } }
    public static int PlayerSeasonAiLevel { get { return PlayerPrefs.GetInt("PlayerSeasonAiLevel", 0); } set { PlayerPrefs.SetInt("PlayerSeasonAiLevel", value); } }
    public static int PlayerSeasonCanBattle { get { return PlayerPrefs.GetInt("PlayerSeasonCanBattle", 1); } set { PlayerPrefs.SetInt("PlayerSeasonCanBattle", value); } }
    public static int PlayerSeasonGetReward3 { get { return PlayerPrefs.GetInt("PlayerSeasonGetReward3", 0); } set { PlayerPrefs.SetInt("PlayerSeasonGetReward3", value); } }
    public static int PlayerSeasonGetReward4 { get { return PlayerPrefs.GetInt("PlayerSeasonGetReward4", 0); } set { PlayerPrefs.SetInt("PlayerSeasonGetReward4", value); } }
    public static int PlayerSeasonGetReward5 { get { return PlayerPrefs.GetInt("PlayerSeasonGetReward5", 0); } set { PlayerPrefs.SetInt("PlayerSeasonGetReward5", value); } }

    private static long GetLong(string _key)
    {
        long value;
        return long.TryParse(PlayerPrefs.GetString(_key, "0"), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    private static void SetLong(string _key, long _value)
    {
        PlayerPrefs.SetString(_key, _value.ToString(CultureInfo.InvariantCulture));
    }
}
