/*
 * Runs the result window after a normal battle. SetDataInit fills a ten-row ranking list from the
 * battle's player data and finds the local player's row. From that row it updates the saved rank
 * points, winning streak, battle level and lucky meter, and works out a diamond reward and a gold
 * string from a reward table. The buttons then pay that reward: Return pays the base amount, the
 * lottery button pays three times as much after a rewarded video, and the luck button pays a
 * random 5-10 multiple after a video. _addCurrency and _addGold carry the reward from SetDataInit
 * to the click handlers, and OnOpen resets both, so the reward survives only when SetDataInit runs
 * after OnOpen.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class WndNewResult : BaseWndSingleton<WndNewResult, WndNewResultMono>
{
    static Callback sl;
    private int _addCurrency;
    private string _addGold = string.Empty;

    /// <summary>
    /// Payout multiplier for the lottery button: a base of 20 diamonds credits 60, reported as 20
    /// base plus 40 extra.
    /// </summary>
    private int _multiple = 3;

    /// <summary>
    /// Row views reused across results; OnOpen empties the list, and SetDataInit appends a row for
    /// each index the list lacks.
    /// </summary>
    private List<WndNewResultItem> itemList;

    /// <summary>
    /// Optional hook run first in each rewarded-video callback; SetDataInit sets it back to null.
    /// </summary>
    private System.Action _acForAds;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        itemList = new List<WndNewResultItem>();

        CommonFunction.SetButtonClick(mono.objReturn, OnClickReturn);
        CommonFunction.SetButtonClick(mono.objBack, OnClickReturn);
        CommonFunction.SetButtonClick(mono.objAdsToLottery, OnClickAdsToLottery);

        CommonFunction.SetButtonClick(mono.objAdsToLuck, OnClickAdsToLuck);
    }

    /// <summary>
    /// Capacity of the lucky meter; the luck button appears only when LuckyValue equals this.
    /// </summary>
    public static int LuckMax = 10;

    /// <summary>
    /// Stored in PlayerPrefs so the meter lasts across sessions; the setter clamps only the top, so
    /// 8 + 5 is saved as 10, while values below zero are stored unchanged.
    /// </summary>
    public static int LuckyValue
    {
        get
        {
            return PlayerPrefs.GetInt("NormalBattleLuckyValue", 0);
        }
        set
        {
            if (value < LuckMax)
            {
                PlayerPrefs.SetInt("NormalBattleLuckyValue", value);
            }
            else
            {
                PlayerPrefs.SetInt("NormalBattleLuckyValue", LuckMax);
            }
        }
    }

    /// <summary>
    /// 界面开启
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        itemList.Clear();

        _addCurrency = 0;
        _addGold = string.Empty;
        // Offline handling is deferred to the moment the result window opens, and only while the
        // flag is set.
        if (GiftThrower.needCheckOffline)
        {
            MgrNewMain.instance.CheckOffline();
        }
    }

    public override void OnClose()
    {
        base.OnClose();
    }


    /// <summary>
    /// Closes the window, then pays the base reward with no multiplier; it pays nothing when the
    /// reward is zero or less.
    /// </summary>
    private void OnClickReturn(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);
        OnClose();

        if (_addCurrency > 0)
        {
            Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Result_NoAds");
            CommonFunction.ProcessingPlayerCT(_addCurrency, true, GDConstants.MethodFlow_NormalBattle);

            EventReportManager.Ins.Report(ReportEvent.coin_output_1st, new GH_JSON.JSONObject()
									{
										{ "coin_type", "钻石" },
										{ "method", GDConstants.MethodFlow_NormalBattle },
										{ "coin_num", _addCurrency }
									});
        }

        // The gold string is only shown as a fly effect here; nothing in this method credits it.
        if (!string.IsNullOrEmpty(_addGold))
        {
            CommonFunction.GoldFlyEffect(_addGold);
        }

        // Interstitial pacing: while the counter is below 1 it is raised to 1, and once it has
        // reached 1 the next return shows an ad and sets it back to 0 in the ad callback. With a
        // counter starting at 0, every second return shows an ad.
        if (PlayerPrefs.GetInt(GDConstants.PrefsKey_ForceAds_NormalGradeCount, 0) < 1)
        {
            PlayerPrefs.SetInt(GDConstants.PrefsKey_ForceAds_NormalGradeCount, PlayerPrefs.GetInt(GDConstants.PrefsKey_ForceAds_NormalGradeCount, 0) + 1);
        }
        else
        {
            AdsManager.instance.ShowIttVideo(IttADType.NO_2, () =>
            {
                PlayerPrefs.SetInt(GDConstants.PrefsKey_ForceAds_NormalGradeCount, 0);
            });
        }
    }

    /// <summary>
    /// Lottery path. Everything, including closing the window, happens inside the callback handed
    /// to the rewarded video, so nothing is paid until that callback runs.
    /// </summary>
    private void OnClickAdsToLottery(GameObject obj)
    {
        // A zero reward means there is nothing to multiply, so the click is ignored.
        if (_addCurrency == 0)
        {
            return;
        }
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);

        Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Result_BeforeAds");
        Android2Unity.instance.AppLog_UmengReport("Combat_All_Result_BeforeAds");

        AdsManager.instance.ShowRewardVideo(ADType.NO_10, () =>
        {
            if (_acForAds != null)
                _acForAds();

            Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Result_Ads");
            Android2Unity.instance.AppLog_UmengReport("Combat_All_Result_Ads");

            // Hides the button before paying so it cannot start the payout a second time.
            CommonFunction.SetObjActive(mono.objAdsToLottery, false);

            OnClose();

            // Credits the full multiplied amount at once; the two reports below split it into the
            // base part and the extra (_multiple - 1) part.
            CommonFunction.ProcessingPlayerCT(_addCurrency * _multiple, true, GDConstants.MethodFlow_NormalBattle);

            EventReportManager.Ins.Report(ReportEvent.coin_output_1st, new GH_JSON.JSONObject()
									{
										{ "coin_type", "钻石" },
										{ "method", GDConstants.MethodFlow_NormalBattle },
										{ "coin_num", _addCurrency }
									});

            EventReportManager.Ins.Report(ReportEvent.coin_output_1st, new GH_JSON.JSONObject()
									{
										{ "coin_type", "钻石" },
										{ "method", string.Format("{0}广告加倍", GDConstants.MethodFlow_NormalBattle) },
                                        { "coin_num", _addCurrency*(_multiple-1) }
									});

            if (!string.IsNullOrEmpty(_addGold))
            {
                // Passes the gold string through GetIncomeByPrice with the same multiplier before
                // it is shown.
                _addGold = CommonFunction.GetIncomeByPrice(_addGold, _multiple, 1);
                CommonFunction.GoldFlyEffect(_addGold);
            }

            // Resets the interstitial counter, so the Return after an ad reward does not show a
            // forced ad straight away.
            PlayerPrefs.SetInt(GDConstants.PrefsKey_ForceAds_NormalGradeCount, 0);
        });
    }

    /// <summary>
    /// Lucky-spin path, offered only when the meter is full. After the video it rolls a multiplier,
    /// animates the reel, and pays out later inside a timer callback.
    /// </summary>
    private void OnClickAdsToLuck(GameObject obj)
    {
        if (_addCurrency == 0)
        {
            return;
        }
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);
        Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Result_BeforeAds");
        Android2Unity.instance.AppLog_UmengReport("Combat_All_Result_BeforeAds");

        AdsManager.instance.ShowRewardVideo(ADType.NO_10, () =>
        {
            if (_acForAds != null)
                _acForAds();

            Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Result_Ads");
            Android2Unity.instance.AppLog_UmengReport("Combat_All_Result_Ads");

            CommonFunction.SetObjActive(mono.objLuckRoot, true);
            // The spin pays when its timer ends, so neither Return nor a second spin can be pressed
            // meanwhile (Return would pay the base reward as well).
            CommonFunction.SetObjActive(mono.objAdsToLuck, false);
            CommonFunction.SetObjActive(mono.objReturn, false);

            float _temp_1 = 0;
            // The integer overload of Random.Range excludes its upper bound, so the multiplier is
            // 5 to 10.
            int _temp_scorNum_1 = UnityEngine.Random.Range(5, 11);
            // Converts the roll into the reel's final texture offset; the tween below scrolls from
            // 0 to that value.
            float _temp_2 = ReturnFloatByIndex(_temp_scorNum_1);

            // Over 2 seconds with OutQuart easing, it writes the animated value into the reel
            // material's vertical texture offset on every update, and turns on fireworks when the
            // tween finishes.
            DOTween.To(() =>
            {
                return _temp_1;
            }, x =>
            {
                _temp_1 = x;
            }, _temp_2, 2).SetEase(Ease.OutQuart).OnUpdate(() =>
            {
                mono.scorNum_01.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0, _temp_1);
            }).OnComplete(() =>
            {
                CommonFunction.SetObjActive(mono.objLuckFireworks, true);
            });

            // The payout runs in this timer callback and not in the tween's OnComplete. Until the
            // timer fires, the Return and luck buttons stay hidden.
            TimerSystem.Inst.AddTimer(4000, () =>
            {
                // A spin uses up the whole meter.
                LuckyValue = 0;

                // Example: a base of 20 with a roll of 7 credits 140 diamonds, and the report
                // records the same 140.
                CommonFunction.ProcessingPlayerCT(_addCurrency * _temp_scorNum_1, true, GDConstants.MethodFlow_NormalBattle);
                EventReportManager.Ins.Report(ReportEvent.coin_output_1st, new GH_JSON.JSONObject()
									{
										{ "coin_type", "钻石" },
										{ "method", string.Format("{0}广告2-10倍获取", GDConstants.MethodFlow_NormalBattle) },
										{ "coin_num", _addCurrency * _temp_scorNum_1 }
									});

                if (!string.IsNullOrEmpty(_addGold))
                {
                    _addGold = CommonFunction.GetIncomeByPrice(_addGold, _temp_scorNum_1, 1);
                    CommonFunction.GoldFlyEffect(_addGold);
                }

                // Hides the spin visuals before closing, so the next result starts with them off.
                CommonFunction.SetObjActive(mono.objLuckRoot, false);
                CommonFunction.SetObjActive(mono.objLuckFireworks, false);

                OnClose();
                PlayerPrefs.SetInt(GDConstants.PrefsKey_ForceAds_NormalGradeCount, 0);
            });
        });
    }

    /// <summary>
    /// Maps a roll of 5-10 to a reel offset of 4 plus a multiple of 1/6. A roll of 6 gives 4.0, a
    /// roll of 5 gives 4 + 1/6 ≈ 4.167, and a roll of 7 gives 4 + 5/6 ≈ 4.833. Reading the offsets
    /// upward, the order is 6, 5, 10, 9, 8, 7. Any other value falls through the switch and returns
    /// 0.
    /// </summary>
    private float ReturnFloatByIndex(int _index)
    {
        Debug.Log("幸运大奖选择" + _index);
        float _temp_value = 0;

        float _temp_2 = 1 / 6f;

        switch (_index)
        {
            case 7:                
                _temp_value = 4 + (_temp_2 * 5);
                break;
            case 8:
                _temp_value = 4 + (_temp_2 * 4);
                break;
            case 9:
                _temp_value = 4 + (_temp_2 * 3);
                break;
            case 10:
                _temp_value = 4 + (_temp_2 * 2);
                break;
            case 5:
                _temp_value = 4 + (_temp_2 * 1);
                break;
            case 6:
                _temp_value = 4;
                break;
        }
        return _temp_value;
    }

    /// <summary>
    /// Builds the whole result screen from the battle's player list, applies the local player's
    /// placement to the saved progress, and chooses which buttons to offer. It must run before any
    /// button is pressed, because the click handlers pay only what it leaves in _addCurrency and
    /// _addGold.
    /// </summary>
    public void SetDataInit(List<PlayerPrivateData> _dataList)
    {
        MgrMusic.Instance.ResetIsOn();
        MgrMusic.Instance.BGMPlay(0, 1);

        // Clears the reward fields and the ad hook so values from an earlier battle cannot be paid
        // again.
        _acForAds = null;
        _addCurrency = 0;
        _addGold = string.Empty;

        LaunchManager.instance.HadBattleBuffFormAds = false;

        WndNewMain.Instance.OnShowAds(true);

        CommonFunction.SetText(mono.txtRankNum, string.Empty);
        CommonFunction.SetObjActive(mono.objRankPanel, false);
        CommonFunction.SetObjActive(mono.objPanelTips, false);
        CommonFunction.SetObjActive(mono.objTipsForFirst, false);
        CommonFunction.SetText(mono.txtRank_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1042));
        CommonFunction.SetText(mono.txtReturnName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1040));
        CommonFunction.SetText(mono.txtBack_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100201));        

        CommonFunction.SetText(mono.txtTipsNum, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1019));

        CommonFunction.SetObjActive(mono.objLuckRoot, false);
        CommonFunction.SetObjActive(mono.objLuckFireworks, false);

        int _playerRank = GameDataManager.PlayerRank;

        //翅膀段位图标与文字
        RefNewRank _wingsRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(_playerRank);

        // A rank value with no matching rank entry falls back to the last entry in the rank list.
        if (_wingsRank == null)
        {
            _wingsRank = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
        }

        if (_wingsRank != null)
        {
            CommonFunction.SetText(mono.txtRankName, _wingsRank.GetName());
        }

        List<PlayerPrivateData> _playerDataList = _dataList;
        // Snapshot of the meter before this battle's bonus is added, used further down to animate
        // from the old fill to the new one.
        int _temp_LuckValue = LuckyValue;

        if (_playerDataList.Count > 0)
        {
            int _onShowItemCount = _playerDataList.Count;
            int _itemCount = itemList.Count;
            int _currRank = GameDataManager.PlayerRank;

            // Always fills ten rows, rank 1 to 10, and finds each rank's player by a linear
            // search. A rank with no player passes null data to the row.
            for (int i = 0; i < 10; i++)
            {
                PlayerPrivateData _tmpData = null;
                for (int k = 0; k < _playerDataList.Count; k++)
                {
                    if (_playerDataList[k].Rank == i + 1)
                    {
                        _tmpData = _playerDataList[k];
                        break;
                    }
                }

                // Creates a row from the item template when the list has no entry at this index;
                // otherwise it reuses and refreshes the existing one.
                if (i > _itemCount - 1)
                {
                    GameObject t = CommonFunction.GetItemWnd(mono.objGrid, mono.objItem.gameObject);
                    WndNewResultItem resultItem = new WndNewResultItem();
                    resultItem.Init(t);
                    resultItem.SetData(i + 1, _tmpData, _currRank);
                    resultItem.Show();

                    itemList.Add(resultItem);
                }
                else
                {
                    itemList[i].Show();
                    itemList[i].SetData(i + 1, _tmpData, _currRank);
                }

                // Only the local player's row drives the progress, reward and analytics updates
                // below.
                if (_tmpData != null && GameDataManager.PlayerID == _tmpData.PlayerID)
                {
                    // Duration is counted from the recorded start time and rounded up to whole
                    // seconds.
                    int _realBattleDurationTime = Mathf.CeilToInt(Time.realtimeSinceStartup - LaunchManager._unityGameStartTime);

                    EventReportManager.Ins.Report(ReportEvent.battle_finish, new GH_JSON.JSONObject()
									{
										{ "ectype_name", "普通" },
										{ "result", _tmpData.Rank == 1?"success":"fail" },
										{ "duration", _realBattleDurationTime }
									});

                    BattleResultInfo _result = new BattleResultInfo(_tmpData.Rank, _tmpData);

                    // English builds ordinals by hand; every other language formats the rank
                    // through language entry 1041.
                    if (GameDataManager.SystemLanguage == "English")
                    {
                        if (_tmpData.Rank == 1)
                        {
                            CommonFunction.SetText(mono.txtRankNum, string.Format("1st"));
                        }
                        else if (_tmpData.Rank == 2)
                        {
                            CommonFunction.SetText(mono.txtRankNum, string.Format("2nd"));
                        }
                        else if (_tmpData.Rank == 3)
                        {
                            CommonFunction.SetText(mono.txtRankNum, string.Format("3rd"));
                        }
                        else
                        {
                            CommonFunction.SetText(mono.txtRankNum, string.Format("{0}" + "th", _tmpData.Rank.ToString()));
                        }
                    }
                    else
                    {
                        CommonFunction.SetText(mono.txtRankNum, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1041), _tmpData.Rank.ToString()));
                    }

                    if (_tmpData.Rank <= 3)
                    {
                        Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Victory");
                    }

				    // Lucky bonus by placement: +5, +4 or +3 for first to third, nothing
				    // otherwise. The LuckyValue setter caps the sum at LuckMax.
				    switch (_tmpData.Rank) {
				    case 1:
				    	LuckyValue += 5;
				    	break;
				    case 2:
				    	LuckyValue += 4;
				    	break;
				    case 3:
				    	LuckyValue += 3;
				    	break;
				    default:
				    	break;
				    }

                    // Only first place counts as a win. Any other placement lowers the streak and
                    // the battle level, and the battle level never goes below -5.
                    if (_result.battleRank == 1)
                    {
                        GameDataManager.BattleWinningStreak++;
                        GameDataManager.BattleLevel++;
                    }
                    else
                    {
                        GameDataManager.BattleWinningStreak--;
                        GameDataManager.BattleLevel--;
                        GameDataManager.BattleLevel = Mathf.Max(-5, GameDataManager.BattleLevel);

                        int _playerMaxBodyId = GameDataManager.PlayerMaxModelId;

                        // After a loss, shows a tip with the current best model's icon and the
                        // icon of the next model id, but only while that best id is below the
                        // number of models.
                        if (_playerMaxBodyId < BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
                        {
                            CommonFunction.SetObjActive(mono.objPanelTips, true);

                            ModelData _playerMaxBodyData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_playerMaxBodyId);
                            if (_playerMaxBodyData != null)
                            {
                                CommonFunction.SetIcon(mono.imgIcon_L, _playerMaxBodyData.IconName);
                                CommonFunction.SetIcon(mono.imgIcon_R, _playerMaxBodyData.IconName);
                            }

                            ModelData _tmpBodyData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_playerMaxBodyId + 1);
                            if (_tmpBodyData != null)
                            {
                                CommonFunction.SetIcon(mono.imgIcon_M, _tmpBodyData.IconName);
                            }
                        }
                    }

                    //奖励文字表现
                    RefMedalRankLevel _reward = BaseRefDataSingleton<RefMedalRankLevelList>.Instance.GetDtByLevel(_result.battleRank);

                    if (_reward != null)
                    {
                        // The rewards field must be an integer string; int.Parse throws otherwise.
                        _addCurrency = int.Parse(_reward.rewards);

                        int _playerCurrBodyId = GameDataManager.PlayerCurrModelId;
                        ModelData _playerCurrData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_playerCurrBodyId);
                        if (_playerCurrData != null)
                        {
                            // Gold comes from the current model's income with a factor of ten
                            // times the diamond reward, together with the wings gain.
                            _addGold = CommonFunction.GetIncomeByPrice(_playerCurrData.SecondGDIncome, _addCurrency * 10, WndNewWingsSelect.GetWingsFightGain());
                        }

                        string resultStatus = "fail";
                        int scoreValue = 0;
                        // A positive exp counts as success in the end-of-play message; zero or
                        // negative exp counts as fail.
                        if (_reward.exp > 0)
                        {
                            resultStatus = "success";
                            scoreValue = 1;
                        }


                        JsonValue json = JsonValue.Object();
                        json.Add("lev", CommonFunction.GetCurrPlayerLvl());
                        json.Add("ectype_type", "普通战斗");
                        json.Add("ectype_id", 1);
                        json.Add("result", resultStatus);
                        json.Add("score", scoreValue);
						json.Add("duration", LaunchManager.instance.GameDurationTimes);
                        json.Add("kill_num", _result.battleKillNum);
                        json.Add("passed", "no");
                        CommonFunction.SendUserJsonToServer(ServerProtocol.Gt_EndPlay, json);

                        Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Kills", new Dictionary<string, string>(), _result.battleKillNum);

                        CommonFunction.SetObjActive(mono.objRankPanel, true);

                        // Rank points change by the row's exp and never go below 0. For example, 2
                        // points with exp -5 become 0.
                        _currRank += _reward.exp;

                        if (_currRank < 0)
                        {
                            _currRank = 0;
                        }

                        GameDataManager.PlayerRank = _currRank;
                        Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Rank", new Dictionary<string, string>(), _currRank);
                        MgrNewMain.instance.OnUpdatePlayerRankData();

                        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerRankData);

                        RefNewRank _tmpWingsRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(_currRank);

                        if (_tmpWingsRank == null)
                        {
                            _tmpWingsRank = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
                        }

                        if (_tmpWingsRank != null)
                        {
                            // The best rank level ever reached only rises; a drop in rank leaves
                            // it unchanged.
                            int maxRankLevel = GameDataManager.MaxRankLevel;

                            if (maxRankLevel < _tmpWingsRank.itemId)
                            {
                                maxRankLevel = _tmpWingsRank.itemId;
                                GameDataManager.MaxRankLevel = maxRankLevel;
                            }

                            CommonFunction.SetText(mono.txtRankName, _tmpWingsRank.GetName());
                        }
                    }
                    else
                    {
                        // With no reward row the reward is zero, which leaves only the Back button
                        // below.
                        _addCurrency = 0;
                        _addGold = string.Empty;
                    }
                }
            }

            // Hides rows whose index is at or past the number of players, among the rows that
            // existed before this call.
            for (int i = _onShowItemCount; i < _itemCount; i++)
            {
                itemList[i].Hide();
            }
        }

        // Animates the fill over 1.5 seconds when the meter changed, and sets it directly
        // otherwise. For example, a change from 6 to 10 tweens the fill from 0.6 to 1.0.
        if (_temp_LuckValue != LuckyValue)
        {
            float _temp_1 = (float)_temp_LuckValue / LuckMax;
            float _temp_2 = (float)LuckyValue / LuckMax;

            DOTween.To(() =>
            {
                return _temp_1;
            }, x =>
            {
                _temp_1 = x;
            }, _temp_2, 1.5f).SetEase(Ease.OutQuart).OnUpdate(() =>
            {
                mono.imgLuckSlider.fillAmount = _temp_1;
            });
        }
        else
        {
            mono.imgLuckSlider.fillAmount = (float)LuckyValue / LuckMax;
        }

        // All three exit buttons start hidden, and exactly one path below turns the right ones on.
        CommonFunction.SetObjActive(mono.objAdsToLottery, false);
        CommonFunction.SetObjActive(mono.objReturn, false);
        CommonFunction.SetObjActive(mono.objBack, false);

        // With no reward only Back is offered. With a reward, Return is always shown, the lottery
        // button appears while the meter is not full, and the luck button and its effects appear
        // only when it is full.
        if (_addCurrency <= 0)
        {
            CommonFunction.SetText(mono.txtDiamondValue, _addCurrency.ToString());
            CommonFunction.SetText(mono.txtGoldValue, "0");
            CommonFunction.SetObjActive(mono.objBack, true);
            CommonFunction.SetObjActive(mono.objAdsToLuck, false);
            CommonFunction.SetObjActive(mono.objLuckEffect_Root1, false);
            CommonFunction.SetObjActive(mono.objLuckEffect_Root2, false);
        }
        else
        {
            CommonFunction.SetText(mono.txtDiamondValue, _addCurrency.ToString());
            CommonFunction.SetText(mono.txtGoldValue, _addGold);
            CommonFunction.SetObjActive(mono.objAdsToLottery, LuckyValue < LuckMax);
            CommonFunction.SetObjActive(mono.objAdsToLuck, LuckyValue == LuckMax);
            CommonFunction.SetObjActive(mono.objLuckEffect_Root1, LuckyValue == LuckMax);
            CommonFunction.SetObjActive(mono.objLuckEffect_Root2, LuckyValue == LuckMax);
            CommonFunction.SetObjActive(mono.objReturn, true);
            CommonFunction.SetFadeObj(mono.objReturn);
        }
    }
}
