/*
 * Shows one reward row of a season challenge: a name picked by its index, a currency amount, and
 * one of three states (claim buttons, greyed, already claimed) plus an optional highlight. Init
 * wires two claim buttons. The plain button grants the amount once. The double button grants three
 * times the amount, but only after a rewarded video reports back. Both paths set the claimed flag
 * in GameDataManager for indices 3 to 5 and then call SetData. SetData rebuilds the whole row from
 * mono.itemIndex, mono.itemValue and the season values held in GameDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewChallengeItem : BaseSubWndItem<WndNewChallengeItemMono>
{
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.objGet, delegate (GameObject obj) {
            if (mono.itemValue > 0)
            {
                // Currency is added only for a positive value, but the index flag below is set
                // either way.
                CommonFunction.ProcessingPlayerCT(mono.itemValue, true, "挑战赛");
                EventReportManager.Ins.Report(ReportEvent.UserGetCurrency, new GH_JSON.JSONObject
                {
                    {"coin_type","钻石"},
                    {"method","挑战赛"},
                    {"coin_num",mono.itemValue}
                });
            }
            // Only indices 3, 4 and 5 have a claimed flag. SetData reads these same flags to
            // decide on objHadGet, so other indices keep no record of a claim.
            switch (mono.itemIndex)
            {
                case 3:
                    GameDataManager.PlayerSeasonGetReward3 = 1;//已经领取奖励
                    break;
                case 4:
                    GameDataManager.PlayerSeasonGetReward4 = 1;
                    break;
                case 5:
                    GameDataManager.PlayerSeasonGetReward5 = 1;
                    break;
            }
            // Redrawing hides the claim buttons and shows objHadGet once the flag above is set.
            SetData();
        });
        CommonFunction.SetButtonClick(mono.objDoubleGet, delegate (GameObject obj) {
            Android2Unity.instance.AppLog_UmengReport("Combat_Challenge_DoubleReward_BeforeAds");
            // Nothing is granted here; the grant and the flag update happen only when AdsManager
            // invokes this callback.
            AdsManager.instance.ShowRewardVideo(ADType.NO_6, new Callback(()=>
            {
                Android2Unity.instance.AppLog_UmengReport("Combat_Challenge_DoubleReward");
                if (mono.itemValue > 0)
                {
                    // Example: itemValue 50 grants 150. It is reported as two events, 50 under the
                    // plain method and 100 under the ad-doubled method.
                    CommonFunction.ProcessingPlayerCT(mono.itemValue*3, true, "挑战赛");
                    EventReportManager.Ins.Report(ReportEvent.UserGetCurrency, new GH_JSON.JSONObject
                    {
                        {"coin_type","钻石"},
                        {"method","挑战赛"},
                        {"coin_num",mono.itemValue}
                    });
                    EventReportManager.Ins.Report(ReportEvent.UserGetCurrency, new GH_JSON.JSONObject
                    {
                        {"coin_type","钻石"},
                        {"method","挑战赛广告加倍"},
                        {"coin_num",mono.itemValue*2}
                    });
                }
                switch (mono.itemIndex)
                {
                    case 3:
                        GameDataManager.PlayerSeasonGetReward3 = 1;//已经领取奖励
                        break;
                    case 4:
                        GameDataManager.PlayerSeasonGetReward4 = 1;
                        break;
                    case 5:
                        GameDataManager.PlayerSeasonGetReward5 = 1;
                        break;
                }
                SetData();
            }));
        });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }
	
    /// <summary>
    /// When showFx is true, the highlight effect is shown after a 500 ms delay.
    /// </summary>
    public void SetData(bool showFx = false)    //判断类型
    {
        // Indices 5 down to 1 map to language ids 1084 up to 1088. Any other index leaves the name
        // text unchanged.
        switch (mono.itemIndex)
        {
            case 5:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1084));
                break;
            case 4:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1085));
                break;
            case 3:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1086));
                break;
            case 2:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1087));
                break;
            case 1:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1088));
                break;
        }

        // Every state object is switched off first, so that at most one state shows after the
        // branches below.
        CommonFunction.SetObjActive(mono.objGet, false);
        CommonFunction.SetObjActive(mono.objDoubleGet, false);
        CommonFunction.SetObjActive(mono.objGray, false);
        CommonFunction.SetObjActive(mono.objHadGet, false);
        CommonFunction.SetObjActive(mono.objItemToggle, false);
        CommonFunction.SetObjActive(mono.objItemToggleFx, false);
        CommonFunction.SetText(mono.txtGetCurrency, mono.itemValue.ToString());
        CommonFunction.SetText(mono.txtGrayCurrency, mono.itemValue.ToString());

        // With a zero or negative value both amount labels are hidden. The state block further
        // down is also skipped, so the row shows no button, no grey and no claimed mark.
        if (mono.itemValue<=0)
        {
            CommonFunction.SetObjActive(mono.txtGetCurrency.gameObject, false);
            CommonFunction.SetObjActive(mono.txtGrayCurrency.gameObject, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.txtGetCurrency.gameObject, true);
            CommonFunction.SetObjActive(mono.txtGrayCurrency.gameObject, true);
        }
        // This is the next level to play: an AI level of 2 gives 3.
        var _itemIndex = GameDataManager.PlayerSeasonAiLevel+1;
        // When battle is allowed, the highlight goes on the row matching the next level. Otherwise
        // it always sits on row 1.
        if (GameDataManager.PlayerSeasonCanBattle == 1)
        {
            if (mono.itemIndex == _itemIndex)
            {
                CommonFunction.SetObjActive(mono.objItemToggle, true);
                if (showFx)
                {
                    // The highlight itself shows at once, and its effect object is switched on by
                    // TimerSystem 500 ms later.
                    TimerSystem.Inst.AddTimer(500, () => {
                        CommonFunction.SetObjActive(mono.objItemToggleFx, true);});
                }
            }
        }
        else
        {
            if (mono.itemIndex == 1)
            {
                CommonFunction.SetObjActive(mono.objItemToggle, true);
                if (showFx)
                {
                    TimerSystem.Inst.AddTimer(500, () => {
                        CommonFunction.SetObjActive(mono.objItemToggleFx, true);
                    });
                }
            }
        }
        if (mono.itemValue > 0)
        {
            // Only rows 3 to 5 can become claimed; every other index always falls through to the
            // claim or grey branch.
            bool hadGet = false;
            switch (mono.itemIndex)
            {
                case 3:
                    if (GameDataManager.PlayerSeasonGetReward3 == 1)
                    {
                        hadGet = true;
                    }
                    break;
                case 4:
                    if (GameDataManager.PlayerSeasonGetReward4 == 1)
                    {
                        hadGet = true;
                    }
                    break;
                case 5:
                    if (GameDataManager.PlayerSeasonGetReward5 == 1)
                    {
                        hadGet = true;
                    }
                    break;
            }
            if (hadGet)
            {
                CommonFunction.SetObjActive(mono.objHadGet, true);
            }
            else
            {
                //可以获取
                if (mono.itemIndex < _itemIndex)
                {
                    // Example: an AI level of 2 gives a next level of 3, so rows 1 and 2 get both
                    // claim buttons and rows 3 to 5 are grey.
                    CommonFunction.SetObjActive(mono.objGet, true);
                    CommonFunction.SetObjActive(mono.objDoubleGet, true);
                }
                else
                {
                    //灰色
                    CommonFunction.SetObjActive(mono.objGray, true);
                }
            }
        }
    }
}
