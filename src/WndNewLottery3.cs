/*
 * Runs a six-segment prize wheel that players spin using a stored spin count, with a daily reset
 * and a ten-spin progress track leading to five chests. OnInit wires the buttons, and OnOpen
 * resets the wheel and refreshes the counters. A spin in OnClickPlay picks a weighted segment and
 * tweens the wheel onto it. OnGetRewards then shows the prize and stores a claim closure in
 * recvReward, which RecvRewardOnClick runs; claiming can chain into a chest whenever the play
 * count reaches a multiple of ten. Multiplier prizes persist in PlayerPrefs and scale later
 * currency payouts until one of those payouts clears them.
 */
using System;
using DG.Tweening;
using GH_JSON;
using UnityEngine;
using UnityEngine.UI;

public class WndNewLottery3 : BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>
{
    /// <summary>
    /// Wheel transform, captured in OnOpen; OnClickPlay rotates it, so OnOpen must run before any
    /// spin.
    /// </summary>
    private Transform mRoolPanel;
    public const string Key_LotteryRecoverDate = "LotteryRecoverDate";
    protected const string Key_LotteryPlayCount = "LotteryPlayCount";
    protected const string Key_RewardMultiple = "RewardMultiple";
    /// <summary>
    /// Prize slot 1..6 for the current spin, computed before the tween starts and read when it
    /// completes.
    /// </summary>
    protected int _index;

    /// <summary>
    /// True while idle. OnClickPlay clears it for the length of the spin tween and the completion
    /// callback sets it back, so the spin, ad and return buttons ignore clicks mid-spin.
    /// </summary>
    public bool isPause = true;
    /// <summary>
    /// Payout for the reward popup currently shown. OnGetRewards or ShowChestRewarsd sets it, and
    /// RecvRewardOnClick runs it once and clears it.
    /// </summary>
    private Action recvReward;
    /// <summary>
    /// Full turns added before the landing angle, 10 × 360 = 3600 degrees.
    /// </summary>
    private int cyclesNum = 10;
    /// <summary>
    /// Spin tween length in seconds.
    /// </summary>
    private float duration = 5f;

    #region 次数
    /// <summary>
    /// Spins made today. OnRefreshAdsRewardCount sets it to 0 when the stored date changes, and it
    /// drives the progress bars and the chest triggers.
    /// </summary>
    public static int LotteryPlayCount
    {
        get { return PlayerPrefs.GetInt(Key_LotteryPlayCount, 0); }
        set { PlayerPrefs.SetInt(Key_LotteryPlayCount, value); }
    }
    /// <summary>
    /// Accumulated prize multiplier, where 0 means none. Multiplier prizes and chests 3..5 add to
    /// it, while currency prizes scale by Max(value, 1) and then set it back to 0.
    /// </summary>
    public static int RewardMultiple
    {
        get { return PlayerPrefs.GetInt(Key_RewardMultiple, 0); }
        set { PlayerPrefs.SetInt(Key_RewardMultiple, value); }
    }
    #endregion

