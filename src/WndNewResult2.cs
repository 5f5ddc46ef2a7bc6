/*
 * Builds the result screen shown after an endless battle: SetDataInit finds the local player's
 * entry in the result list, plays the three-digit score animation, updates the stored best score
 * and computes the diamond and gold rewards. The reward values are kept in instance fields so that
 * either of the two claim paths can grant them later. OnClickReturn grants the base rewards and
 * may show an interstitial ad, which is forced on every second plain return through a PlayerPrefs
 * counter. OnClickAdsToLottery grants the rewards only after a rewarded video, passing the gold
 * through a multiplier first. Opening the window reports the battle duration and may trigger an
 * offline check.
 */
using System.Collections.Generic;
using DG.Tweening;
using GH_JSON;
using UnityEngine;

public class WndNewResult2 : BaseWndSingleton<WndNewResult2, WndNewResultMono>
{
    /// <summary>
    /// Diamonds to grant, equal to the player's score capped at 100; it stays 0 when the score is 0
    /// or the player is not in the list.
    /// </summary>
    int _addCurrency = 0;
    /// <summary>
    /// Gold reward as a formatted string from CommonFunction.GetIncomeByPrice; an empty string
    /// means no gold, and the claim handlers test for that.
    /// </summary>
    string _addGold = string.Empty;
    /// <summary>
    /// Multiplier passed to GetIncomeByPrice when the gold is claimed through the rewarded video.
    /// </summary>
    int _multiple = 3;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        // The return and back buttons share one handler, and SetDataInit shows exactly one of
        // them, depending on whether there is any reward.
        CommonFunction.SetButtonClick(mono.objReturn, OnClickReturn);
        CommonFunction.SetButtonClick(mono.objBack, OnClickReturn);
        CommonFunction.SetButtonClick(mono.objAdsToLottery, OnClickAdsToLottery);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Seconds since the recorded game start time, rounded up; for example 61.2 becomes 62.
        var battleDuration = Mathf.CeilToInt(Time.realtimeSinceStartup - LaunchManager._unityGameStartTime);

        EventReportManager.Ins.Report(
            ReportEvent.Battle_EndlessFinish,
            new JSONObject()
            {
                {
                    "ectype_name","无尽"
                },
                {
                    "result","success"
                },
                {
                    "duration",battleDuration
                }
            });

