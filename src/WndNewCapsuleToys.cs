/*
 * Runs a daily capsule-toy (egg) draw: one free draw per calendar day, tracked by a date string in
 * PlayerPrefs, plus up to five ad-rewarded draws per day whose counter is reset when a second
 * stored date differs from today. Each draw sets isRolling, plays the egg "Start" animation and,
 * after a 2100 timer, calls SetReward. SetReward rolls a weighted tier, may triple the gift,
 * pushes the gifts and clears isRolling. OnRefreshCapsuleToysRewardCount chooses between the free,
 * ad and disabled buttons, and it runs after every change to the count or the dates.
 */
using UnityEngine;

public class WndNewCapsuleToys : BaseWndSingleton<WndNewCapsuleToys, WndNewCapsuleToysMono>
{
    /// <summary>
    /// True from the start of a draw until SetReward finishes. The close, ad and free handlers
    /// return early while it is set.
    /// </summary>
    public bool isRolling = false;
    public const string Key_CaptsuleToysEveryDayFirstTimes = "CaptsuleToysEveryDayFirstTimes";
    public const string Key_CaptsuleToysRecoverDate = "CaptsuleToysRecoverDate";
    /// <summary>
    /// Egg icon names by tier 0..2, the same index as resultIndex in SetReward and typeID in
    /// GetLevel.
    /// </summary>
    string[] eggResArray = new string[3] { "UI_Egg_11", "UI_Egg_06", "UI_Egg_12" };

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, (go) =>
        {
            if (isRolling)
            {
                return;
            }
            OnClose();
        });

        CommonFunction.SetButtonClick(mono.btnAds, (go) =>
        {
            if (isRolling)
            {
                return;
            }

            // The count is decremented through OnClickPlay before the reward roll, so SetReward
            // sees the new count. The draw that spends the last ad (count 0) uses the better
            // weights.
            AdsManager.instance.ShowRewardVideo(ADType.NO_16, () =>
            {
                isRolling = true;
                OnClickPlay();
                RefreshRedDot();
                mono.eggAni.SetTrigger("Start");

                // SetReward runs only when this timer fires, so isRolling blocks input for that
                // whole span.
                TimerSystem.Inst.AddTimer(2100, () =>
                {
                    SetReward();
                });

                Android2Unity.instance.AppLog_UmengReport("Eggs_Reward_Ads");
            });
        });

        CommonFunction.SetButtonClick(mono.btnAds_Free, OnClickFree);

        CommonFunction.SetButtonClick(mono.btnRewardGet, (go) =>
        {
            CommonFunction.SetObjActive(mono.btnRewardRoot, false);
        });

        RefreshRedDot();
    }

    public void OnClickFree(GameObject go)
    {
        if (isRolling)
        {
            return;
        }
        isRolling = true;
        // Writing today's date marks the free draw as used, so the refresh below hides the free
        // button. The ad count is not touched.
        PlayerPrefs.SetString(Key_CaptsuleToysEveryDayFirstTimes, CommonFunction.Getxxxx_xx_xx_Date());
        RefreshRedDot();
        OnRefreshCapsuleToysRewardCount();

        mono.eggAni.SetTrigger("Start");
        TimerSystem.Inst.AddTimer(2100, () =>
        {
            SetReward();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        OnRefreshCapsuleToysRewardCount();
    }
    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1.0f);
        base.OnClose();
    }

    /// <summary>
    /// Recomputes button and text visibility from the stored dates and
    /// PlayerCapsuleToysRewardCount, then broadcasts UIRefreshRedFree so other UI can update.
    /// </summary>
    public void OnRefreshCapsuleToysRewardCount()
    {
        //每日第一次看视频免费
        string thisDay = CommonFunction.Getxxxx_xx_xx_Date();
        CommonFunction.SetObjActive(mono.btnAds_Free, false);
        CommonFunction.SetObjActive(mono.text_RecoverTime.gameObject, true);
        CommonFunction.SetObjActive(mono.text_TodayTimes.gameObject, true);
        // The "NULL" default never equals a date, so the first refresh ever, and the first one on
        // each new day, resets the count to 5.
        if (PlayerPrefs.GetString(Key_CaptsuleToysRecoverDate, "NULL") != thisDay)
        {
            PlayerPrefs.SetString(Key_CaptsuleToysRecoverDate, thisDay);
            GameDataManager.PlayerCapsuleToysRewardCount = 5;
        }

        //每天视频变现
        int times = GameDataManager.PlayerCapsuleToysRewardCount;
        if (times > 0)
        {
            CommonFunction.SetObjActive(mono.btnAds, true);
            CommonFunction.SetObjActive(mono.btnAds_Disable, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.btnAds, false);
            CommonFunction.SetObjActive(mono.btnAds_Disable, true);
        }

        //刷新文本
        string fillText = string.Empty;
        fillText = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1058) + ":" + CommonFunction.GetTimeToZero();
        CommonFunction.SetText(mono.text_TodayTimes, (BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1057) + ":(" + times + "/5)"));
        CommonFunction.SetText(mono.text_RecoverTime, fillText);

        // This check runs last so it overrides the ad/disabled choice above. Until today's free
        // draw is used, only btnAds_Free shows and both counter texts are hidden.
        if (PlayerPrefs.GetString(Key_CaptsuleToysEveryDayFirstTimes, "NULL") != thisDay)
        {
            CommonFunction.SetObjActive(mono.btnAds, false);
            CommonFunction.SetObjActive(mono.btnAds_Disable, false);
            CommonFunction.SetObjActive(mono.btnAds_Free, true);
            CommonFunction.SetObjActive(mono.text_RecoverTime.gameObject, false);
            CommonFunction.SetObjActive(mono.text_TodayTimes.gameObject, false);
        }

        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedFree);
    }

    void OnClickPlay()
    {
        // This has no lower bound of its own. The ad button that leads here is only active while
        // the count is above 0.
        GameDataManager.PlayerCapsuleToysRewardCount--;
        OnRefreshCapsuleToysRewardCount();
    }

    void SetReward()
    {
        CommonFunction.SetObjActive(mono.btnRewardRoot, true);

        // Tier weights are out of 1000: normally 700/300/0, so tier 2 cannot be rolled. Once the
        // count is 0 or less they become 400/300/300. rewardTimesControlArray holds the per-tier
        // chance of a triple reward, also out of 1000.
        int[] random = { 700, 300, 0 };
        int[] rewardTimesControlArray = { 400, 200, 100 };
        int[] rewardFontArray = { 1125, 1124, 1123 };
        if (GameDataManager.PlayerCapsuleToysRewardCount <= 0)
        {
            random = new int[] { 400, 300, 300 };
        }

        // Example: with the default weights, a roll of 850 fails the running total 700 and passes
        // 1000, giving index 1. The weights sum to 1000 and the roll is 1..1000, so the loop
        // always breaks.
        int randomResult = Random.Range(1, 1001);
        int randomFilter = 0;
        int resultIndex = 0;
        for (var i = 0; i < random.Length; i++)
        {
            randomFilter += random[i];
            if (randomResult <= randomFilter)
            {
                resultIndex = i;
                break;
            }
        }
        // 888 is the default when the key is missing. On the first draw ever the key is written
        // and the tier is forced to the last one (2), whatever the roll.
        if (PlayerPrefs.GetInt("WndNewCapsuleToys_Times", 888) == 888)
        {
            PlayerPrefs.SetInt("WndNewCapsuleToys_Times", 1);
            resultIndex = random.Length - 1;
        }

        CommonFunction.SetObjActive(mono.greenLight, resultIndex == 0);
        CommonFunction.SetObjActive(mono.blueLight, resultIndex == 1);
        CommonFunction.SetObjActive(mono.purpleLight, resultIndex == 2);

        int rewardTimes = 1;

        // This is an independent second roll. For example, tier 1 triples when it is 200 or less,
        // which is a 20% chance.
        int rewardResults = Random.Range(1, 1001);
        if (rewardResults <= rewardTimesControlArray[resultIndex])
        {
            rewardTimes = 3;
        }
        for (int i = 0; i < rewardTimes; i++)
        {
            GiftThrower.instance.PushGift(GiftBoxType.CustomGift, GetLevel(resultIndex), 1, eggResArray[resultIndex]);
        }

        // Language entry 1122 is a format string that takes the tier name from rewardFontArray.
        // "x3" is appended when the reward is tripled.
        string showsText = string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1122), BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(rewardFontArray[resultIndex]));
        if (rewardTimes > 1)
        {
            showsText += "x" + rewardTimes;
        }
        CommonFunction.SetObjActive(mono.critRewardRoot, rewardTimes != 1);
        CommonFunction.SetIcon(mono.rewardImage, eggResArray[resultIndex]);
        CommonFunction.SetText(mono.text_RewardDes, showsText);

        isRolling = false;
    }

    /// <summary>
    /// Maps a tier to a gift level below the player's maximum model id, with a floor of 1. Tier 0
    /// gives max-3, tier 1 gives max-2 and tier 2 gives max-1. For example, max 5 gives 2/3/4 and
    /// max 2 gives 1/1/1. Any other typeID returns 1.
    /// </summary>
    int GetLevel(int typeID)
    {
        int level = 1;
        int maxLevel = GameDataManager.PlayerMaxModelId;
        switch (typeID)
        {
            case 0:
                {
                    level = Mathf.Clamp(maxLevel - 3, 1, maxLevel);
                    break;
                }

            case 1:
                {
                    level = Mathf.Clamp(maxLevel - 2, 1, maxLevel);
                    break;
                }

            case 2:
                {
                    level = Mathf.Clamp(maxLevel - 1, 1, maxLevel);
                    break;
                }

        }

        return level;
    }
    /// <summary>
    /// The dot depends only on remaining ad draws, not on whether today's free draw is still
    /// available.
    /// </summary>
    public void RefreshRedDot()
    {
        CommonFunction.SetObjActive(mono.redDotObj, GameDataManager.PlayerCapsuleToysRewardCount > 0);
    }
}
