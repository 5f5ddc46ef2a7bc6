/*
 * Shows the prize won on a wheel and grants it when the return button is clicked. Show takes a
 * 1-based prize number, stores it zero-based in the static nowIndex and reveals the matching
 * image. OnOpen hides all images and writes every prize label from the language table, with
 * amounts scaled by the current multiplier from WndNewLottery2Multiple. The click handler closes
 * the window, reports the prize slot and grants the reward for nowIndex, reading the multiplier
 * again.
 */
using System.Collections.Generic;
using GH_JSON;
using UnityEngine;

public class WndNewRewardShow : BaseWndSingleton<WndNewRewardShow, WndNewRewardShowMono>
{
    /// <summary>
    /// Zero-based prize slot set by Show and read by the return button handler; being static, it is
    /// shared by every reference to this window type.
    /// </summary>
    public static int nowIndex;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.returnObj, (obj) =>
        {
            OnClose();
            // The multiplier is read again at click time, so the amount granted follows its value
            // then, not the value shown when the window opened.
            var scale = WndNewLottery2Multiple.GetMultipleFloat();
            switch (nowIndex)
            {
                case 0:
                    Android2Unity.instance.AppLog_UmengReport("Roll_1_Times_1_6", new Dictionary<string, string>(), 0);
                    BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.BuyBuff(scale);
                    break;
                case 1:
                    Android2Unity.instance.AppLog_UmengReport("Roll_1_Times_1_6", new Dictionary<string, string>(), 1);
                    // 86400 is 24 × 3600, the same 24 × scale that slot 1's label shows; with
                    // scale 1.5 the call receives 129600.
                    var getIncome = CommonFunction.GetIncomeFormLastTimeToNowBak(Mathf.CeilToInt(86400 * scale));
                    CommonFunction.GoldFlyEffect(getIncome);
                    break;
                case 2:
                    Android2Unity.instance.AppLog_UmengReport("Roll_1_Times_1_6", new Dictionary<string, string>(), 2);
                    GiftThrower.instance.BuySpeedUpWithMul(scale);
                    break;
                case 3:
                    Android2Unity.instance.AppLog_UmengReport("Roll_1_Times_1_6", new Dictionary<string, string>(), 3);

                    // Diamonds are 40 × scale rounded up, for example 60 at scale 1.5. The same
                    // value goes into the gain report.
                    CommonFunction.ProcessingPlayerCT(Mathf.CeilToInt(40 * scale), true, "转盘");
                    EventReportManager.Ins.Report(ReportEvent.IngorItem_Gain,
                        new JSONObject()
                        {
                            {
                                "coin_type", "钻石"
                            },
                            {
                                "method", "转盘"
                            },
                            {
                                "coin_num", Mathf.CeilToInt(40 * scale)
                            }
                        });

                    break;
                case 4:
                    Android2Unity.instance.AppLog_UmengReport("Roll_1_Times_1_6", new Dictionary<string, string>(), 4);
                    // The model id is clamped to 3 through 99 before the config lookup; a
                    // Dictionary indexer throws if that key is absent.
                    var idx = Mathf.Clamp(GameDataManager.PlayerMaxModelId, 3, 99);

                    var tempConfig = BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance.refDict[idx];
                    // Gift count is 4 × scale rounded up, so scale 1.5 pushes 6 video gifts, each
                    // at a level from GetVideoGiftLevel.
                    var count = Mathf.CeilToInt(4 * scale);
                    for (int i = 0; i < count; i++)
                    {
                        var giftLevel = GiftThrower.instance.GetVideoGiftLevel();
                        GiftThrower.instance.PushGift(GiftBoxType.VideoGift, giftLevel, 1, "UI_Egg_02");
                    }

                    break;
                case 5:
                    Android2Unity.instance.AppLog_UmengReport("Roll_1_Times_1_6", new Dictionary<string, string>(), 5);
                    // 14400 is 4 × 3600, the same 4 × scale shown in slot 5's label.
                    var getIncome2 = CommonFunction.GetIncomeFormLastTimeToNowBak(Mathf.CeilToInt(14400 * scale));
                    CommonFunction.GoldFlyEffect(getIncome2);
                    break;
            }
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        var scale = WndNewLottery2Multiple.GetMultipleFloat();
        // Every prize image is hidden, and Show reveals only the one that was won.
        foreach (var ima in mono.showImageList)
        {
            ima.gameObject.SetActive(false);
        }

        mono.titleText.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1056);
        mono.returnText.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1014);
        mono.showTextList[0].text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1051);
        // Slots 1 and 5 share one format string, filled with 24 × scale and 4 × scale rounded up.
        mono.showTextList[1].text =
            string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1052),
                Mathf.CeilToInt(24 * scale));
        mono.showTextList[2].text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1053);
        mono.showTextList[3].text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1054) + "x" +
                                    Mathf.CeilToInt(40 * scale);
        mono.showTextList[4].text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1002) + "x" +
                                    Mathf.CeilToInt(4 * scale);
        mono.showTextList[5].text = string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1052),
            Mathf.CeilToInt(4 * scale));
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// index is 1-based, so index 1 maps to slot 0. It must lie between 1 and the number of images,
    /// or the list indexer throws.
    /// </summary>
    public void Show(int index)
    {
        // OnOpen runs before nowIndex is set, because it hides all images and the chosen one is
        // shown afterwards.
        OnOpen();
        nowIndex = index - 1;
        mono.showImageList[nowIndex].gameObject.SetActive(true);
    }
}
