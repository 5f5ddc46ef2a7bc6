/*
 * Rename dialog. It opens with the current nickname, and its change button fills in a random name.
 * Confirming masks filtered words with '*', stores the result as the nickname, refreshes the main
 * window name and rank data, then closes. The ad confirm path does the same after a rewarded
 * video, but OnOpen keeps that button hidden. A callback set through SetCB runs on the next close.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

public class WndNewChangeName : BaseWndSingleton<WndNewChangeName, WndNewChangeNameMono>
{
    private Action closeCallback;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnCancel, delegate (GameObject obj) 
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnOK, delegate (GameObject obj) 
        {
            string playerName = mono.inputPlayerName.text;
            // Words matched by WordsFilter are replaced with '*' before the name is stored.
            playerName = WordsFilter.instance.Filter(playerName,'*');
            GameDataManager.PlayerNickname = playerName;
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPlayerName();
            MgrNewMain.instance.OnUpdatePlayerRankData();
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnAdsOK, delegate (GameObject obj)
        {
            Android2Unity.instance.AppLog_UmengReport("ChangeName_Ads_Before");
            // The rename runs only if AdsManager invokes this callback; otherwise the dialog stays
            // open and the nickname is unchanged.
            AdsManager.instance.ShowRewardVideo(ADType.NONE, new Callback(()=> 
            {
                Android2Unity.instance.AppLog_UmengReport("ChangeName_Ads");
                string playerName = mono.inputPlayerName.text;
                playerName = WordsFilter.instance.Filter(playerName,'*');
                GameDataManager.PlayerNickname = playerName;
                BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetPlayerName();
                MgrNewMain.instance.OnUpdatePlayerRankData();
                OnClose();
            }));
        });
        CommonFunction.SetButtonClick(mono.btnChange,delegate (GameObject obj) 
        {
            var playerName = BaseRefDataSingleton<RefRandomNameList>.Instance.GetRandomNewName();
            mono.inputPlayerName.text = playerName;
        });
        //设置国家旗帜
        mono.btnFlag.onClick.RemoveAllListeners();
        // The listeners were cleared just above, so running OnInit again leaves a single flag
        // handler.
        mono.btnFlag.onClick.AddListener(delegate () 
        {
            BaseWndSingleton<WndNewCountrySelect, WndNewCountrySelectMono>.Instance.OnOpen();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        mono.inputPlayerName.text = GameDataManager.PlayerNickname;
        //设置标题
        CommonFunction.SetText(mono.titleText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1091));
        // Every open shows the plain OK button and hides the ad-gated one.
        CommonFunction.SetObjActive(mono.btnOK, true);
        CommonFunction.SetObjActive(mono.btnAdsOK, false);
        RefreshFlag();
    }

    public override void OnClose()
    {
        base.OnClose();
        // The callback is cleared after running, so each SetCB fires at most once. Cancel, OK and
        // the ad path all close through here.
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
    }


    public void SetCB(Action ac)
    {
        closeCallback = ac;
    }

    public void RefreshFlag()
    {
        // Both the flag button and its image are hidden on every open, so the country-select
        // handler cannot be clicked while they stay hidden.
        CommonFunction.SetObjActive(mono.btnFlag.gameObject, false);
        CommonFunction.SetObjActive(mono.imgFlag.gameObject, false);
    }
}
