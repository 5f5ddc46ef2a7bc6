using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The game's static helpers: UI shortcuts, dates, the two currencies, hero prices and income of the
/// merge board, and the small parsers the battle code uses.
/// Diamonds (CT) are whole numbers; gold (GD) is text with a tier suffix from CurrencyType ("53.97k"),
/// two decimals above the first tier and a whole number in it.
/// </summary>
public static class CommonFunction
{
    /// <summary>
    /// PlayerPrefs key of the merge board: JSON {"cellId": heroLevel} of the occupied cells.
    /// </summary>
    private const string Key_PlayerModelsData = "PlayerModelsData";

    private static JsonValue _settings;

    #region UI
    /// <summary>
    /// Runs the handler with the object when it is clicked. The object's Button is used (one is added
    /// if missing); a later call on the same object replaces the handler.
    /// </summary>
    public static void SetButtonClick(GameObject _obj, Action<GameObject> _callback)
    {
        if (_obj == null)
        {
            return;
        }
        Button _btn = _obj.GetComponent<Button>();
        if (_btn == null)
        {
            _btn = _obj.AddComponent<Button>();
        }
        _btn.onClick.RemoveAllListeners();
        _btn.onClick.AddListener(() =>
        {
            _callback(_obj);
        });
    }

    public static void SetObjActive(GameObject _obj, bool _active)
    {
        if (_obj != null && _obj.activeSelf != _active)
        {
            _obj.SetActive(_active);
        }
    }

    public static void SetText(Text _text, string _str)
    {
        if (_text != null)
        {
            _text.text = _str;
        }
    }

    public static void SetIcon(Image _img, string _spriteName)
    {
        if (_img != null)
        {
            _img.sprite = loadSprite(_spriteName);
        }
    }

    /// <summary>
    /// The sprite of that name from Resources/Sprite (through MgrSprite's cache), or a blank one of
    /// that name when the art is missing.
    /// </summary>
    public static Sprite loadSprite(string _spriteName)
    {
        Sprite _sprite = BaseMgrSingleton<MgrSprite>.Instance.GetSprite(_spriteName);
        if (_sprite == null)
        {
            _sprite = Resources.Load<Sprite>("Sprite/" + _spriteName);
        }
        return _sprite;
    }

    /// <summary>
    /// Puts the object and all its children on the layer.
    /// </summary>
    public static void SetObjLayer(GameObject _obj, int _layer)
    {
        foreach (Transform _tr in _obj.GetComponentsInChildren<Transform>(true))
        {
            _tr.gameObject.layer = _layer;
        }
    }

    /// <summary>
    /// Sets the draw order of every CustomDepth in the object (one is added to the root if it has
    /// none) and applies it.
    /// </summary>
    public static void SetObjCustomDepth(GameObject _obj, int _order)
    {
        CustomDepth[] _depths = _obj.GetComponentsInChildren<CustomDepth>(true);
        if (_depths.Length == 0)
        {
            _depths = new CustomDepth[] { _obj.AddComponent<CustomDepth>() };
        }
        foreach (CustomDepth _depth in _depths)
        {
            _depth.order = _order;
            _depth.OnRefresh();
        }
    }

    /// <summary>
    /// Turns a shown object off and on again, so its enable handlers run again (texts re-read).
    /// </summary>
    public static void SetObjRe_Active(GameObject _obj)
    {
        if (_obj != null && _obj.activeSelf)
        {
            _obj.SetActive(false);
            _obj.SetActive(true);
        }
    }

    /// <summary>
    /// Fades the object in from transparent over one second (its CanvasGroup, added if missing).
    /// </summary>
    public static void SetFadeObj(GameObject _obj)
    {
        CanvasGroup _group = GetCanvasGroup(_obj);
        _group.alpha = 0f;
        DOTween.To(() => _group.alpha, x => _group.alpha = x, 1f, 1f);
    }

    /// <summary>
    /// Shows the object fully opaque at once.
    /// </summary>
    public static void SetFadeObjIMD(GameObject _obj)
    {
        GetCanvasGroup(_obj).alpha = 1f;
    }

