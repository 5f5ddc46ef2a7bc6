using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gifts of the merge board and the income speed-ups. Eggs pushed by PushGift become pets on free
/// cells, or wait until a cell is free. Once StartGiftCheck ran, every GiftTime seconds a free egg
/// drops and now and then a floating airdrop or diamond box crosses the menu. Each second it also
/// counts the speed-ups down and keeps IncomeSpeedFloat (pulse speed of the pets' income) and
/// IncomePercentFloat (income per pulse, raised by the gain privilege) up to date.
/// </summary>
public class GiftThrower : MonoBehaviour
{
    /// <summary>
    /// Set while a battle runs: the board earned nothing meanwhile, so the result window asks
    /// MgrNewMain.CheckOffline for the offline income.
    /// </summary>
    public static bool needCheckOffline;
    public static float IncomeSpeedFloat = 1f;
    public static float IncomePercentFloat = 1f;
    /// <summary>
    /// True while the super speed-up (income x5) runs.
    /// </summary>
    public static bool speedUp5XTime;

    private const float TriggerSeconds = 10f;
    private const int SpeedUp5XSeconds = 150;
    private const int FlyIntervalSeconds = 60;
    private const int FlyShowSeconds = 15;

    /// <summary>
    /// The player's level, kept by the menu.
    /// </summary>
    public int PlayerLvl = 1;
    /// <summary>
    /// Server time (seconds) of the last request; 0 until the first one. Pets collect income only
    /// once it is known.
    /// </summary>
    public long _nowNetWebTime;
    /// <summary>
    /// Seconds since the menu hero last played its attack; at TriggerSeconds it plays again.
    /// </summary>
    public float onTriggerSecTimer;

    private static GiftThrower _instance;
    private List<int> _waittingGift = new List<int>();
    private List<string> _waittingSprite = new List<string>();
    private bool _isGiftCheck;
    private float _secTimer;
    private int _giftSec;
    private int _flySec;
    private bool _isFlying;
    private int _speedUp5XSec;

    public static GiftThrower instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GiftThrower");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<GiftThrower>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Queues count eggs of hero level _lvl and places what fits at once.
    /// </summary>
    public void PushGift(GiftBoxType _type, int _lvl, int _count, string _sprite)
    {
        for (int i = 0; i < _count; i++)
        {
            _waittingGift.Add(_lvl);
            _waittingSprite.Add(_sprite);
        }
        CheckWaittingGift();
    }

    /// <summary>
    /// Puts waiting eggs on free cells, in the order they came. An egg shows its sprite for a second,
    /// then hatches into its hero.
    /// </summary>
    public void CheckWaittingGift()
    {
        while (_waittingGift.Count > 0)
        {
            MyBaseItem _item = CommonFunction.GetAvailableCombine(null, false);
            if (_item == null)
            {
                return;
            }
            PetItemMoveMono _pet = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.CreatePetItem(_item, _waittingGift[0]);
            CommonFunction.SetIcon(_pet.GetComponent<Image>(), _waittingSprite[0]);
            _waittingGift.RemoveAt(0);
            _waittingSprite.RemoveAt(0);
            _pet.ScaleAniBegin();
            TimerSystem.Inst.AddTimer(1000, new Callback(() =>
            {
                if (_pet != null)
                {
                    _pet.OnRefreshReplace(_pet.itemLvl);
                    _pet.ScaleAniBegin();
                }
            }));
        }
    }

    /// <summary>
    /// Hero level inside a video gift: a random level in the range of the player's egg level.
    /// </summary>
    public int GetVideoGiftLevel()
    {
        GiftThrowerConfig _config = GetConfig();
        return Random.Range(_config.VideoGiftMinLevel, _config.VideoGiftMaxLevel + 1);
    }

    /// <summary>
    /// Starts the free eggs and the floating gifts (from login on).
    /// </summary>
    public void StartGiftCheck()
    {
        _isGiftCheck = true;
        _giftSec = 0;
        _flySec = 0;
    }

    /// <summary>
    /// The floating gift was tapped or its time ran out: the airdrop icon closes and the next one
    /// comes after FlyIntervalSeconds.
    /// </summary>
    public void FlyShowClose()
    {
        _isFlying = false;
        _flySec = 0;
        if (BaseWndSingleton<WndNewFlyGiftShow, WndNewFlyGiftShowMono>.Instance.isOpen)
        {
            BaseWndSingleton<WndNewFlyGiftShow, WndNewFlyGiftShowMono>.Instance.OnClose();
        }
    }

