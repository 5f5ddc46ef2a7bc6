using UnityEngine;

/// <summary>
/// Offline income prompt (MgrNewMain.CheckOffline, WndNewCommon.OnData on login): the gold the board
/// earned in the seconds away with the wing's offline gain, collected as it is or doubled by a rewarded video.
/// </summary>
public class WndNewOffline : BaseWndSingleton<WndNewOffline, WndNewOfflineMono>
{
    private string _gold = string.Empty;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnGet, (GameObject go) =>
        {
            OnClose();
            CommonFunction.ProcessingPlayerGD(_gold, true);
        });
        CommonFunction.SetButtonClick(mono.btnDoubleGet, (GameObject go) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.NO_1, () =>
            {
                OnClose();
                CommonFunction.ProcessingPlayerGD(CommonFunction.GetIncomeByPrice(_gold, 2, 1), true);
            });
        });
    }

    /// <summary>
    /// Shows the time away (hh:mm:ss) and the gold earned in it.
    /// </summary>
    public void OnData(long _sec)
    {
        _gold = CommonFunction.GetIncomeByPrice(CommonFunction.GetIncomeFormLastTimeToNowBak((int)_sec, false), 1, WndNewWingsSelect.GetWingsOfflineGain());
        CommonFunction.SetText(mono.txtTime, (_sec / 3600).ToString("D2") + ":" + (_sec % 3600 / 60).ToString("D2") + ":" + (_sec % 60).ToString("D2"));
        CommonFunction.SetText(mono.txtGold, _gold);
        CommonFunction.SetText(mono.txtGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1040));
        CommonFunction.SetText(mono.txtDoubleGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1014) + " x2");
    }
}
