/*
 * Energy refill window with two sources: paying diamondCast through ProcessingPlayerCT for
 * diamondGet energy, or watching a reward video for videoGet energy. Video use is limited per day
 * by a counter in PlayerPrefs. RefreshUI resets the counter to 10 whenever the stored date string
 * differs from today's, then shows either the video button or its disabled copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewEnergy : BaseWndSingleton<WndNewEnergy, WndNewEnergyMono>
{
    public const string Key_RecordDate = "WndNewEnergy_RecordDate";  //记录上次的日期，用于次数刷新
    public const string Key_VideoGetTimes = "WndNewEnergy_VideoGetTimes"; //随时更新记录次数。
    /// <summary>
    /// Energy per video, energy per purchase, and the price of a purchase.
    /// </summary>
    private int videoGet = 5;
    private int diamondGet = 20;
    private int diamondCast = 200;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnClose, delegate (GameObject obj)
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.diamondBtn, delegate (GameObject obj)
        {
            // Energy is added only inside the callback passed to ProcessingPlayerCT.
            CommonFunction.ProcessingPlayerCT(diamondCast, false, "体力购买", delegate
            {
                EnergySystem.Ins.Add(diamondGet);
                RefreshUI();
            });
        });
        CommonFunction.SetButtonClick(mono.videoBtn, delegate (GameObject obj)
        {
            AdsManager.instance.ShowRewardVideo(ADType.NO_18, delegate
            {
                // The counter is decremented without a bounds check here; RefreshUI hides the
                // video button once it reaches 0.
                PlayerPrefs.SetInt(Key_VideoGetTimes, PlayerPrefs.GetInt(Key_VideoGetTimes) - 1);
                EnergySystem.Ins.Add(videoGet);
                RefreshUI();
				Android2Unity.instance.AppLog_UmengReport("Energy_Add_Ads");
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        RefreshUI();
    }

    private void RefreshUI()
    {
        // The "NULL" default makes the first run also count as a new day, so the counter starts at
        // 10.
        if (PlayerPrefs.GetString(Key_RecordDate, "NULL") != CommonFunction.Getxxxx_xx_xx_Date())
        {
            PlayerPrefs.SetString(Key_RecordDate, CommonFunction.Getxxxx_xx_xx_Date());
            PlayerPrefs.SetInt(Key_VideoGetTimes, 10);
        }
        int restTimes = PlayerPrefs.GetInt(Key_VideoGetTimes);
        if (restTimes > 0)
        {
            CommonFunction.SetObjActive(mono.videoBtn, true);
            CommonFunction.SetObjActive(mono.videoBtn_Disable, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.videoBtn, false);
            CommonFunction.SetObjActive(mono.videoBtn_Disable, true);
        }
        CommonFunction.SetText(mono.videoTimesText, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewEnergyTodayTimeLeft), restTimes));
        CommonFunction.SetText(mono.videoGetText, "X" + videoGet);
        CommonFunction.SetText(mono.diamondGetText, "X" + diamondGet);
        CommonFunction.SetText(mono.diamondCastText, diamondCast.ToString());
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}
