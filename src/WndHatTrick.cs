/*
 * Runs a daily shell game that gives up to five free plays per day, each unlocked by a rewarded
 * video. Watching the ad sets HasReady, which shows the play button. PlayOnClick clears HasReady,
 * spends one daily count and starts AnimationOnPlay, which lowers the hats, swaps random pairs
 * five times, then sets recvReward and turns on the effects. The first hat clicked while
 * recvReward is set pays out its diamond value, then AnimationOnReward raises every hat and clears
 * isRolling. The count and readiness live in PlayerPrefs, and OnRefreshCount restores the count
 * whenever the stored date is not today.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class WndHatTrick : BaseWndSingleton<WndHatTrick, WndHatTrickMono>
{
    /// <summary>
    /// The recover date holds the last day the count was refreshed or spent; OnRefreshCount
    /// compares it to today as a string.
    /// </summary>
    public const string Key_RecoverDate = "HatTrickRecoverDate";
    public const string Key_DailyCount = "HatTrickDailyCount";
    public const int MaxCount = 5;

    public const string Key_HasReady = "HatTrickHasReady";

    /// <summary>
    /// isRolling blocks close, ads and play from the start of a round until AnimationOnReward ends.
    /// recvReward is true only between the end of the shuffle and the pick.
    /// </summary>
    public bool isRolling = false;
    public bool recvReward = false;

    public static int DailyCount
    {
        // With nothing stored yet, this reads MaxCount, so a new player starts with 5.
        get { return PlayerPrefs.GetInt(Key_DailyCount, MaxCount); }
        set { PlayerPrefs.SetInt(Key_DailyCount, value); }
    }

    public static bool HasReady
    {
        get { return PlayerPrefs.GetInt(Key_HasReady, 0) == 1; }
        set { PlayerPrefs.SetInt(Key_HasReady, value ? 1 : 0); }
    }

    #region Override
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, (GameObject obj) =>
        {
            if (isRolling)
                return;

            OnClose();
        });

        CommonFunction.SetButtonClick(mono.btnAds, (GameObject obj) =>
        {
            if (isRolling)
                return;

            AdsManager.instance.ShowRewardVideo(ADType.NO_12, () =>
            {
                // Kept in PlayerPrefs, so a play earned from an ad stays ready after the window
                // closes.
                HasReady = true;
                OnRefreshCount();
            });
        });

        CommonFunction.SetButtonClick(mono.btnPlay, PlayOnClick);

        for (int i = 0; i < mono.wndItems.Count; i++)
        {
            CommonFunction.SetButtonClick(mono.wndItems[i].transformHat.gameObject, ItemOnClick);
        }
    }

    public void PlayOnClick(GameObject go)
    {
        if (isRolling)
            return;
        isRolling = true;
        HasReady = false;
        DailyCount--;

        // Runs after the flag is cleared and the count spent, so the buttons switch to ads or
        // disabled and the text shows the lowered count.
        OnRefreshCount();

        PlayerPrefs.SetString(Key_RecoverDate, CommonFunction.Getxxxx_xx_xx_Date());

        mono.StartCoroutine(AnimationOnPlay());

        // Hides the button row for the round; ItemOnClick shows it again after the pick.
        CommonFunction.SetObjActive(mono.btns, false);
    }

    IEnumerator AnimationOnPlay()
    {
        int count = mono.wndItems.Count;

        for (int i = 0; i < count; i++)
        {
            mono.wndItems[i].SetState(false);

            yield return new WaitForSeconds(0.1f);
        }

        // select1 is drawn again until it differs from select0, so the list needs at least two
        // items.
        for (int i = 0; i < 5; i++)
        {
            int select0 = RandomTool.Range(0, count);
            int select1 = RandomTool.Range(0, count);
            while (select0 == select1)
            {
                select1 = RandomTool.Range(0, count);
            }

            // Positions are read before either tween starts. The 0.6 s wait outlasts the 0.5 s
            // swap, so the next pair is read at settled positions.
            Vector3 pos0 = mono.wndItems[select0].transform.position;
            Vector3 pos1 = mono.wndItems[select1].transform.position;

            mono.wndItems[select0].transform.DOMove(pos1, 0.5f).SetEase(Ease.InOutElastic);
            mono.wndItems[select1].transform.DOMove(pos0, 0.5f).SetEase(Ease.InOutElastic);

            yield return new WaitForSeconds(0.6f);
        }

        recvReward = true;
        for (int i = 0; i < mono.wndItems.Count; i++)
        {
            CommonFunction.SetObjActive(mono.wndItems[i].goFx, true);
        }
    }

    void ItemOnClick(GameObject go)
    {
        // Clears recvReward on the matching hat, so only one hat pays out per round. The loop also
        // turns off every effect.
        if (!isRolling || !recvReward)
            return;

        for (int i = 0; i < mono.wndItems.Count; i++)
        {
            if (go == mono.wndItems[i].transformHat.gameObject)
            {
                mono.wndItems[i].SetState(true);
                recvReward = false;
                CommonFunction.ProcessingPlayerCT(mono.wndItems[i].Value, true, "免费钻石", null);
                EventReportManager.Ins.Report(ReportEvent.GetGold, new GH_JSON.JSONObject() {
                    { "coin_type", "钻石" },
                    { "method", "免费钻石" },
                    { "coin_num", mono.wndItems[i].Value }
                });
            }

            CommonFunction.SetObjActive(mono.wndItems[i].goFx, false);
        }

        // After 0.5 s the hats rise one every 0.1 s; isRolling clears only at the end.
        mono.StartCoroutine(AnimationOnReward());

        CommonFunction.SetObjActive(mono.btns, true);
    }

    IEnumerator AnimationOnReward()
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < mono.wndItems.Count; i++)
        {
            mono.wndItems[i].SetState(true);

            yield return new WaitForSeconds(0.1f);
        }

        isRolling = false;
    }

    public override void OnOpen()
    {
        base.OnOpen();

        OnRefreshCount();
        CommonFunction.SetObjActive(mono.btns, true);

        CommonFunction.SetText(mono.text_Title, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1243));
        CommonFunction.SetText(mono.text_Desc, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1254));

        // Items are shuffled so the tier each one gets is random. The item at shuffled index i
        // gets tier i, and WndItemHat has only three tiers, so at most three items are supported.
        List<WndItemHat> list = this.RandomSortList(mono.wndItems);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetData(i);
        }
    }

    /// <summary>
    /// Each item goes in at a random index from 0 to the current count; for example, the third item
    /// lands at 0, 1 or 2.
    /// </summary>
    List<T> RandomSortList<T>(List<T> ListT)
    {
        System.Random random = new System.Random();
        List<T> newList = new List<T>();
        foreach (T item in ListT)
            newList.Insert(random.Next(newList.Count + 1), item);
        return newList;
    }

    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
        base.OnClose();
    }
    #endregion

    #region 用户逻辑

    /// <summary>
    /// 刷新当前免费次数，以及按钮状态
    /// </summary>
    public void OnRefreshCount()
    {
        // Called on open, after the ad, after a play and every frame from the mono's Update.
        // Because the default is "NULL", the first call stores today and sets the count to 5.
        string cur = CommonFunction.Getxxxx_xx_xx_Date();
        if (PlayerPrefs.GetString(Key_RecoverDate, "NULL") != cur)
        {
            PlayerPrefs.SetString(Key_RecoverDate, cur);
            DailyCount = MaxCount;
        }

        bool hasReady = HasReady;
        int dailyCount = DailyCount;
        // Readiness comes first: a ready play shows the play button even when the count is zero.
        // Otherwise a count of zero shows the disabled button, and any higher count shows the ads
        // button.
        if (hasReady)
        {
            CommonFunction.SetObjActive(mono.btnPlay, true);
            CommonFunction.SetObjActive(mono.btnAds, false);
            CommonFunction.SetObjActive(mono.btnDisable, false);
        }
        else if (dailyCount <= 0)
        {
            CommonFunction.SetObjActive(mono.btnPlay, false);
            CommonFunction.SetObjActive(mono.btnAds, false);
            CommonFunction.SetObjActive(mono.btnDisable, true);
        }
        else
        {
            CommonFunction.SetObjActive(mono.btnPlay, false);
            CommonFunction.SetObjActive(mono.btnAds, true);
            CommonFunction.SetObjActive(mono.btnDisable, false);
        }

        CommonFunction.SetText(mono.text_TodayTimes, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1116), dailyCount));
        CommonFunction.SetText(mono.text_RecoverTime, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1058) + ":" + CommonFunction.GetTimeToZero());

        // Sent on every refresh, which includes every frame while the mono is active.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedFree);
    }
    #endregion
}
