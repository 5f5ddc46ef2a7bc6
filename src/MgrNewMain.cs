/*
 * Drives the main scene's startup. On its first Start it hands the scene's WndNewMono to the UI
 * manager. It then runs the init-then-login chain once per session, or, when a login object
 * already exists, just refreshes daily data and shows the main window. OnGetNetWebTimeStamp
 * produces the timestamp every flow here works from, and it runs its callback at once, so those
 * flows finish before it returns. Alongside this it resets daily tasks and season flags, opens the
 * offline-income window, and builds signed JSON payloads for the leaderboard and player-data
 * endpoints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class MgrNewMain : MonoBehaviour
{
    /// <summary>
    /// Set by the first MgrNewMain to run Awake; a later instance does not replace it.
    /// </summary>
    public static MgrNewMain instance;
    /// <summary>
    /// Keeps Start's login work from running a second time on this component; RetryLogin also sets
    /// it.
    /// </summary>
    public bool _hasStart;
    public bool _hasCheckCombine;
    public WndNewMono wndMono;
    private static Action<long> kb;

    private void Awake()
    {
        DebugGame.LogError("执行的Awake 555555");
        if (instance == null)
        {
            DebugGame.LogError("执行的Awake 666666");
            instance = this;
            _hasStart = false;
            _hasCheckCombine = false;
        }
    }
    private void Start()
    {
        DebugGame.LogError("执行的Start 3333333");
        if (!_hasStart)
        {
            _hasStart = true;
            DebugGame.LogError("执行的Start 44444444");

            BaseMgrSingleton<MgrNewUI>.Instance.Init(wndMono); //必须是 Start初始化，Awake时初始化不成功，
            // A null MgrGameDataLogin.Instance means this is the first entry of the session, so
            // the login object is created here and the full Init-then-Login chain runs. Later
            // entries into the scene take the else branch, which skips login.
            if (MgrGameDataLogin.Instance == null)
            {
                MgrGameDataLogin.Instance = new MgrGameDataLogin();
                BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnInit();
                MgrGameDataLogin.Instance.Init(() =>
                {
                    MgrGameDataLogin.Instance.Login(() =>
                    {
                        Android2Unity.instance.AppLog_UmengReport("Ui_Load",null,0);
                        EventReportManager.Ins.Report(ReportEvent.GAME_COIN_STATUS, new GH_JSON.JSONObject
                        {
                            { "lev", GameDataManager.PlayerLevel},
                            { "coin_type", "钻石"},
                            { "coin_left", GameDataManager.PlayerCurrencyCT},
                        });
                        DebugGame.Log("登陆成功，请求切换到主场景！");
                        Android2Unity.instance.LoginReport();
                        //登陆奖励数据刷新 保证领取  登陆奖励的数据
                        OnGetNetWebTimeStamp((l) =>
                        {
                            // Zero means no income time was ever stored. Seeding it with the
                            // current time makes the first CheckOffline measure the gap from this
                            // login rather than from zero.
                            if (GameDataManager.PlayerLastIncomeTimeStamp == 0)
                            {
                                GameDataManager.PlayerLastIncomeTimeStamp = l;
                            }

                            RefreshDailyTaskAndRecordsCount(l, false);

                            BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnData(true, false, l);
                        }, true);

                        Debug.Log(CommonFunction.Getxxxx_xx_xx_Date());
                        // The eight-day window opens only when a date was saved before ("NULL" is
                        // the fallback for a missing key) and that date differs from today's. The
                        // key is then overwritten with today's date, so the window opens at most
                        // once per day and never on the very first login.
                        if (PlayerPrefs.GetString("WndNewEightDay_DayKey", "NULL") != "NULL" && PlayerPrefs.GetString("WndNewEightDay_DayKey", "NULL") != CommonFunction.Getxxxx_xx_xx_Date())
                            BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>.Instance.OnOpen();

                        PlayerPrefs.SetString("WndNewEightDay_DayKey", CommonFunction.Getxxxx_xx_xx_Date());
                    });
                });
            }
            else
            {
                // Returning to the scene with a login object already present passes false as
                // OnData's first argument, where the login path passes true, and also shows the
                // model.
                OnGetNetWebTimeStamp(l =>
                {
                    DebugGame.Log("请求切换到主场景！");
                    RefreshDailyTaskAndRecordsCount(l, false);
                    BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnData(false, false, l);
                    BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(true);
                }, false);
            }
            BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.CheckGuide();
        }


      

    }

    //玩家切回重新检测
    public void RetryLogin()
    {
        // Only acts once a login object exists. The refresh then runs with true, true for OnData,
        // and the flag is set so a later Start on this component skips its login work.
        if (MgrGameDataLogin.Instance != null)
        {
            DebugGame.LogError("切回游戏内，执行的 111111");

            _hasStart = true;

            OnGetNetWebTimeStamp(l=>{
                DebugGame.Log("请求切换到主场景！");
                RefreshDailyTaskAndRecordsCount(l, false);
                BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnData(true, true, l);
                BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(true);
            },true);
        }
        else
        {
            DebugGame.LogError("切回游戏内，执行的 2222222");
        }
    }

    public void CheckOffline()
    {
        OnGetNetWebTimeStamp(l =>
        {
            // Offline income is considered only once HandGuideLevel is at least 4. The gap is the
            // current timestamp minus the last income timestamp. For example, last 1000 and now
            // 20000 gives 19000, which is clamped to 14400. A gap under 300, or an empty income
            // string, shows nothing and leaves the stored timestamp unchanged, so the gap keeps
            // growing until a later check.
            if (GameDataManager.HandGuideLevel >= 4)
            {
                var levelUpDataJson = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
                GiftThrower.instance.PlayerLvl = levelUpDataJson.Get("Level").GetInt();
                var dtNow = l - GameDataManager.PlayerLastIncomeTimeStamp;
                var incomeGD = CommonFunction.GetModelIncomeGD(false);
                if (dtNow >= 300 && !string.IsNullOrEmpty(incomeGD))
                {
                    if (dtNow > 14400)
                    {
                        dtNow = 14400;
                    }
                    // The stored time moves to now before the window opens, so the next check
                    // counts only time after this payout.
                    GameDataManager.PlayerLastIncomeTimeStamp = l;
                    BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnOpen();
                    BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnData(dtNow);
                }
            }
        }, true);

        //已经处理, 不需要了
        GiftThrower.needCheckOffline = false;
    }

    /// <summary>
    /// Does nothing at all, including the season check below, when no daily-task JSON is stored.
    /// Each task whose TaskDate is earlier than today's value from GetDateTime gets today's date
    /// and status 0. A reset task of type 1 or 2 also zeroes the daily synthesis or ads counter.
    /// The rebuilt object is written back as a string. For example, a task dated 5 with today at 6
    /// is reset, while one dated 6 is copied unchanged.
    /// </summary>
    private void RefreshDailyTaskAndRecordsCount(long l, bool isSendMes)
    {
        if (!string.IsNullOrEmpty(GameDataManager.PlayerDaliyTasks))
        {
            int time = CommonFunction.GetDateTime(l);
            var playerDaliyTasks = JsonUtilityPlus.ToObject(GameDataManager.PlayerDaliyTasks);
            var newPlayerDaliyTasks = JsonValue.Object();
            var dic = playerDaliyTasks.value_ as Dictionary<string, object>;
            bool needMsg = false;
            foreach (var d in dic.Keys)
            {
                var daliyTask = new JsonValue(dic[d]);
                if (time > daliyTask.Get("TaskDate").GetInt())
                {
                    needMsg = true;
                    daliyTask.Add("TaskDate", time);
                    daliyTask.Add("TaskStatus", 0);
                    // The rebuilt object is keyed by each task's TaskId rather than by the key it
                    // had in the stored JSON.
                    newPlayerDaliyTasks.Add(daliyTask.Get("TaskId").GetString(), daliyTask);
                    switch (daliyTask.Get("TaskType").GetInt())
                    {
                        case 1:
                            GameDataManager.PlayerDaliySynthesisNum = 0;
                            break;
                        case 2:
                            GameDataManager.PlayerDaliyAdsNum = 0;
                            break;
                    }
                }
                else
                {
                    newPlayerDaliyTasks.Add(daliyTask.Get("TaskId").GetString(), daliyTask);
                }
            }
            GameDataManager.PlayerDaliyTasks = JsonUtilityPlus.ToString(newPlayerDaliyTasks);

            if (needMsg)
            {
                // Any reset task sets the records count to 1. The broadcast is sent only when
                // isSendMes is true, and every caller in MgrNewMain passes false.
                GameDataManager.PlayerRecordsCount = 1;
                if (isSendMes)
                {
                    MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
                }
            }


            var seasonDate = GameDataManager.PlayerSeasonTime;
            var currentDate = l;
            var seasonTime = CommonFunction.GetDateTime(seasonDate);
            var currentTime = CommonFunction.GetDateTime(currentDate);
            // Season progress and the reward flags reset once the stored season time falls on an
            // earlier day value than the current timestamp.
            if (seasonTime < currentTime)
            {
                GameDataManager.PlayerSeasonAiLevel = 0;
                GameDataManager.PlayerSeasonCanBattle = 1;
                GameDataManager.PlayerSeasonGetReward3 = 0;
                GameDataManager.PlayerSeasonGetReward4 = 0;
                GameDataManager.PlayerSeasonGetReward5 = 0;
            }
        }
    }

    public void InitLogout()
    {
    }

    /// <summary>
    /// When the serialized reference is missing, the window root is found by its Canvas/Ui_Offline
    /// path before the UI manager is initialised again.
    /// </summary>
    public void ReInit()
    {
        if (wndMono == null)
        {
            wndMono = GameObject.Find("Canvas/Ui_Offline").GetComponent<WndNewMono>();
        }
        BaseMgrSingleton<MgrNewUI>.Instance.Init(wndMono); //必须是 Start初始化，Awake时初始化不成功，
    }

    private void Update()
    {
    }

    /// <summary>
    /// Clears the UI manager's ready flag and the common window's state so the next MgrNewUI.Init
    /// starts from scratch.
    /// </summary>
    private void OnDestroy()
    {
        BaseMgrSingleton<MgrNewUI>.Instance.InitDown = false;
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.InitLogout();
    }

    /// <summary>
    /// Posts rank data through a coroutine. The body signature hashes device id, rank, kill count,
    /// timestamp and md5Sign joined in that order, and the header signature hashes only timestamp
    /// plus md5Sign. The timestamp is local time as 17 digits down to milliseconds, so reordering
    /// the pieces or changing the format changes both hashes.
    /// </summary>
    public void OnUpdatePlayerRankData()
    {
        // A null or empty best record is sent as "0", and the same string goes into the signature.
        var killSum = string.IsNullOrEmpty(GameDataManager.PlayerRecordsMax) ? "0" : GameDataManager.PlayerRecordsMax;
        string time = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        var d = JsonValue.Object();
        d.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        d.Add("PlayerName", GameDataManager.PlayerNickname);
        d.Add("PlayerRank", GameDataManager.PlayerRank);
        d.Add("PlayerKillNum", killSum);
        d.Add("Timestamp", time);
        string sign1 = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + GameDataManager.PlayerRank + killSum + time + CommonFunction.md5Sign);
        d.Add("SignatureVerify", sign1);
        var dic = new Dictionary<string, string>();
        dic["Content-Type"] = "application/json";
        dic["charset"] = "utf-8";
        dic.Add("SignatureVerify", CommonFunction.UserMd5(time + CommonFunction.md5Sign));
        var data = System.Text.Encoding.UTF8.GetBytes(JsonUtilityPlus.ToString(d));
        string url = CommonFunction.ServerUrl + "/Offine/SetLeaderboard5.ashx";
        StartCoroutine(CommonFunction.Post(url, data, dic));
    }

    /// <summary>
    /// The kill count is stored locally before the request is built. Its signature hashes device
    /// id, kill count, timestamp and md5Sign in that order.
    /// </summary>
    public void OnUpdatePlayerKillNumData(int _playerKillNum)
    {
        GameDataManager.PlayerKillNum = _playerKillNum;
        string time = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        var d = JsonValue.Object();
        d.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        d.Add("PlayerName", GameDataManager.PlayerNickname);
        d.Add("PlayerKillNum", _playerKillNum);
        d.Add("Timestamp", time);
        string sign1 = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + _playerKillNum + time + CommonFunction.md5Sign);
        d.Add("SignatureVerify", sign1);
        var dic = new Dictionary<string, string>();
        dic["Content-Type"] = "application/json";
        dic["charset"] = "utf-8";
        dic.Add("SignatureVerify", CommonFunction.UserMd5(time + CommonFunction.md5Sign));
        var data = System.Text.Encoding.UTF8.GetBytes(JsonUtilityPlus.ToString(d));
        string url = "http://203.0.113.10:9966/Offine/SetLeaderboard3.ashx";
        StartCoroutine(CommonFunction.Post(url, data, dic));
    }

    /// <summary>
    /// Returns immediately for temporary data (IsTempData 1). The payload pairs a parameter type
    /// and value with the current DT currency, all of which are included in the body signature.
    /// </summary>
    public void OnUpdatePlayerParamsData(int _paramsType, int _paramsValue)
    {
        if (GameDataManager.IsTempData == 1) return;
        string time = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        var d = JsonValue.Object();
        d.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        d.Add("ParamsType", _paramsType);
        d.Add("ParamsValue", _paramsValue);
        d.Add("PlayerCurrencyGold", GameDataManager.PlayerCurrencyDT);
        d.Add("Timestamp", time);
        string sign1 = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + _paramsType + _paramsValue + GameDataManager.PlayerCurrencyDT + time + CommonFunction.md5Sign);
        d.Add("SignatureVerify", sign1);
        var dic = new Dictionary<string, string>();
        dic["Content-Type"] = "application/json";
        dic["charset"] = "utf-8";
        dic.Add("SignatureVerify", CommonFunction.UserMd5(time + CommonFunction.md5Sign));
        var data = System.Text.Encoding.UTF8.GetBytes(JsonUtilityPlus.ToString(d));
        string url = "http://203.0.113.10:9966/Offine/SetParamsData.ashx";
    }

    /// <summary>
    /// Same shape as the parameter payload but without the currency field; it is likewise skipped
    /// for temporary data.
    /// </summary>
    public void OnUpdatePlayerRecordsData(int _paramsType, int _paramsValue)
    {
        if (GameDataManager.IsTempData == 1) return;
        string time = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        var d = JsonValue.Object();
        d.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        d.Add("ParamsType", _paramsType);
        d.Add("ParamsValue", _paramsValue);
        d.Add("Timestamp", time);
        string sign1 = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + _paramsType + _paramsValue + time + CommonFunction.md5Sign);
        d.Add("SignatureVerify", sign1);
        var dic = new Dictionary<string, string>();
        dic["Content-Type"] = "application/json";
        dic["charset"] = "utf-8";
        dic.Add("SignatureVerify", CommonFunction.UserMd5(time + CommonFunction.md5Sign));
        var data = System.Text.Encoding.UTF8.GetBytes(JsonUtilityPlus.ToString(d));
        string url = "http://203.0.113.10:9966/Offine/SetParamsData2.ashx";
    }


    /// <summary>
    /// DataType chooses the single extra field: 1 adds the nickname, 2 DT currency, 3 CT currency,
    /// and 4 to 6 add empty hero, weapon or task strings. Any other value sends only the base
    /// fields. The body signature never covers the extra field.
    /// </summary>
    public void OnUpdatePlayerData(int _dataType, Action<string> _ac = null)
    {
        if (GameDataManager.IsTempData == 1) return;
        string time = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        var d = JsonValue.Object();
        d.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        d.Add("Timestamp", time);
        string sign1 = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + time + CommonFunction.md5Sign);
        d.Add("SignatureVerify", sign1);
        d.Add("DataType", _dataType);
        if (_dataType == 1)
        {
            d.Add("PlayerName", GameDataManager.PlayerNickname);
        }
        if (_dataType == 2)
        {
            d.Add("PlayerGD", GameDataManager.PlayerCurrencyDT);
        }
        if (_dataType == 3)
        {
            d.Add("PlayerCT", GameDataManager.PlayerCurrencyCT);
        }
        if (_dataType == 4)
        {
            string ss = string.Empty;
            d.Add("PlayerHeros", ss);
        }
        if (_dataType == 5)
        {
            string ss = string.Empty;
            d.Add("PlayerArmss", ss);
        }
        if (_dataType == 6)
        {
            string ss = string.Empty;
            d.Add("PlayerTasks", ss);
        }
        var dic = new Dictionary<string, string>();
        dic["Content-Type"] = "application/json";
        dic["charset"] = "utf-8";
        dic.Add("SignatureVerify", CommonFunction.UserMd5(time + CommonFunction.md5Sign));
        var data = System.Text.Encoding.UTF8.GetBytes(JsonUtilityPlus.ToString(d));
        string url = "http://203.0.113.10:9966/Offine/SetPlayerData.ashx";
    }

    /// <summary>
    /// Carries every field that OnUpdatePlayerData can send, at once. The hero, weapon and task
    /// fields are empty strings.
    /// </summary>
    public void OnGetPlayerData()
    {
        string time = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        var d = JsonValue.Object();
        d.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        d.Add("Timestamp", time);
        string sign1 = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + time + CommonFunction.md5Sign);
        d.Add("SignatureVerify", sign1);
        d.Add("PlayerName", GameDataManager.PlayerNickname);
        d.Add("PlayerGD", GameDataManager.PlayerCurrencyDT);
        d.Add("PlayerCT", GameDataManager.PlayerCurrencyCT);
        string ss = string.Empty;
        d.Add("PlayerHeros", ss);
        ss = string.Empty;
        d.Add("PlayerArmss", ss);
        ss = string.Empty;
        d.Add("PlayerTasks", ss);
        var dic = new Dictionary<string, string>();
        dic["Content-Type"] = "application/json";
        dic["charset"] = "utf-8";
        dic.Add("SignatureVerify", CommonFunction.UserMd5(time + CommonFunction.md5Sign));
        var data = System.Text.Encoding.UTF8.GetBytes(JsonUtilityPlus.ToString(d));
        string url = "http://203.0.113.10:9966/Offine/GetPlayerData.ashx";
    }

    /// <summary>
    /// Reads the device clock through CommonFunction.GetLongTime, caches it in
    /// GiftThrower.instance._nowNetWebTime and runs the callback synchronously. Callers' lambdas
    /// therefore complete before this returns, and a null callback only updates the cached value.
    /// </summary>
    public void OnGetNetWebTimeStamp(Action<long> _ac, bool _isLogin = false)
    {
        long tempTime = CommonFunction.GetLongTime(System.DateTime.Now);
        GiftThrower.instance._nowNetWebTime = tempTime;
        if (_ac != null)
        {
            _ac(tempTime);
        }
    }
}
