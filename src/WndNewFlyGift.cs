/*
 * Air-drop offer window that picks one of two rewards at random on each open. Type 0 pushes
 * rewardHeroCount video gifts through GiftThrower; type 1 buys a speed-up. The player pays
 * diamondCast through ProcessingPlayerCT or watches a reward video, and either path closes the
 * window and calls BuyIt. randomType is static and written only by OnOpen, so BuyIt grants
 * whatever the most recent open rolled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WndNewFlyGift : BaseWndSingleton<WndNewFlyGift, WndNewFlyGiftMono>
{
    int rewardHeroCount = 5;
    /// <summary>
    /// Static, so the price and the rolled type are shared through the class rather than the
    /// instance.
    /// </summary>
    public static int diamondCast = 50;
    public static int randomType = 0;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.closeObj, delegate (GameObject obj)
        {
            BaseWndSingleton<WndNewFlyGift, WndNewFlyGiftMono>.Instance.OnClose();
        });
        CommonFunction.SetButtonClick(mono.castObj, delegate (GameObject obj)
        {
            // The window closes and the reward is given only inside the callback passed to
            // ProcessingPlayerCT.
            CommonFunction.ProcessingPlayerCT(diamondCast, false, "空投包", delegate
            {
                BaseWndSingleton<WndNewFlyGift, WndNewFlyGiftMono>.Instance.OnClose();
				Android2Unity.instance.AppLog_UmengReport("AirDrop_Diamond");
                BuyIt();
            });
        });
        CommonFunction.SetButtonClick(mono.showVideoObj, delegate (GameObject obj)
        {
            // The ad events are split by reward type, both before the video and after it
            // completes.
            if (randomType == 0)
            {
                Android2Unity.instance.AppLog_UmengReport("AirDrop_Ads_Before");
            }
            else if (randomType == 1)
            {
                Android2Unity.instance.AppLog_UmengReport("AirDrop_Gold_Ads_Before");
            }
            AdsManager.instance.ShowRewardVideo(ADType.NO_15, delegate
            {
                if (randomType == 0)
                {
                    Android2Unity.instance.AppLog_UmengReport("AirDrop_Ads");
                }
                else if (randomType == 1)
                {
                    Android2Unity.instance.AppLog_UmengReport("AirDrop_Gold_Ads");
                }

                BaseWndSingleton<WndNewFlyGift, WndNewFlyGiftMono>.Instance.OnClose();
                BuyIt();
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Range(1, 101) yields 1 to 100, so 80 values (80%) choose the hero gifts and 20 choose
        // the speed-up.
        int rangeType = UnityEngine.Random.Range(1, 101);
        if (rangeType <= 80)
        {
            randomType = 0;
            mono.textDescription.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewHeroLiuJieTitle) + " x " + rewardHeroCount;
        }
        else if (rangeType > 80)
        {
            randomType = 1;
            mono.textDescription.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewGoldSpeedUpRewardTitle);
        }
        DebugGame.Log("空投包随机类型="+randomType, DebugColor.Null);
        mono.textTitle.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewFreeEgg);
        mono.textButton.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewBuy);
        CommonFunction.SetText(mono.textDiamond, diamondCast.ToString());
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Grants the reward chosen by the last OnOpen.
    /// </summary>
    private void BuyIt()
    {
        if (randomType == 0)
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.Open4HeroEffect(rewardHeroCount);
            // The egg level is raised to at least 3 before it is used as a key into the gift
            // config table.
            int eggLevel = GameDataManager.PlayerMaxModelId;
            if (eggLevel < 3)
            {
                eggLevel = 3;
            }
            var config = BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance.refDict[eggLevel];
            // Each of the rewardHeroCount gifts (5) gets its own rarity roll from
            // GetVideoGiftLevel.
            for (int i = 0; i < rewardHeroCount; i++)
            {
                int rarity = GiftThrower.instance.GetVideoGiftLevel();
                GiftThrower.instance.PushGift(GiftBoxType.VideoGift, rarity, 1, "UI_Egg_02");
            }
        }
        else if (randomType == 1)
        {
            GiftThrower.instance.BuySpeedUp(true);
        }
    }
}
