/*
 * Trades a rewarded video for auto time. The ads button plays the video, and its reward callback
 * calls AutoSystem.Ins.BuyTime and then closes the window. OnOpen fills the description by
 * formatting language entry 1235 with the fixed value 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewAutoCombine : BaseWndSingleton<WndNewAutoCombine, WndNewAutoCombineMono>
{
    #region Init

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.closeObj,
            (GameObject obj) => { OnClose(); });

        CommonFunction.SetButtonClick(mono.adsObj, (GameObject obj) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.NO_20, () =>
            {
                AutoSystem.Ins.BuyTime();
                OnClose();
            });

        });
    }
    #endregion

    #region 用户逻辑
    #region 生命周期
    public override void OnOpen()
    {
        base.OnOpen();
       
        CommonFunction.SetText(mono.autoDes, 
            string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1235), 5));
    }
    public override void OnClose()
    {
        base.OnClose();
    }
    #endregion
    #endregion
}