        // An offline check is run here only when GiftThrower has flagged it as needed.
        if (GiftThrower.needCheckOffline)
        {
            MgrNewMain.instance.CheckOffline();
        }
    }

    public override void OnClose()
    {
        // The battle-records refresh is broadcast before the base close runs.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
        base.OnClose();
    }

    public void SetDataInit(List<PlayerPrivateData> _dataList)
    {
        // The rewards are cleared first, so a result list without the local player leaves both at
        // zero and shows only the back button.
        _addCurrency = 0;
        _addGold = string.Empty;
        LaunchManager.instance.HadBattleBuffFormAds = false;

        // The rank panel starts hidden, and the static labels are filled from the language table
        // by id.
        CommonFunction.SetObjActive(mono.objRankPanel, false);
        CommonFunction.SetText(this.mono.txtRank_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1043));
        CommonFunction.SetText(this.mono.txtReturnName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1040));
        CommonFunction.SetText(this.mono.txtBack_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100201));
        CommonFunction.SetText(this.mono.txtTipsNum, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1019));

        var rankDt = GameDataManager.PlayerRank;
        var currRefRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(rankDt);

        // When no rank entry matches the player's rank, the last entry of the rank list is used
        // instead; this assumes the list is not empty.
        if (currRefRank == null)
            currRefRank = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
        if (currRefRank != null)
        {
            CommonFunction.SetText(this.mono.txtRankName, currRefRank.GetName());
        }

        var tempData = _dataList;
        if (tempData != null)
        {
            for (int i = 0; i < tempData.Count; i++)
            {
                var ppDt = tempData[i];
                if (ppDt != null)
                {
                    // Only the local player's entry drives the display and rewards; the break
                    // stops at the first match.
                    if (GameDataManager.PlayerID == ppDt.PlayerID)
                    {
                        this.mono.objItemAni.Play("Endless_ani_start");
                        this.mono.objItemAni.Play("Endless_ani");
                        // The digit roll starts after the timer fires. The closure captures ppDt,
                        // which stays fixed because the loop breaks right after.
                        TimerSystem.Inst.AddTimer(300, () =>
                        {
                            this.mono.objItemAni.Play("Endless_ani_end");
                            int score = 0;
                            score = ppDt.PlayerScore;
                            // Scores above 999 are shown as 999, because only three digit reels
                            // exist.
                            if (score > 999)
                                score = 999;
                            int num100 = 0;
                            int num10 = 0;
                            int num1 = 0;
                            // The capped score is split into decimal digits; for example 57 gives
                            // num100 0, num10 5 and num1 7, and 7 gives only num1.
                            if (score > 99)
                            {
                                num100 = int.Parse(score.ToString().Substring(0, 1));
                                num10 = int.Parse(score.ToString().Substring(1, 1));
                                num1 = int.Parse(score.ToString().Substring(2, 1));
                            }
                            else if (score > 9)
                            {
                                num10 = int.Parse(score.ToString().Substring(0, 1));
                                num1 = int.Parse(score.ToString().Substring(1, 1));
                            }
                            else
                            {
                                num1 = score;
                            }
                            
                            // Each digit is mapped to a texture offset target; 57 gives 4, 4.5 and
                            // 4.3.
                            var endFloat_01 = ReturnFloatByIndex(num100);
                            var endFloat_02 = ReturnFloatByIndex(num10);
                            var endFloat_03 = ReturnFloatByIndex(num1);
                            
                            float tempFloat_01 = 0, tempFloat_02 = 0, tempFloat_03 = 0;


                            // Each reel tweens its material's vertical texture offset from 0 to
                            // its target over 2 seconds with an OutBack ease, writing the offset
                            // on every update.
                            DOTween.To(() => tempFloat_01, x => tempFloat_01 = x, endFloat_01, 2f).SetEase(Ease.OutBack)
                                .OnUpdate(() => { this.mono.scorNum_01.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0, tempFloat_01); });
                            DOTween.To(() => tempFloat_02, x => tempFloat_02 = x, endFloat_02, 2f).SetEase(Ease.OutBack)
                                .OnUpdate(() => { this.mono.scorNum_02.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0, tempFloat_02); });
                            DOTween.To(() => tempFloat_03, x => tempFloat_03 = x, endFloat_03, 2f).SetEase(Ease.OutBack)
                                .OnUpdate(() => { this.mono.scorNum_03.GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(0, tempFloat_03); });
                        });

                        // An empty stored record counts as no record yet, so the first score is
                        // always saved and reported.
                        if (string.IsNullOrEmpty(GameDataManager.PlayerRecordsMax))
                        {
                            GameDataManager.PlayerRecordsMax = ppDt.PlayerScore.ToString();
                            Android2Unity.instance.AppLog_UmengReport("Combat_Endless_HighestKills",
                                new Dictionary<string, string>(), ppDt.PlayerScore);
                        }
                        else
                        {
                            // The stored record is a string and must parse as an integer here; the
                            // score replaces it only when it is strictly higher.
                            var max = int.Parse(GameDataManager.PlayerRecordsMax);
                            if (max < ppDt.PlayerScore)
                            {
                                GameDataManager.PlayerRecordsMax = ppDt.PlayerScore.ToString();
                                Android2Unity.instance.AppLog_UmengReport("Combat_Endless_HighestKills",
                                    new Dictionary<string, string>(), ppDt.PlayerScore);
                            }
                        }

                        MgrNewMain.instance.OnUpdatePlayerRankData();


                        // A score of 0 earns nothing, leaving _addCurrency at 0 and _addGold
                        // empty.
                        if (ppDt.PlayerScore > 0)
                        {
                            _addCurrency = ppDt.PlayerScore;
                            // Diamonds equal the score, capped at 100; a score of 150 gives 100.
                            if (_addCurrency >= 100)
                                _addCurrency = 100;

                            var tempModelId = GameDataManager.PlayerCurrModelId;
                            var tempModelDt = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(tempModelId);

                            if (tempModelDt != null)
                            {
                                // Gold is computed from the current model's SecondGDIncome, ten
                                // times the uncapped score and the wings fight gain; a score of 57
                                // passes 570. If the model id has no data, gold stays empty.
                                this._addGold = CommonFunction.GetIncomeByPrice(tempModelDt.SecondGDIncome,
                                    ppDt.PlayerScore * 10, WndNewWingsSelect.GetWingsFightGain());
                            }
                        }

                        Android2Unity.instance.AppLog_UmengReport("Combat_Endless_Kills",
                                new Dictionary<string, string>(), ppDt.PlayerScore);
                        break;
                    }
                }
            }
        }

        // An empty gold string is shown as 0.
        CommonFunction.SetText(mono.txtDiamondValue, _addCurrency.ToString());
        if (!string.IsNullOrEmpty(_addGold))
        {
            CommonFunction.SetText(mono.txtGoldValue, _addGold);
        }
        else
        {
            CommonFunction.SetText(mono.txtGoldValue, "0");
        }

        CommonFunction.SetObjActive(mono.objAdsToLottery, false);

        CommonFunction.SetObjActive(mono.objReturn, false);
        CommonFunction.SetObjActive(mono.objBack, false);

        // With no reward, only the back button is shown; otherwise the ad-to-lottery button and
        // the fading return button are shown.
        if (_addCurrency <= 0 && string.IsNullOrEmpty(_addGold))
        {
            CommonFunction.SetObjActive(mono.objBack, true);
        }
        else
        {
            CommonFunction.SetObjActive(mono.objAdsToLottery, true);
            CommonFunction.SetObjActive(mono.objReturn, true);
            CommonFunction.SetFadeObj(mono.objReturn);
        }
    }

    /// <summary>
    /// Maps a digit to a reel offset: 0 gives 4, and digits 1 to 9 give 5 minus a tenth of the
    /// digit, so 3 gives 4.7. Any other value gives 0.
    /// </summary>
    float ReturnFloatByIndex(int _index)
    {
        float result = 0;
        switch (_index)
        {
            case 0:
                result = 4f;
                break;
            case 1:
                result = 4.9f;
                break;
            case 2:
                result = 4.8f;
                break;
            case 3:
                result = 4.7f;
                break;
            case 4:
                result = 4.6f;
                break;
            case 5:
                result = 4.5f;
                break;
            case 6:
                result = 4.4f;
                break;
            case 7:
                result = 4.3f;
                break;
            case 8:
                result = 4.2f;
                break;
            case 9:
                result = 4.1f;
                break;

        }

        return result;
    }

    /// <summary>
    /// Grants the base rewards without a multiplier, then handles the forced-ad counter.
    /// </summary>
    private void OnClickReturn(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);
        // The window is closed before the rewards are granted.
        OnClose();
        if (_addCurrency > 0)
        {
            CommonFunction.ProcessingPlayerCT(_addCurrency, true, "无尽战斗");
        }
        if (!string.IsNullOrEmpty(_addGold))
        {
            CommonFunction.GoldFlyEffect(_addGold);
        }

        // The counter alternates. From 0 it rises to 1 and no ad plays; at 1 an interstitial is
        // shown and the counter is reset to 0 in its callback, so an ad plays on every second
        // plain return.
        if (PlayerPrefs.GetInt("EndlessBattle_ForceADCount", 0) < 1)
        {
            PlayerPrefs.SetInt("EndlessBattle_ForceADCount",
                PlayerPrefs.GetInt("EndlessBattle_ForceADCount", 0) + 1);
        }
        else
        {
            AdsManager.instance.ShowIttVideo(IttADType.NO_2, () =>
            {
                PlayerPrefs.SetInt("EndlessBattle_ForceADCount", 0);
            });
        }
    }

    /// <summary>
    /// Offers the rewards in exchange for a rewarded video; nothing is granted unless the video
    /// callback runs.
    /// </summary>
    private void OnClickAdsToLottery(GameObject obj)
    {
        // The handler does nothing when there is no reward, matching the button being hidden in
        // that case.
        if (_addCurrency > 0 || !string.IsNullOrEmpty(_addGold))
        {
            MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);

            Android2Unity.instance.AppLog_UmengReport("Combat_Endless_Result_BeforeAds", null, 0);
            Android2Unity.instance.AppLog_UmengReport("Combat_All_Result_BeforeAds", null, 0);

            // The before-ads events are reported on the click, and the ads events only once the
            // reward video callback fires.
            AdsManager.instance.ShowRewardVideo(ADType.NO_9, () =>
            {
                Android2Unity.instance.AppLog_UmengReport("Combat_Endless_Result_Ads", null, 0);
                Android2Unity.instance.AppLog_UmengReport("Combat_All_Result_Ads", null, 0);
                OnClose();
                if (_addCurrency > 0)
                {
                    CommonFunction.ProcessingPlayerCT(_addCurrency, true, "无尽战斗");
                }
                if (!string.IsNullOrEmpty(_addGold))
                {
                    // _addGold is overwritten with the multiplied value from GetIncomeByPrice,
                    // using _multiple (3) and a gain of 1, before the fly effect.
                    _addGold = CommonFunction.GetIncomeByPrice(this._addGold, this._multiple, 1);
                    CommonFunction.GoldFlyEffect(_addGold);
                }

                // Claiming through the video also resets the forced-interstitial counter, so the
                // next plain return starts the count again.
                PlayerPrefs.SetInt("EndlessBattle_ForceADCount", 0);
            });
        }
    }
}