    private static CanvasGroup GetCanvasGroup(GameObject _obj)
    {
        CanvasGroup _group = _obj.GetComponent<CanvasGroup>();
        if (_group == null)
        {
            _group = _obj.AddComponent<CanvasGroup>();
        }
        return _group;
    }

    /// <summary>
    /// A copy of the template under the parent, keeping the template's local placement and active
    /// state (templates are hidden; the caller shows the copy).
    /// </summary>
    public static GameObject GetItemWnd(GameObject _parent, GameObject _template)
    {
        return UnityEngine.Object.Instantiate(_template, _parent.transform);
    }

    /// <summary>
    /// "RRGGBBAA" (or "RRGGBB", opaque) to a colour.
    /// </summary>
    public static Color HexToColor(string _hex)
    {
        float _r = int.Parse(_hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
        float _g = int.Parse(_hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
        float _b = int.Parse(_hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
        float _a = _hex.Length >= 8 ? int.Parse(_hex.Substring(6, 2), NumberStyles.HexNumber) / 255f : 1f;
        return new Color(_r, _g, _b, _a);
    }

    public static float GetDistance(float _x1, float _y1, float _x2, float _y2)
    {
        return new Vector2(_x1 - _x2, _y1 - _y2).magnitude;
    }

    /// <summary>
    /// Grants the gold and plays the coin sound. An empty amount does nothing.
    /// </summary>
    public static void GoldFlyEffect(string _gold)
    {
        if (string.IsNullOrEmpty(_gold))
        {
            return;
        }
        ProcessingPlayerGD(_gold, true);
        // Sound 2 of RefMusicList is "Coin".
        MgrMusic.Instance.SoundPlayShot(2);
    }
    #endregion

    #region Time (local clock)
    /// <summary>
    /// Today as "yyyy_MM_dd", the key of the daily resets.
    /// </summary>
    public static string Getxxxx_xx_xx_Date()
    {
        return DateTime.Now.ToString("yyyy_MM_dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Time left until midnight as "HH:mm:ss".
    /// </summary>
    public static string GetTimeToZero()
    {
        TimeSpan _span = DateTime.Today.AddDays(1) - DateTime.Now;
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)_span.TotalHours, _span.Minutes, _span.Seconds);
    }

    /// <summary>
    /// The local day of an epoch time in seconds as yyyyMMdd, so a later day is a larger number.
    /// </summary>
    public static int GetDateTime(long _seconds)
    {
        DateTime _day = DateTimeOffset.FromUnixTimeSeconds(_seconds).LocalDateTime;
        return _day.Year * 10000 + _day.Month * 100 + _day.Day;
    }

    /// <summary>
    /// Epoch time in seconds.
    /// </summary>
    public static long GetLongTime(DateTime _time)
    {
        return new DateTimeOffset(_time).ToUnixTimeSeconds();
    }

    public static int GetIntTime(DateTime _time)
    {
        return (int)GetLongTime(_time);
    }
    #endregion

    #region Diamonds and gold
    /// <summary>
    /// Adds diamonds, or spends them when the player has enough; otherwise shows the "not enough
    /// diamonds" hint and nothing happens. On success the balance is saved, shown, reported with the
    /// reason, and the callback runs.
    /// </summary>
    public static void ProcessingPlayerCT(int _num, bool _isAdd, string _method, Callback _callback = null)
    {
        int _have = GameDataManager.PlayerCurrencyCT;
        if (!_isAdd && _have < _num)
        {
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1011);
            return;
        }
        GameDataManager.PlayerCurrencyCT = _isAdd ? _have + _num : _have - _num;
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonCurrency3);
        EventReportManager.Ins.Report(ReportEvent.GAME_COIN_STATUS, new GH_JSON.JSONObject
        {
            { "lev", GetCurrPlayerLvl() },
            { "coin_type", "钻石" },
            { "coin_left", GameDataManager.PlayerCurrencyCT },
            { "method", _method },
        });
        if (_callback != null)
        {
            _callback();
        }
    }

    /// <summary>
    /// Adds gold, or spends it when the player has enough (callers check CanBuyByGD first).
    /// </summary>
    public static void ProcessingPlayerGD(string _num, bool _isAdd)
    {
        double _have = ParseGold(GameDataManager.PlayerCurrencyDT);
        double _value = ParseGold(_num);
        if (!_isAdd && _have < _value)
        {
            return;
        }
        SetPlayerGold(_isAdd ? _have + _value : _have - _value);
    }

    public static bool CanBuyByGD(string _price)
    {
        return AToBCanLarger(GameDataManager.PlayerCurrencyDT, 1, _price, 1);
    }

    /// <summary>
    /// Whether gold amount a times multipleA is at least b times multipleB.
    /// </summary>
    public static bool AToBCanLarger(string _a, float _multipleA, string _b, float _multipleB)
    {
        return ParseGold(_a) * _multipleA >= ParseGold(_b) * _multipleB;
    }

    public static string GoldIntToString(int _gold)
    {
        return FormatGold(_gold);
    }

    /// <summary>
    /// A gold amount times the multiple and the gain, as gold text.
    /// </summary>
    public static string GetIncomeByPrice(string _price, float _multiple, float _gain)
    {
        return FormatGold(ParseGold(_price) * _multiple * _gain);
    }

    private static void SetPlayerGold(double _gold)
    {
        GameDataManager.PlayerCurrencyDT = FormatGold(_gold);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonCurrency2);
    }

