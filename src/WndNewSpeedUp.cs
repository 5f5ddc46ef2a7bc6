/*
 * Speed-up window that sells buff time, counted in seconds and stored in PlayerPrefs, either for a
 * fixed diamond price or for watching a rewarded ad. Both paths end in BuyBuff, which adds time,
 * clamps it to UnLockBuffTime and asks the main window to redraw its timer and rights.
 * RefreshBuffTimeText draws the remaining time, the fill bar and the texts, which switch while
 * GiftThrower.speedUp5XTime is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewSpeedUp : BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>
{
    /// <summary>
    /// Diamond price of one purchase, also shown on the button.
    /// </summary>
    private int _currCT = 50;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.closeButton, (go) =>
        {
            this.OnClose();
        });
        CommonFunction.SetButtonClick(mono.castButton, (go) =>
        {
            CommonFunction.ProcessingPlayerCT(_currCT, false,"加速", () =>
            {
                Android2Unity.instance.AppLog_UmengReport("Speedup_Diamond", null, 0);
                this.BuyBuff();
            });
        });

        CommonFunction.SetButtonClick(mono.videoButton, (go) =>
        {
            Android2Unity.instance.AppLog_UmengReport("Speedup_Ads_Before", null, 0);
            AdsManager.instance.ShowRewardVideo(ADType.NO_12, () =>
            {
                Android2Unity.instance.AppLog_UmengReport("Speedup_Ads", null, 0);
                this.BuyBuff();
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetText(mono.textMidContent_1, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1038));
        mono.textContent.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1037);
        mono.txtAds_Language.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1014);
        RefreshBuffTimeText();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Adds 150 seconds. The clamp keeps the total within 0 to 3600, so a stored 3500 becomes 3600,
    /// not 3650.
    /// </summary>
    public void BuyBuff()
    {
        var _currBuffTime = BuffTime;
        _currBuffTime = Mathf.Clamp((_currBuffTime + 150), 0, UnLockBuffTime);
        BuffTime = _currBuffTime;
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshBuffTimeText();
        RefreshBuffTimeText();
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshPlayerRights();
    }

    /// <summary>
    /// Works like BuyBuff() but scales the 150 seconds by multiple and rounds up, so 2.5 gives 375.
    /// It also resets GiftThrower's speed-up state first.
    /// </summary>
    public void BuyBuff(float multiple)
    {
        GiftThrower.instance.ResetSpeedUpState();
        var _currBuffTime = BuffTime;
        int _buffTime = Mathf.CeilToInt(150f * multiple);
        _currBuffTime = Mathf.Clamp((_currBuffTime + _buffTime), 0, UnLockBuffTime);
        BuffTime = _currBuffTime;
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshBuffTimeText();
        RefreshBuffTimeText();
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshPlayerRights();
    }

    /// <summary>
    /// Static, so other code can read the remaining buff without this window. It reads 0 when
    /// nothing has been stored.
    /// </summary>
    public static int BuffTime
    {
        get
        {
            return PlayerPrefs.GetInt("WndNewSpeedUpTime", 0);
        }
        set
        {
            PlayerPrefs.SetInt("WndNewSpeedUpTime", value);
        }
    }
    public void RefreshBuffTimeText()
    {
        var currBuffTime = BuffTime;
        // Formats the time as minutes and seconds with two digits each: 125 becomes "02:05", and
        // the cap of 3600 shows "60:00". The fill is the fraction of the cap, so 1800 fills half
        // the bar.
        string _txtMin = (currBuffTime / 60).ToString("D2");
        string _txtSecond = (currBuffTime % 60).ToString("D2");
        mono.textTime.text = _txtMin + ":" + _txtSecond;
        mono.sliderImage.fillAmount = currBuffTime / (float)UnLockBuffTime;

        if (GiftThrower.speedUp5XTime)
        {
            CommonFunction.SetText(mono.title, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1039));
            CommonFunction.SetText(mono.textMidContent_2, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1203));
        }
        else
        {
            CommonFunction.SetText(mono.title, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1217));
            CommonFunction.SetText(mono.textMidContent_2, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1218));
        }

        CommonFunction.SetText(mono.txtDiamond, _currCT.ToString());
        Refresh5XEffect();
    }

    public void Refresh5XEffect()
    {
        CommonFunction.SetObjActive(mono._5xEffectObj, GiftThrower.speedUp5XTime);
        if (GiftThrower.speedUp5XTime)
        {
            mono.bgImage.color = CommonFunction.HexToColor("B349DAFF");
        }
        else
        {
            mono.bgImage.color = CommonFunction.HexToColor("3B4274FF");
        }
    }
    public const int UnLockBuffTime=3600;

}
