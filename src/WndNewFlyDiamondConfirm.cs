/*
 * Confirm dialog for the floating diamond box: MyOpen stores the amount and opens, and finishing
 * the reward video reports the amount, grants it through ProcessingPlayerCT and closes. Closing
 * without the video grants nothing.
 */
using UnityEngine;
using GH_JSON;

public class WndNewFlyDiamondConfirm : BaseWndSingleton<WndNewFlyDiamondConfirm, WndNewFlyDiamondConfirmMono>
{
    private int diamond = 20;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, delegate (GameObject obj)
        {
            OnClose();
        });

        CommonFunction.SetButtonClick(mono.btnAds, delegate (GameObject obj)
        {
            AdsManager.instance.ShowRewardVideo(ADType.NO_14, delegate
            {
                JSONObject reportData = new JSONObject();
                reportData.Add("coin_type", "钻石");
                reportData.Add("method", "漂浮钻石宝箱");
                reportData.Add("coin_num", diamond);
                EventReportManager.Ins.Report(ReportEvent.ResCreate, reportData);
                CommonFunction.ProcessingPlayerCT(diamond, true, "漂浮钻石宝箱");
                OnClose();
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetText(mono.des,string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.WatchVideoGet), diamond));
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// The amount must be assigned before OnOpen, because OnOpen formats it into the description
    /// text.
    /// </summary>
    public void MyOpen(int num)
    {
        diamond = num;
        OnOpen();
    }
}
