/*
 * Runs a seven-day sign-in window that hands out a daily reward and tracks progress in
 * GameDataManager.PlayerLoginNum (claims so far) and SystemLoginDate (day of the last claim).
 * OnOpen calls OnData, which asks MgrNewMain for a network timestamp. In that callback it stores
 * the network day in _nowDay and shows the claim buttons only when that day is later than the
 * stored one. Claiming through GetLoginReward bumps the count, saves _nowDay as the claim day,
 * grants the table amount (tripled after an ad), reports it and calls OnData again. Cycle days 3
 * and 7 grant a wing through WndNewWingsSelect instead of currency when that wing is not yet
 * owned. Each WndNewEightDayItem redraws one day slot from the same saved state.
 */
using UnityEngine;
using Newtonsoft.Json;
using GH_JSON;

public class WndNewEightDay : BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>
{
    public const string DayKey = "WndNewEightDay_DayKey";
    /// <summary>
    /// Network day captured by OnData's timestamp callback; it stays 0 until that callback has run,
    /// and GetLoginReward writes it to SystemLoginDate.
    /// </summary>
    private int _nowDay = 0;
    /// <summary>
    /// Reward amount per cycle day, read at index cycle day minus 1, so cycle day 3 reads 40.
    /// </summary>
    private int[] _dayDatas = { 20, 30, 40, 50, 60, 70, 80, 100 };
    /// <summary>
    /// One wrapper per day slot, created in OnInit; OnData refreshes all seven, so OnInit must run
    /// before the first OnData.
    /// </summary>
    private WndNewEightDayItem _item_1;
    private WndNewEightDayItem _item_2;
    private WndNewEightDayItem _item_3;
    private WndNewEightDayItem _item_4;
    private WndNewEightDayItem _item_5;
    private WndNewEightDayItem _item_6;
    private WndNewEightDayItem _item_7;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, delegate (GameObject obj)
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.objGet, delegate (GameObject obj)
        {
            GetLoginReward(false);
        });
        // The ad path claims only from the reward-video completion callback, and always with
        // _isDouble true.
        CommonFunction.SetButtonClick(mono.objDoubleGet, delegate (GameObject obj)
        {
            JsonValue j = JsonValue.Object();
            Android2Unity.instance.AppLog_UmengReport("SignIn_Ads_Before");
            AdsManager.instance.ShowRewardVideo(ADType.NO_19, delegate
            {
                Android2Unity.instance.AppLog_UmengReport("SignIn_Ads");
                GetLoginReward(true);
            });
        });
        _item_1 = new WndNewEightDayItem();
        _item_1.Init(mono.dayItem_1.gameObject);
        _item_2 = new WndNewEightDayItem();
        _item_2.Init(mono.dayItem_2.gameObject);
        _item_3 = new WndNewEightDayItem();
        _item_3.Init(mono.dayItem_3.gameObject);
        _item_4 = new WndNewEightDayItem();
        _item_4.Init(mono.dayItem_4.gameObject);
        _item_5 = new WndNewEightDayItem();
        _item_5.Init(mono.dayItem_5.gameObject);
        _item_6 = new WndNewEightDayItem();
        _item_6.Init(mono.dayItem_6.gameObject);
        _item_7 = new WndNewEightDayItem();
        _item_7.Init(mono.dayItem_7.gameObject);
    }
    /// <summary>
    /// Claims today's reward; _isDouble is true only when called after a finished reward video.
    /// </summary>
    private void GetLoginReward(bool _isDouble)
    {
        int playerLoginNum = GameDataManager.PlayerLoginNum;
        // A count of 2 or 6 means the claim is for cycle day 3 or 7. If the matching wing is
        // missing, the plain Get button only closes the window, so that day can be claimed only
        // through the ad. && binds tighter than ||, so each count is paired with its own wing
        // check.
        if (playerLoginNum == 2 && !WndNewWingsSelect.HasWings(2) || playerLoginNum == 6 && !WndNewWingsSelect.HasWings(6))
        {
            if (!_isDouble)
            {
                OnClose();
                return;
            }
        }
        // The count and the claim day are saved before the reward is paid, so the OnData at the
        // end sees today as claimed and shows the disabled button.
        playerLoginNum++;
        GameDataManager.PlayerLoginNum = playerLoginNum;
        GameDataManager.SystemLoginDate = _nowDay;
        int gold = 0;
        // Maps the running count onto cycle days 1 to 7. For example, count 9 gives 2 and a reward
        // of 30, and count 14 gives 0, which becomes 7 and a reward of 100.
        playerLoginNum = playerLoginNum % 7;
        if (playerLoginNum == 0)
        {
            playerLoginNum = 7;
        }
        gold = _dayDatas[playerLoginNum - 1];

        Android2Unity.instance.AppLog_UmengReport("DailySignIn_Total");

        if (_isDouble)
        {
            // The ad multiplies the amount by three, for example day 2 gives 30 × 3 = 90.
            gold *= 3;
        }
        else
        {
            Android2Unity.instance.AppLog_UmengReport("SignIn_NoAds");
        }
        bool isSendRewardHero = false;
        // On cycle days 3 and 7 the currency is paid only if that wing is already owned; otherwise
        // the wing is granted and no currency or report follows.
        if (playerLoginNum == 3)
        {
            if (WndNewWingsSelect.HasWings(2))
            {
                CommonFunction.ProcessingPlayerCT(gold, true, "7日签到");
                isSendRewardHero = true;
            }
            else
            {
                WndNewWingsSelect.SetWings(2);
            }
        }
        else if (playerLoginNum == 7)
        {
            if (WndNewWingsSelect.HasWings(6))
            {
                CommonFunction.ProcessingPlayerCT(gold, true, "7日签到");
                isSendRewardHero = true;
            }
            else
            {
                WndNewWingsSelect.SetWings(6);
            }
        }
        else
        {
            CommonFunction.ProcessingPlayerCT(gold, true, "7日签到");
            isSendRewardHero = true;
        }
        if (isSendRewardHero)
        {
            JSONObject reportData;
            // The ad grant is reported as two events, the base share gold / 3 and the extra gold /
            // 3 * 2. For example, 90 is split into 30 and 60, and the division is exact because
            // gold was tripled.
            if(_isDouble)
            {
                reportData = new JSONObject();
                reportData.Add("coin_type", "钻石");
                reportData.Add("method", "7日签到");
                reportData.Add("coin_num", gold / 3);
                EventReportManager.Ins.Report(ReportEvent.ResCreate, reportData);
                reportData = new JSONObject();
                reportData.Add("coin_type", "钻石");
                reportData.Add("method", "7日签到广告加倍");
                reportData.Add("coin_num", gold / 3 * 2);
                EventReportManager.Ins.Report(ReportEvent.ResCreate, reportData);
            }
            else
            {
                reportData = new JSONObject();
                reportData.Add("coin_type", "钻石");
                reportData.Add("method", "7日签到");
                reportData.Add("coin_num", gold);
                EventReportManager.Ins.Report(ReportEvent.ResCreate, reportData);
            }
        }
        // Redraws the buttons and slots from the saved state, then tells listeners to refresh
        // red-dot markers.
        OnData();
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedDot);
    }
    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
    }
    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);
        base.OnClose();
    }
    /// <summary>
    /// Rebuilds the labels, the button visibility and all day slots from GameDataManager and the
    /// network time.
    /// </summary>
    private void OnData()
    {
        int playerLoginNum = GameDataManager.PlayerLoginNum;
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewSignIn));
        CommonFunction.SetText(mono.txtGetDisable_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewTimePassAlreadyIsReward));
        // Same wing-pending check as in GetLoginReward; on those days both buttons get their
        // alternate label keys.
        if (playerLoginNum == 2 && !WndNewWingsSelect.HasWings(2) || playerLoginNum == 6 && !WndNewWingsSelect.HasWings(6))
        {
            CommonFunction.SetText(mono.txtGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewHMSOfflineIncomeShareHintTitle));
            CommonFunction.SetText(mono.txtDoubleGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewFreeDouble));
        }
        else
        {
            CommonFunction.SetText(mono.txtGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewGet));
            CommonFunction.SetText(mono.txtDoubleGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewTowGet));
        }
        // All three buttons start hidden and are shown only inside the timestamp callback, so a
        // claim cannot start before _nowDay has been set.
        CommonFunction.SetObjActive(mono.objGet, false);
        CommonFunction.SetObjActive(mono.objDoubleGet, false);
        CommonFunction.SetObjActive(mono.objGetDisable, false);
        MgrNewMain.instance.OnGetNetWebTimeStamp((long l) =>
        {
            int _dateTime = GameDataManager.SystemLoginDate;
            int _dateTime_Net = CommonFunction.GetDateTime(l);
            _nowDay = _dateTime_Net;
            // Both values come from CommonFunction.GetDateTime as ints; a strictly later network
            // day means today's reward is still unclaimed.
            if (_dateTime_Net > _dateTime)
            {
                CommonFunction.SetObjActive(mono.objGet, true);
                CommonFunction.SetFadeObj(mono.objGet);
                CommonFunction.SetObjActive(mono.objDoubleGet, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.objGetDisable, true);
            }
        });
        // The slots issue their own timestamp requests and do not depend on this callback having
        // run.
        _item_1.SetData();
        _item_2.SetData();
        _item_3.SetData();
        _item_4.SetData();
        _item_5.SetData();
        _item_6.SetData();
        _item_7.SetData();
    }
}
/// <summary>
/// One day slot in the sign-in window. Its mono.itemId is the cycle day it shows and also indexes
/// _dayDatas, so it must be at least 1 and at most the table length.
/// </summary>
public class WndNewEightDayItem : BaseSubWndItem<WndNewEightDayItemMono>
{
    /// <summary>
    /// Same amounts as the window's table; the slot shows these numbers, so both tables must match
    /// for the shown amount to equal the granted one.
    /// </summary>
    private int[] _dayDatas = { 20, 30, 40, 50, 60, 70, 80, 100 };
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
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
    public void SetData()
    {
        // Both markers are cleared first so a slot never keeps a stale claimed or current state
        // between refreshes.
        CommonFunction.SetObjActive(mono.objItemHadGet, false);
        CommonFunction.SetObjActive(mono.objToggleSign, false);
        // Slots 3 and 7 show a mask in place of the icon and count until wing 2 or 6 is owned,
        // because on those days the wing replaces the currency.
        switch (mono.itemId)
        {
            case 3:
                if (!WndNewWingsSelect.HasWings(2))
                {
                    CommonFunction.SetObjActive(mono.objMask, true);
                    CommonFunction.SetObjActive(mono.objWing, false);
                    CommonFunction.SetObjActive(mono.objMask_Name, true);
                    CommonFunction.SetObjActive(mono.imgItemIcon.gameObject, false);
                    CommonFunction.SetObjActive(mono.txtItemCount.gameObject, false);
                }
                else
                {
                    CommonFunction.SetObjActive(mono.objMask, false);
                    CommonFunction.SetObjActive(mono.objWing, false);
                    CommonFunction.SetObjActive(mono.objMask_Name, false);
                    CommonFunction.SetObjActive(mono.imgItemIcon.gameObject, true);
                    CommonFunction.SetObjActive(mono.txtItemCount.gameObject, true);
                }
                break;
            case 7:
                if (!WndNewWingsSelect.HasWings(6))
                {
                    CommonFunction.SetObjActive(mono.objMask, true);
                    CommonFunction.SetObjActive(mono.objWing, false);
                    CommonFunction.SetObjActive(mono.objMask_Name, true);
                    CommonFunction.SetObjActive(mono.imgItemIcon.gameObject, false);
                    CommonFunction.SetObjActive(mono.txtItemCount.gameObject, false);
                }
                else
                {
                    CommonFunction.SetObjActive(mono.objMask, false);
                    CommonFunction.SetObjActive(mono.objWing, false);
                    CommonFunction.SetObjActive(mono.objMask_Name, false);
                    CommonFunction.SetObjActive(mono.imgItemIcon.gameObject, true);
                    CommonFunction.SetObjActive(mono.txtItemCount.gameObject, true);
                }
                break;
        }
        MgrNewMain.instance.OnGetNetWebTimeStamp((long l) =>
        {
            int _dateTime = GameDataManager.SystemLoginDate;
            int _dateTime_Net = CommonFunction.GetDateTime(l);
            // Today is unclaimed, so the next cycle day is marked current and every lower slot is
            // marked claimed. For example, count 4 gives 5: slot 5 gets the toggle and slots 1 to
            // 4 are marked claimed. Count 7 wraps to 1, so only slot 1 is marked and none are
            // claimed.
            if (_dateTime_Net > _dateTime)
            {
                int playerLoginNum = GameDataManager.PlayerLoginNum;
                playerLoginNum++;
                playerLoginNum = playerLoginNum % 7;
                if (playerLoginNum == 0)
                {
                    playerLoginNum = 7;
                }
                if (mono.itemId == playerLoginNum)
                {
                    CommonFunction.SetObjActive(mono.objToggleSign, true);
                }
                else
                {
                    if (mono.itemId < playerLoginNum)
                    {
                        CommonFunction.SetObjActive(mono.objItemHadGet, true);
                    }
                }
            }
            else
            {
                // Today is already claimed, so slots up to the current cycle day are marked
                // claimed. For example, count 7 stays 7 and all seven are marked. The
                // SystemLoginDate > 0 check leaves every slot unmarked if no claim has ever been
                // saved.
                int playerLoginNum = GameDataManager.PlayerLoginNum;
                playerLoginNum = playerLoginNum % 7;
                if (playerLoginNum == 0)
                {
                    playerLoginNum = 7;
                }
                if (_dateTime > 0 && mono.itemId <= playerLoginNum)
                {
                    CommonFunction.SetObjActive(mono.objItemHadGet, true);
                }
            }
        });
        CommonFunction.SetText(mono.txtItemHadGet_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewTimePassAlreadyIsReward));
        string _date = string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewEightDate), mono.itemId);
        CommonFunction.SetText(mono.txtItemName, _date);
        CommonFunction.SetText(mono.txtItemCount, _dayDatas[mono.itemId - 1].ToString());
    }
}