    /// <summary>
    /// The airdrop's gold speed-up: with _is5X the super speed-up (income x5) for SpeedUp5XSeconds,
    /// otherwise one speed-up of the speed-up window (income x2).
    /// </summary>
    public void BuySpeedUp(bool _is5X)
    {
        if (_is5X)
        {
            BuySpeedUpWithMul(1f);
        }
        else
        {
            BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.BuyBuff();
        }
    }

    /// <summary>
    /// Super speed-up for SpeedUp5XSeconds times _mul (rounded up), added to what is left.
    /// </summary>
    public void BuySpeedUpWithMul(float _mul)
    {
        speedUp5XTime = true;
        _speedUp5XSec += Mathf.CeilToInt(SpeedUp5XSeconds * _mul);
        ResetSpeedUpState();
        RefreshSpeedUpUI();
    }

    /// <summary>
    /// Recomputes the income multipliers from the speed-ups left and the gain privilege.
    /// </summary>
    public void ResetSpeedUpState()
    {
        if (_speedUp5XSec <= 0)
        {
            speedUp5XTime = false;
        }
        if (speedUp5XTime)
        {
            IncomeSpeedFloat = 5f;
        }
        else if (WndNewSpeedUp.BuffTime > 0)
        {
            IncomeSpeedFloat = 2f;
        }
        else
        {
            IncomeSpeedFloat = 1f;
        }
        IncomePercentFloat = 1f;
        PrivilegeData _gain = BaseRefDataSingleton<RefPrivilegeList>.Instance.GetDataByID(100 + GameDataManager.PlayerGainLevel);
        if (_gain != null)
        {
            IncomePercentFloat += _gain.currencyGDIncome;
        }
    }

    void Update()
    {
        onTriggerSecTimer += Time.deltaTime;
        if (onTriggerSecTimer >= TriggerSeconds)
        {
            onTriggerSecTimer = 0f;
            if (BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.model != null)
            {
                BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnTrigger();
            }
        }
        _secTimer += Time.deltaTime;
        if (_secTimer < 1f)
        {
            return;
        }
        _secTimer -= 1f;
        OnSecond();
    }

    private void OnSecond()
    {
        if (_speedUp5XSec > 0)
        {
            _speedUp5XSec--;
        }
        if (WndNewSpeedUp.BuffTime > 0)
        {
            WndNewSpeedUp.BuffTime--;
        }
        ResetSpeedUpState();
        if (LaunchManager.nowLevel != 0)
        {
            needCheckOffline = true;
            return;
        }
        RefreshSpeedUpUI();
        if (!_isGiftCheck || GameDataManager.HandGuideLevel < 4)
        {
            return;
        }
        _giftSec++;
        if (_giftSec >= GetConfig().GiftTime)
        {
            _giftSec = 0;
            if (CommonFunction.GetAvailableCombine(null, false) != null)
            {
                PushGift(GiftBoxType.FreeGift, GetConfig().GiftLevel, 1, "UI_Egg_01");
            }
        }
        _flySec++;
        if (!_isFlying && _flySec >= FlyIntervalSeconds)
        {
            // Half of the time the airdrop icon, otherwise the diamond box.
            _isFlying = true;
            _flySec = 0;
            if (Random.Range(0, 2) == 0)
            {
                BaseWndSingleton<WndNewFlyGiftShow, WndNewFlyGiftShowMono>.Instance.OnOpen();
            }
            else
            {
                BaseWndSingleton<WndNewFlyDiamondBox, WndNewFlyDiamondBoxMono>.Instance.OnOpen();
            }
        }
        else if (_isFlying && _flySec >= FlyShowSeconds)
        {
            FlyShowClose();
            if (BaseWndSingleton<WndNewFlyDiamondBox, WndNewFlyDiamondBoxMono>.Instance.isOpenSelf)
            {
                BaseWndSingleton<WndNewFlyDiamondBox, WndNewFlyDiamondBoxMono>.Instance.MyClose();
            }
        }
    }

    private void RefreshSpeedUpUI()
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshBuffTimeText();
        if (BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.isOpen)
        {
            BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.RefreshBuffTimeText();
        }
    }

    /// <summary>
    /// Gift settings of the player's egg level: the highest hero level, at least 3.
    /// </summary>
    private GiftThrowerConfig GetConfig()
    {
        return BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance.refDict[Mathf.Max(GameDataManager.PlayerMaxModelId, 3)];
    }
}