    /// <summary>
    /// Gold text to its value: "2.14k" is 2140. Empty text is 0.
    /// </summary>
    private static double ParseGold(string _str)
    {
        if (string.IsNullOrEmpty(_str))
        {
            return 0;
        }
        string _text = _str.Trim();
        int _end = 0;
        while (_end < _text.Length && (char.IsDigit(_text[_end]) || _text[_end] == '.'))
        {
            _end++;
        }
        double _num = double.Parse(_text.Substring(0, _end), CultureInfo.InvariantCulture);
        string _suffix = _text.Substring(_end);
        int _tier = _suffix.Length == 0 ? 1 : (int)Enum.Parse(typeof(CurrencyType), _suffix.ToUpperInvariant());
        return _num * Math.Pow(1000, _tier - 1);
    }

    /// <summary>
    /// A gold value as text: the highest tier below it with two decimals ("21.24k"), a whole number
    /// under 1000; negative values are 0.
    /// </summary>
    private static string FormatGold(double _value)
    {
        int _maxTier = (int)CurrencyType.DC;
        int _tier = 1;
        double _num = Math.Max(_value, 0);
        while (_num >= 1000 && _tier < _maxTier)
        {
            _num /= 1000;
            _tier++;
        }
        _num = Math.Round(_num, _tier == 1 ? 0 : 2);
        if (_num >= 1000 && _tier < _maxTier)
        {
            _num = Math.Round(_num / 1000, 2);
            _tier++;
        }
        string _suffix = _tier == 1 ? string.Empty : Enum.GetName(typeof(CurrencyType), _tier).ToLowerInvariant();
        return _num.ToString("0.##", CultureInfo.InvariantCulture) + _suffix;
    }
    #endregion