    #region 初始化
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.castObj, PlayOnClick);
        CommonFunction.SetButtonClick(mono.vedioObj, (__) =>
        {
            if (isPause)
            {
                // The ad is offered only while idle; its success callback grants four spins and
                // refreshes the counters and buttons.
                Android2Unity.instance.AppLog_UmengReport("Roll_ADS_Before", null, 0);
                AdsManager.instance.ShowRewardVideo(ADType.NO_17, () =>
                {
                    Android2Unity.instance.AppLog_UmengReport("Roll_ADS", null, 0);
                    {
                        GameDataManager.PlayerAdsRewardCount += 4;
                        OnRefreshAdsRewardCount();
                    }
                });
            }
        });
        CommonFunction.SetButtonClick(mono.returnObj, __ =>
                                                      {
                                                          if (isPause)
                                                          {
                                                              MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
                                                              OnClose();
                                                          }
                                                      });
        CommonFunction.SetButtonClick(mono.goReward1, ChestInfoOnClick);
        CommonFunction.SetButtonClick(mono.goReward2, ChestInfoOnClick);
        CommonFunction.SetButtonClick(mono.goReward3, ChestInfoOnClick);
        CommonFunction.SetButtonClick(mono.goReward4, ChestInfoOnClick);
        CommonFunction.SetButtonClick(mono.goReward5, ChestInfoOnClick);
        // Tapping the chest info popup closes it.
        CommonFunction.SetButtonClick(mono.goChestInfo, __ => { mono.goChestInfo.SetActive(false); });
        
        // Closing the reward popup is what pays out the pending prize.
        CommonFunction.SetButtonClick(mono.btnRewardClose, RecvRewardOnClick);
    }

    public void PlayOnClick(GameObject go) {
        if (isPause)
        {
            OnClickPlay(null);
        }
    }

    public void FreeOnClick(GameObject go) {
        if (isPause)
        {
            OnClickPlay(null);
        }
    }
    #endregion

    #region 刷新
    public override void OnOpen()
    {
        base.OnOpen();
        // The first and fourth wheel labels show 6 and 3, the multiplier amounts that prize slots
        // 1 and 4 grant in OnGetRewards.
        CommonFunction.SetText(mono.txtReward1_Language, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), 6));
        CommonFunction.SetText(mono.txtReward2_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1245));
        CommonFunction.SetText(mono.txtReward3_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1246));
        CommonFunction.SetText(mono.txtReward4_Language, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), 3));
        CommonFunction.SetText(mono.txtReward5_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1247));
        CommonFunction.SetText(mono.txtReward6_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1248));

        CommonFunction.SetText(mono.returnText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100201));
        CommonFunction.SetText(mono.castText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1249));
        CommonFunction.SetText(mono.vedioText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1250));
        CommonFunction.SetText(mono.disableText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1249));
        CommonFunction.SetText(mono.txtRewardClose, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1014));

        WndNewRewardShow.nowIndex = -1;

        RefreshMultiple();
        mRoolPanel = mono.objLottery.transform;
        // The wheel starts each opening at zero rotation. Spin targets are absolute angles, so the
        // landing slot depends only on the chosen angle.
        Vector3 euler = new Vector3(0, 0, 0);
        Quaternion quaternion = Quaternion.Euler(euler);
        mRoolPanel.localRotation = quaternion;

        OnRefreshAdsRewardCount();

        for (int i = 0; i < mono.lstLineImg.Count; i++)
        {
            // A chest's received marker shows once its bar is full, that is, after the matching
            // tenth spin.
            mono.lstRewardRecv[i].SetActive(mono.lstLineImg[i].fillAmount == 1f);
        }

        CommonFunction.SetObjActive(mono.goChestInfo, false);
        
        CommonFunction.SetText(mono.txtTips_2_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1252));
        CommonFunction.SetText(mono.txtTips_3_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1253));
    }

    public void RefreshMultiple()
    {
        var m = RewardMultiple;
        // The badge hides when no multiplier is stored, but the label is still formatted with the
        // value.
        CommonFunction.SetObjActive(mono.goMultiple, m > 0);
        CommonFunction.SetText(mono.txtMultiple, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), m));
    }
    
    public void OnRefreshAdsRewardCount()
    {
        // The stored date is compared as a string. On the first call of a new day, or when no date
        // is stored yet (default "NULL"), the daily play count resets to 0 and one spin is added.
        string p = CommonFunction.Getxxxx_xx_xx_Date();
        if (PlayerPrefs.GetString(Key_LotteryRecoverDate, "NULL") != p)
        {
            PlayerPrefs.SetString(Key_LotteryRecoverDate, p);
            LotteryPlayCount = 0;
            {
                GameDataManager.PlayerAdsRewardCount++;
            }
        }
        CommonFunction.SetText(mono.txtAccumulated,LotteryPlayCount.ToString());

        //来回10次，刷图片
        int _lvl = Mathf.FloorToInt(LotteryPlayCount / 10f);
        // Each bar holds ten spins. With 23 spins, _lvl is 2 and the fraction is 0.3, so bars 0
        // and 1 are full, bar 2 is at 0.3 and the rest are empty; at 30 spins, bar 3 sits at 0.
        float _process = (LotteryPlayCount % 10) * 0.1f;
        for (int i = 0; i < mono.lstLineImg.Count; i++)
        {
            if (i < _lvl)
            {
                mono.lstLineImg[i].fillAmount = 1;
            }
            else if (i == _lvl)
            {
                mono.lstLineImg[i].fillAmount = _process;
            }
            else
            {
                mono.lstLineImg[i].fillAmount = 0;
            }
        }

        int _adsCount = GameDataManager.PlayerAdsRewardCount;
        CommonFunction.SetText(mono.txtTips_1_Language, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1251), _adsCount));
        // With no spins left, the spin button is replaced by its disabled copy.
        if (_adsCount > 0)
        {
            CommonFunction.SetObjActive(mono.castObj, true);
            CommonFunction.SetObjActive(mono.disableObj, false);
        }
        else
        {
            CommonFunction.SetObjActive(mono.castObj, false);
            CommonFunction.SetObjActive(mono.disableObj, true);
        }
        // Tells listeners that the spin state may have changed.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedFree);
    }
    #endregion

    #region 抽奖
    private int GetRewardType()
    {
        // Weighted pick out of 1..1000: slot 0 gets 2%, slot 1 9%, slot 2 30%, slot 3 8%, slot 4
        // 1% and slot 5 50%.
        int tmp = UnityEngine.Random.Range(1, 1001);
        int index = 0;
        if (tmp <= 20) index = 0;
        else if (tmp <= 110) index = 1;
        else if (tmp <= 410) index = 2;
        else if (tmp <= 490) index = 3;
        else if (tmp <= 500) index = 4;
        else if (tmp <= 1000) index = 5;

        // While a multiplier is stored, slots 0 and 3 (the two multiplier prizes) are redrawn
        // recursively, so the wheel cannot add a multiplier on top of another; the remaining slots
        // keep their relative weights.
        if (RewardMultiple > 0)
        {
            if (index == 0 || index== 3)
            {
                index = GetRewardType();
            }
        }
        return index;
    }


    private void OnClickPlay(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
        if (isPause)
        {
            isPause = false;
            
            // Costs one spin and counts the play before the refresh, so bars and buttons update
            // before the wheel turns.
            GameDataManager.PlayerAdsRewardCount--;
            LotteryPlayCount++;
            OnRefreshAdsRewardCount();
            int tmpRot = 0;
            var index = GetRewardType();
            
            // The landing angle falls 7..52 degrees into the chosen 60-degree segment, away from
            // its edges.
            int angle = index * 60 + UnityEngine.Random.Range(7, 53);
            tmpRot = cyclesNum * 360 + angle;
            // Since tmpRot is at least 3607, tmpRot / 60 is never 0 and the else branch runs. With
            // index 2 and offset 20, tmpRot is 3740, 3740 / 60 + 1 = 63, and 63 % 6 = 3, so _index
            // ends up as index + 1.
            if (tmpRot / 60 == 0)
            {
                _index = tmpRot / 60;
            }
            else
            {
                _index = tmpRot / 60 + 1;
            }

            // A remainder of 0 maps to 6, so slot 5 yields prize 6 and _index stays in 1..6.
            _index = _index % 6;
            if (_index == 0)
            {
                _index = 6;
            }

            // A negative z turns the wheel clockwise, and the extra −30 shifts the target by half
            // a segment, so the example above ends at −3770 degrees.
            tmpRot = -tmpRot;
            DebugGame.Log("本次旋转的度数： " + tmpRot + "\r\n本次随机的结果： " + angle, DebugColor.Cyan);
            tmpRot = tmpRot - 30;
            // FastBeyond360 lets the tween travel all ten turns instead of taking the shortest
            // path. isPause is restored and the prize shown only on completion.
            mRoolPanel.DORotate(new Vector3(0f, 0f, tmpRot), duration, RotateMode.FastBeyond360).SetEase(Ease.OutQuart)
                .OnComplete(() =>
                            {
                                DebugGame.Log("获得奖励为：" + _index, DebugColor.Blue);
                                isPause = true;
                                OnGetRewards(_index);
                            });
        }
    }

    private void OnGetRewards(int index)
    {
        // Shows the wheel prize panel instead of the chest panel. RecvRewardOnClick later uses
        // goRewardPanel being active to tell a wheel prize from a chest.
        CommonFunction.SetObjActive(mono.goRewardPanel, true);
        CommonFunction.SetObjActive(mono.goChestPanel, false);
        CommonFunction.SetObjActive(mono.goMultiple, false);

        // Only this prize's view stays visible; goRewards and txtRewards are indexed by prize − 1.
        for (int i = 0; i < mono.goRewards.Count; i++)
        {
            mono.goRewards[i].SetActive(i == index - 1);
        }
        
        //设置 领取奖励的界面
        if (index == 1)
        {
            CommonFunction. SetText(mono.txtRewards[index - 1],  string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), 6));
            
            // Prizes 1 and 4 only add to the multiplier and pay nothing now.
            recvReward = () =>
            {
                {
                    RewardMultiple += 6;
                }
            };
        }
        else if (index == 2)
        {
            // Currency prizes show and pay base × Max(multiplier, 1), then clear the multiplier;
            // with a stored 6, prize 2 pays 120.
            CommonFunction. SetText(mono.txtRewards[index - 1], "+" + 20 * Mathf.Max(RewardMultiple, 1));
            recvReward = () =>
            {
                var x = Mathf.CeilToInt(20f * Mathf.Max(RewardMultiple, 1));
                CommonFunction.ProcessingPlayerCT(x, true, "转盘",null);
                RewardMultiple = 0;
                EventReportManager.Ins.Report(ReportEvent.CC_7, new JSONObject() {{"coin_type", "钻石"}, {"method", "转盘"}, {"coin_num", x}});
            };
        }
        else if (index == 3)
        {
            // The gold prize uses GetRewardBaseGold at 3.3 times the multiplier. The label and the
            // payout each call it, but they read the same multiplier, so the amounts match.
            CommonFunction.SetText(mono.txtRewards[index - 1], "+" + GetRewardBaseGold(3.3f * Mathf.Max(RewardMultiple, 1)));
            recvReward = () =>
            {
                {
                    CommonFunction.ProcessingPlayerGD(GetRewardBaseGold(3.3f * Mathf.Max(RewardMultiple, 1)), true);
                    RewardMultiple = 0;
                }
            };
        }
        else if (index == 4)
        {
            CommonFunction.SetText(mono.txtRewards[index - 1], string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), 3));
            recvReward = () =>
            {
                {
                    RewardMultiple += 3;
                }
            };
        }
        else if (index == 5)
        {
            CommonFunction.SetText(mono.txtRewards[index - 1], "+" + 50 * Mathf.Max(RewardMultiple, 1));
            recvReward = () =>
            {
                var x = Mathf.CeilToInt(50f * Mathf.Max(RewardMultiple, 1));
                {
                    CommonFunction.ProcessingPlayerCT(x, true, "转盘",null);
                    RewardMultiple = 0;
                    EventReportManager.Ins.Report(ReportEvent.CC_7, new JSONObject() {{"coin_type", "钻石"}, {"method", "转盘"}, {"coin_num", x}});
                }
            };
        }
        else if (index == 6)
        {
            CommonFunction.SetText(mono.txtRewards[index - 1], "+" + GetRewardBaseGold(Mathf.Max(RewardMultiple, 1)));
            recvReward = () =>
            {
                {
                    CommonFunction.ProcessingPlayerGD(GetRewardBaseGold(Mathf.Max(RewardMultiple, 1)), true);
                    RewardMultiple = 0;
                }
            };
        }
        mono.goRewardShow.SetActive(true);
    }


    private void RecvRewardOnClick(GameObject obj)
    {
        // Null when the popup is closed with no pending prize.
        if (recvReward != null)
        {
            recvReward();
        }

        mono.goRewardShow.SetActive(false);
        RefreshMultiple();
        // Cleared so that a second close tap cannot pay twice.
        recvReward = null;
        // Only a wheel prize chains into a chest, and only on every tenth play: the 30th spin
        // gives level 3 and opens chest 3, while levels above 5 open no chest. Once the chest
        // opens, goRewardPanel is hidden, so claiming the chest does not chain again.
        if (mono.goRewardPanel.activeSelf && LotteryPlayCount % 10 == 0)
        {
            int _lvl = Mathf.FloorToInt(LotteryPlayCount / 10f);
            if (_lvl <= 5)
            {
                ShowChestRewarsd(_lvl);
            }
            for (int i = 0; i < mono.lstLineImg.Count; i++)
            {
                mono.lstRewardRecv[i].SetActive(mono.lstLineImg[i].fillAmount == 1f);
            }
        }
    }

    private void ShowChestRewarsd(int index)
    {
        // Reuses the shared reward popup with the chest panel; the claim goes through recvReward
        // just as a wheel prize does.
        CommonFunction.SetObjActive(mono.goRewardPanel, false);
        CommonFunction.SetObjActive(mono.goChestPanel, true);
        CommonFunction.SetObjActive(mono.goMultiple, false);
        for (int i = 0; i < mono.goRewards.Count; i++)
        {
            mono.goRewards[i].SetActive(false);
        }
        
         //宝箱 奖励
         if (index == 1)
         {
             // Chests 1 and 2 pay gold only, at base multiples 50 and 70, and hide the multiplier
             // and diamond rows.
             mono.txtChestMultipleDesc2.transform.parent.gameObject.SetActive(false);
             mono.txtChestDiamond2.transform.parent.gameObject.SetActive(false);
             CommonFunction.SetText(mono.txtChestGold2, "+" + GetRewardBaseGold(50));
             recvReward = () =>
             {
                 {
                     CommonFunction.ProcessingPlayerGD(GetRewardBaseGold(50), true);
                 }
             };
         }
         else if (index == 2)
         {
             mono.txtChestMultipleDesc2.transform.parent.gameObject.SetActive(false);
             mono.txtChestDiamond2.transform.parent.gameObject.SetActive(false);
             CommonFunction.SetText(mono.txtChestGold2, "+" + GetRewardBaseGold(70));
             recvReward = () =>
             {
                 {
                     CommonFunction.ProcessingPlayerGD(GetRewardBaseGold(70), true);
                 }
             };
         }
         else
         {
             mono.txtChestMultipleDesc2.transform.parent.gameObject.SetActive(true);
             mono.txtChestDiamond2.transform.parent.gameObject.SetActive(true);
             // Chests 3..5 read {multiplier, gold multiple, diamonds}. The sprite index is
             // multiplier − 2, so chest 3's ×2 uses sprite 0. Chest gold ignores the stored
             // multiplier and keeps it, adding the chest's own multiplier on top.
             var rewardarr = GetChestReward(index);
             mono.imgChestMultiple2.sprite = mono.spriteMultiple[rewardarr[0] - 2];
             CommonFunction. SetText(mono.txtChestMultipleDesc2, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), rewardarr[0]));
             CommonFunction.SetText(mono.txtChestGold2, "+" + GetRewardBaseGold(rewardarr[1]));
             CommonFunction.SetText(mono.txtChestDiamond2, "+" + rewardarr[2]);
             recvReward = () =>
             {                         
                 {
                     //转盘暴击多次数
                     EventReportManager.Ins.Report(ReportEvent.CC_7, new JSONObject() {{"coin_type", "钻石"}, {"method", "转盘"}, {"coin_num", rewardarr[2]}});
                     CommonFunction.ProcessingPlayerCT(rewardarr[2], true, "转盘",null);
                     CommonFunction.ProcessingPlayerGD(GetRewardBaseGold(rewardarr[1]), true);
                     RewardMultiple += rewardarr[0];
                  }
              };
         }
        mono.goRewardShow.SetActive(true);
    }

    /// <summary>
    /// 宝箱 信息
    /// </summary>
    /// <param name="go"></param>
    private void ChestInfoOnClick(GameObject go)
    {
        mono.goChestInfo.SetActive(true);
         // Moves the popup pointer onto the tapped chest, then finds the chest number by comparing
         // the tapped object with the five chest buttons.
         mono.goChestPoint.transform.localPosition = go.transform.localPosition;
         int index = 0;
        if (go == mono.goReward1) index = 1;
        else if (go == mono.goReward2) index = 2;
        else if (go == mono.goReward3) index = 3;
        else if (go == mono.goReward4) index = 4;
        else if (go == mono.goReward5) index = 5;
        // Matches ShowChestRewarsd: chests above 2 preview the full triple, while chests 1 and 2
        // show gold only.
        if (index > 2)
        {
            var reward = GetChestReward(index);
             CommonFunction.SetObjActive(mono.goChestInfoMultiple, true);
             CommonFunction.SetObjActive(mono.goChestInfoDiamond, true);
            mono.imgChestMultiple.sprite = mono.spriteMultiple[reward[0] - 2];
            CommonFunction.SetText(mono.txtChestMultipleDesc, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1244), reward[0]));
            CommonFunction.SetText(mono.txtChestGold, "+" + GetRewardBaseGold(reward[1]));
            CommonFunction.SetText(mono.txtChestDiamond, "+" + reward[2]);
         }
         else
         {
             CommonFunction.SetObjActive(mono.goChestInfoMultiple, false);
             CommonFunction.SetText(mono.txtChestGold, "+" + GetRewardBaseGold(index == 1 ? 50 : 70));
             CommonFunction.SetObjActive(mono.goChestInfoDiamond, false);
         }
    }

    /// <summary>
    /// Fixed chest table in which each array is {multiplier, gold base multiple, diamonds}; chest
    /// numbers outside 3..5 give null.
    /// </summary>
    private int[] GetChestReward(int index)
    {
        if (index == 3)
        {
            return new int[]{2, 100, 20};
        }
        if (index == 4)
        {
            return new int[]{3, 100, 30};
        }
        if (index == 5)
        {
             return new int[]{4, 150, 50};
        }
        return null;
    }
    #endregion
    

    #region 金币计算
    /// <summary>
    /// Turns the current top model's price into a gold amount string. The model is the last table
    /// entry whose UnLockLvl equals PlayerMaxModelId, or ID 1 if none matches, and its price comes
    /// from that model's entry in the stored model records JSON.
    /// </summary>
    private string GetRewardBaseGold(float _multiple = 1)
    {
        int _nowLvl = GameDataManager.PlayerMaxModelId;
        var models = BaseRefDataSingleton<RefModelList>.Instance.refList;
        ModelData unlockLvlData = models.FindLast((i) => { return i.UnLockLvl == _nowLvl; });
        if (unlockLvlData == null)
        {
            unlockLvlData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(1);
        }
        string json = GameDataManager.PlayerModelRecords;
        JsonValue unlockLvlJson = JsonUtilityPlus.ToObject(json);
        JsonValue assist = unlockLvlJson.Get(unlockLvlData.Id.ToString());
        var _p = CommonFunction.GetModelPriceByModelJson(unlockLvlData.Id, assist);
        // When AToBCanLarger returns true for the fixed "53.97k" against the price, the price
        // becomes 53.97k and the multiple is scaled by 1 − 0.05 × (9 − level): level 7 gives 0.9
        // and level 9 gives 1.
        bool _canUp = CommonFunction.AToBCanLarger("53.97k", 1, _p, 1);
        if (_canUp)
        {
            _p = "53.97k";
            _multiple *= 1 - 0.05f * (9 - _nowLvl);
        }
        // The final factor is 0.15 × multiple; prize 3 without a multiplier passes 3.3, giving
        // 0.495.
        _p = GoldParams(_p, (decimal)(0.15 * _multiple));
        return _p;
    }
    /// <summary>
    /// Multiplies a price written as a number plus a letter suffix and renormalises the result. For
    /// example, "53.97k" × 0.15 gives 8.0955, which rounds to 8.10 when the suffix's enum value is
    /// above 1 and returns as "8.10k".
    /// </summary>
    public string GoldParams(string _strPrice, decimal _multiple)
    {
        if (string.IsNullOrEmpty(_strPrice))
        {
            return "0";
        }
        string theme = string.Empty;
        decimal count = new decimal(0);
        // Keeps only digits and dots. The suffix is whatever remains after the parsed number's
        // text is removed from the input; if the digits do not form a number, count stays 0.
        var a = System.Text.RegularExpressions.Regex.Replace(_strPrice, "[^\\d.\\d]", "");

        if (System.Text.RegularExpressions.Regex.IsMatch(a, @"^[+-]?\d*[.]?\d*$"))
        {
            count = decimal.Parse(a, System.Globalization.CultureInfo.InvariantCulture);
            theme = _strPrice.Replace(count.ToString(System.Globalization.CultureInfo.InvariantCulture), "");
        }

        // A bare number is treated as suffix "A". The suffix must name a CurrencyType member, or
        // Enum.Parse throws.
        if (theme == string.Empty)
        {
            theme = "a";
        }
        theme = theme.ToUpper();
        var exp = (int)Enum.Parse(typeof(CurrencyType), theme);
        // _multiple is written and parsed back in the same culture.
        count *= decimal.Parse(_multiple.ToString());
        if (exp > 1)
        {
            count = Math.Round(count, 2);
        }
        // Each division by 1000 raises the suffix by one member and rounds to two places; exp
        // stops rising at 12.
        while (count >= 1000)
        {
            exp += 1;
            var temp = new decimal(1000);
            count /= temp;
            count = Math.Round(count, 2);
            if (exp > 12)
            {
                exp = 12;
            }
        }
        // A suffix value of 1 returns a whole number with no suffix.
        if (exp == 1)
        {
            count = Math.Round(count, 0);
            return count.ToString();
        }
        count = Math.Round(count, 2);
        return count.ToString(System.Globalization.CultureInfo.InvariantCulture) + Enum.GetName(typeof(CurrencyType), exp).ToLower();
    }
    #endregion
}