    #region Heroes: prices, records and the merge board
    /// <summary>
    /// The player's record of a hero: {"GDPrice": gold text, "AllBuyCount": purchases}, or a null
    /// JsonValue if the hero has none yet.
    /// </summary>
    public static JsonValue GetModelJsonByModelId(string _modelId)
    {
        return JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords).Get(_modelId);
    }

    public static string GetModelPriceByModelId(int _modelId)
    {
        return GetModelPriceByModelJson(_modelId, GetModelJsonByModelId(_modelId.ToString()));
    }

    /// <summary>
    /// The gold price of the hero now: the record's GDPrice (the first price grown by ProgParams per
    /// purchase; the first price if there is no record), less the discount privilege.
    /// </summary>
    public static string GetModelPriceByModelJson(int _modelId, JsonValue _json)
    {
        ModelData _data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_modelId);
        string _price = _json.Get("GDPrice").GetString();
        if (string.IsNullOrEmpty(_price))
        {
            _price = GetGrownPrice(_data, _json.Get("AllBuyCount").GetInt());
        }
        PrivilegeData _discount = BaseRefDataSingleton<RefPrivilegeList>.Instance.GetDataByID(200 + GameDataManager.PlayerDiscountLevel);
        if (_discount == null)
        {
            return _price;
        }
        return FormatGold(ParseGold(_price) * (1 - _discount.currencyGDIncome));
    }

    private static string GetGrownPrice(ModelData _data, int _buyCount)
    {
        return FormatGold(ParseGold(_data.CurrencyGD) * Math.Pow(_data.ProgParams, _buyCount));
    }

    /// <summary>
    /// Records how the player got a hero. A purchase (ad, gold, diamonds) counts one more buy and
    /// raises the hero's gold price; a merge makes sure the hero has a record and counts one of
    /// today's merges.
    /// </summary>
    public static void SetPlayerModelRecordsByModelId(string _modelId, ModelType _type)
    {
        ModelData _data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(int.Parse(_modelId));
        JsonValue _records = JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords);
        if (_records.IsNull())
        {
            _records = JsonValue.Object();
        }
        JsonValue _record = _records.Get(_modelId);
        int _buyCount = _record.Get("AllBuyCount").GetInt();
        if (_type == ModelType.SYNTHESIS)
        {
            GameDataManager.PlayerDaliySynthesisNum++;
            if (!_record.IsNull())
            {
                return;
            }
        }
        else
        {
            _buyCount++;
        }
        JsonValue _newRecord = JsonValue.Object();
        _newRecord.Add("GDPrice", GetGrownPrice(_data, _buyCount));
        _newRecord.Add("AllBuyCount", _buyCount);
        _records.Add(_modelId, _newRecord);
        GameDataManager.PlayerModelRecords = JsonUtilityPlus.ToString(_records);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBestToBuyModelData);
    }

    /// <summary>
    /// Saves a board cell: the hero level standing in it, or the cell emptied.
    /// </summary>
    public static void SetPlayerModelsData(int _cellId, int _lvl, bool _isAdd)
    {
        JsonValue _board = GetPlayerModelsData();
        if (_isAdd)
        {
            _board.Add(_cellId.ToString(), _lvl);
        }
        else
        {
            ((Dictionary<string, object>)_board.value_).Remove(_cellId.ToString());
        }
        PlayerPrefs.SetString(Key_PlayerModelsData, JsonUtilityPlus.ToString(_board));
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshModelsData);
    }

    /// <summary>
    /// The saved board: {"cellId": heroLevel} of the occupied cells.
    /// </summary>
    public static JsonValue GetPlayerModelsData()
    {
        JsonValue _board = JsonUtilityPlus.ToObject(PlayerPrefs.GetString(Key_PlayerModelsData, "{}"));
        return _board.IsNull() ? JsonValue.Object() : _board;
    }

    /// <summary>
    /// Gives the main window's board and returns how many of its cells are empty; 0 and a null grid
    /// before the main window is bound.
    /// </summary>
    public static int GetCombineCount(out GridBaseMono _gridMono)
    {
        WndNewMainMono _mainMono = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
        _gridMono = _mainMono == null ? null : _mainMono.gridBaseMono;
        return _gridMono == null ? 0 : GetEmptyCells(_gridMono).Count;
    }

    /// <summary>
    /// An empty board cell (no pet or egg registered in it): the first one, or a random one; null if
    /// the board is full. A null grid means the main window's board.
    /// </summary>
    public static MyBaseItem GetAvailableCombine(GridBaseMono _gridMono, bool _isRandom)
    {
        if (_gridMono == null)
        {
            GetCombineCount(out _gridMono);
            if (_gridMono == null)
            {
                return null;
            }
        }
        List<MyBaseItem> _empty = GetEmptyCells(_gridMono);
        if (_empty.Count == 0)
        {
            return null;
        }
        return _isRandom ? _empty[RandomNum(_empty.Count)] : _empty[0];
    }

    private static List<MyBaseItem> GetEmptyCells(GridBaseMono _gridMono)
    {
        Dictionary<int, PetItemBase> _pets = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance._dicPetItemList;
        return _gridMono._list.FindAll(i => !_pets.ContainsKey(i.itemId));
    }

    /// <summary>
    /// Decides which hero a purchase gives. When the hero is below the player's best, one purchase in
    /// ten offers the upgrade window (up to 3 levels for an ad or diamonds), which passes the chosen
    /// level on when it closes; otherwise the hero itself is passed on at once.
    /// </summary>
    public static void CanUpgradeHero(int _modelId, Action<int> _callback)
    {
        if (_modelId < GameDataManager.PlayerMaxModelId && RandomNum(100) < 10)
        {
            BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono>.Instance.OnData(_modelId, _callback);
        }
        else
        {
            _callback(_modelId);
        }
    }
    #endregion

    #region Income
    /// <summary>
    /// The gold one hero of this level shows each income pulse: its income per second times the
    /// seconds of a pulse, times the income multiplier. (The speed multiplier shortens the pulse.)
    /// </summary>
    public static string GetModelIncome(int _lvl)
    {
        ModelData _data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_lvl);
        if (_data == null)
        {
            return "0";
        }
        return FormatGold(ParseGold(_data.SecondGDIncome) * _data.FrequencyCount * GiftThrower.IncomePercentFloat);
    }

    /// <summary>
    /// Gold per second of the heroes on the board, with the speed and income multipliers
    /// (GiftThrower) when asked; empty when the board earns nothing.
    /// </summary>
    public static string GetModelIncomeGD(bool _withBuff)
    {
        double _income = GetIncomePerSecond(_withBuff);
        return _income > 0 ? FormatGold(_income) : string.Empty;
    }

    /// <summary>
    /// The gold the board earns in that many seconds; empty when it earns nothing.
    /// </summary>
    public static string GetIncomeFormLastTimeToNowBak(int _seconds, bool _withBuff = true)
    {
        double _income = GetIncomePerSecond(_withBuff) * _seconds;
        return _income > 0 ? FormatGold(_income) : string.Empty;
    }

    /// <summary>
    /// Credits the board's income since PlayerLastIncomeTimeStamp and moves the stamp to now. While
    /// the income is too small to change the gold shown (two decimals of its tier) the seconds keep
    /// counting instead of being lost.
    /// </summary>
    public static void GetIncomeFormLastTimeToNow()
    {
        long _now = GetLongTime(DateTime.Now);
        long _last = GameDataManager.PlayerLastIncomeTimeStamp;
        if (_last <= 0 || _now <= _last)
        {
            GameDataManager.PlayerLastIncomeTimeStamp = _now;
            return;
        }
        double _income = GetIncomePerSecond(true) * (_now - _last);
        double _gold = ParseGold(GameDataManager.PlayerCurrencyDT) + _income;
        if (_income > 0 && FormatGold(_gold) == GameDataManager.PlayerCurrencyDT)
        {
            return;
        }
        GameDataManager.PlayerLastIncomeTimeStamp = _now;
        if (_income > 0)
        {
            SetPlayerGold(_gold);
        }
    }

    private static double GetIncomePerSecond(bool _withBuff)
    {
        double _income = 0;
        JsonValue _board = GetPlayerModelsData();
        foreach (string _cell in _board.Keys)
        {
            ModelData _data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_board.Get(_cell).GetInt());
            if (_data != null)
            {
                _income += ParseGold(_data.SecondGDIncome);
            }
        }
        if (_withBuff)
        {
            _income *= GiftThrower.IncomeSpeedFloat * GiftThrower.IncomePercentFloat;
        }
        return _income;
    }
    #endregion

    #region Player level
    public static int GetCurrPlayerLvl()
    {
        return GameDataManager.PlayerLevel;
    }

    /// <summary>
    /// Adds player experience; each full LvlUpExp of the current level moves one level up while the
    /// next level exists.
    /// </summary>
    public static void RefreshAddLevelUpExp(int _exp)
    {
        JsonValue _levelUp = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
        int _level = Math.Max(_levelUp.Get("Level").GetInt(), 1);
        int _total = _levelUp.Get("Exp").GetInt() + _exp;
        RefLevelUpList _levels = BaseRefDataSingleton<RefLevelUpList>.Instance;
        LevelUpData _row = _levels.GetDataByID(_level);
        while (_row != null && _total >= _row.LvlUpExp && _levels.GetDataByID(_level + 1) != null)
        {
            _total -= _row.LvlUpExp;
            _level++;
            _row = _levels.GetDataByID(_level);
        }
        _levelUp.Add("Level", _level);
        _levelUp.Add("Exp", _total);
        GameDataManager.PlayerLevelUpData = JsonUtilityPlus.ToString(_levelUp);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerLevelUp);
    }
    #endregion

    #region Texts
    /// <summary>
    /// Line of the battle tutorial (1 to 3).
    /// </summary>
    public static string GetNewGuideString(int _index)
    {
        return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101100 + _index);
    }

    /// <summary>
    /// Tip of the lava tutorial at that step (1 to 5).
    /// </summary>
    public static string GetMovieGuideString(int _step)
    {
        return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101400 + _step);
    }

    /// <summary>
    /// Description of the ranked battle button.
    /// </summary>
    public static string GetBattleTips_1()
    {
        return BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1108);
    }

    /// <summary>
    /// Description of the endless battle button: today's plays left.
    /// </summary>
    public static string GetBattleTips_3()
    {
        return string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1116), GameDataManager.PlayerRecordsCount);
    }
    #endregion

    #region Misc
    /// <summary>
    /// The fields of an AI parameter text, separated by "|".
    /// </summary>
    public static string[] ParseString(string _str)
    {
        return _str.Split('|');
    }

    /// <summary>
    /// A random whole number from 0 to _max - 1.
    /// </summary>
    public static int RandomNum(int _max)
    {
        return RandomTool.Range(0, _max);
    }

    /// <summary>
    /// An A/B test flag from the settings file ("abTest"); false if not set.
    /// </summary>
    public static bool GetABTestValue(string _key)
    {
        return Settings.Get("abTest").Get(_key).GetBool();
    }

    /// <summary>
    /// There is no game server for these events: they are written to the log.
    /// </summary>
    public static void SendUserJsonToServer(string _protocol, JsonValue _json)
    {
        DebugGame.Log("SendUserJsonToServer " + _protocol + " " + JsonUtilityPlus.ToString(_json));
    }

    /// <summary>
    /// Posts the body with the headers; the answer is logged.
    /// </summary>
    public static IEnumerator Post(string _url, byte[] _body, Dictionary<string, string> _headers)
    {
        using (UnityWebRequest _request = new UnityWebRequest(_url, "POST"))
        {
            _request.uploadHandler = new UploadHandlerRaw(_body);
            _request.downloadHandler = new DownloadHandlerBuffer();
            foreach (KeyValuePair<string, string> _header in _headers)
            {
                _request.SetRequestHeader(_header.Key, _header.Value);
            }
            yield return _request.SendWebRequest();
            if (_request.result != UnityWebRequest.Result.Success)
            {
                DebugGame.LogWarning("Post " + _url + " failed: " + _request.error);
            }
            else
            {
                DebugGame.Log("Post " + _url + ": " + _request.downloadHandler.text);
            }
        }
    }

    /// <summary>
    /// Lower-case hex MD5 of the text's UTF-8 bytes.
    /// </summary>
    public static string UserMd5(string _str)
    {
        using (MD5 _md5 = MD5.Create())
        {
            byte[] _hash = _md5.ComputeHash(Encoding.UTF8.GetBytes(_str));
            StringBuilder _sb = new StringBuilder();
            foreach (byte _b in _hash)
            {
                _sb.Append(_b.ToString("x2"));
            }
            return _sb.ToString();
        }
    }

    /// <summary>
    /// The salt of the request signatures (Resources/Settings "md5Sign").
    /// </summary>
    public static string md5Sign
    {
        get { return Settings.Get("md5Sign").GetString(); }
    }

    /// <summary>
    /// The game server's address (Resources/Settings "serverUrl"), in place of the fixed address in the code.
    /// </summary>
    public static string ServerUrl
    {
        get { return Settings.Get("serverUrl").GetString(); }
    }

    /// <summary>
    /// Resources/Settings: the request-signing salt, the game server's address and the A/B flags.
    /// </summary>
    private static JsonValue Settings
    {
        get
        {
            if (_settings == null)
            {
                TextAsset _asset = Resources.Load<TextAsset>("Settings");
                _settings = JsonUtilityPlus.ToObject(_asset == null ? null : _asset.text);
            }
            return _settings;
        }
    }
    #endregion
}
