/*
 * Shows a challenge window with five item views and exactly one of three buttons, chosen from
 * GameDataManager.PlayerSeasonCanBattle and PlayerSeasonAiLevel. Battle closes the window and
 * opens a start-buff window whose callback launches a LaveSeason room. Afterwards SetDataInit
 * takes the results: a rank of 1 or better raises the AI level, while a worse rank clears
 * CanBattle. It then redraws with effects. A rewarded ad resets the level to 0 and allows battle
 * again. OnData uses the items created in OnInit, so OnInit must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WndNewChallenge : BaseWndSingleton<WndNewChallenge, WndNewChallengeMono>
{
    /// <summary>
    /// item对象
    /// </summary>
    private WndNewChallengeItem _item_1;
    private WndNewChallengeItem _item_2;
    private WndNewChallengeItem _item_3;
    private WndNewChallengeItem _item_4;
    private WndNewChallengeItem _item_5;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnClose, (go) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnBattle, (go) =>
        {
            // The web timestamp is stored by a callback, and the following lines do not wait for
            // it.
            MgrNewMain.instance.OnGetNetWebTimeStamp((l) => { GameDataManager.PlayerSeasonTime = l; }, false);
            OnClose();
            Android2Unity.instance.AppLog_UmengReport("Combat_Challenge_Start");
            BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.OpenWithCB(() =>
            {
                LaunchManager.instance.GameStartButton(RoomType.LaveSeason);
            });
        });
        CommonFunction.SetButtonClick(mono.btnAds, (go) =>
        {
            // The click event is sent before the ad. The matching "gt_ad_show" event is sent only
            // from the success callback.
            JsonValue msg = JsonValue.Object();
            msg.Add("lev", CommonFunction.GetCurrPlayerLvl());
            msg.Add("ad_type", "激励视频");
            msg.Add("ad_position", "再次挑战");
            msg.Add("ad_reason", "挑战赛");
            msg.Add("ad_reasonid", "挑战赛");
            CommonFunction.SendUserJsonToServer("gt_ad_button_click", msg);
            AdsManager.instance.ShowRewardVideo(ADType.NO_5, () =>
            {
                JsonValue msg2 = JsonValue.Object();
                msg2.Add("lev", CommonFunction.GetCurrPlayerLvl());
                msg2.Add("ad_type", "激励视频");
                msg2.Add("ad_position", "再次挑战");
                msg2.Add("ad_reason", "挑战赛");
                msg2.Add("ad_reasonid", "挑战赛");
                CommonFunction.SendUserJsonToServer("gt_ad_show", msg2);
                // Restarts the ladder (level 0, battle allowed), then redraws without effects.
                GameDataManager.PlayerSeasonAiLevel = 0;
                GameDataManager.PlayerSeasonCanBattle = 1;
                OnData(false);
            });
        });

        _item_1 = new WndNewChallengeItem();
        _item_1.Init(mono.item_1.gameObject);
        _item_2 = new WndNewChallengeItem();
        _item_2.Init(mono.item_2.gameObject);
        _item_3 = new WndNewChallengeItem();
        _item_3.Init(mono.item_3.gameObject);
        _item_4 = new WndNewChallengeItem();
        _item_4.Init(mono.item_4.gameObject);
        _item_5 = new WndNewChallengeItem();
        _item_5.Init(mono.item_5.gameObject);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        OnData(false);
    }
    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1.0f);
        base.OnClose();
    }

    private void OnData(bool _showFx)
    {
        CommonFunction.SetText(mono.txtBattleName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1081));
        CommonFunction.SetText(mono.txtAdsName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1082));
        CommonFunction.SetText(mono.txtDisableName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1081));
        CommonFunction.SetText(mono.txtCloseName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100201));
        CommonFunction.SetText(mono.txtTips, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1089));

        // All three buttons are hidden first so that exactly one ends up visible. Disable shows
        // when battle is allowed but the level is 5 or more, Battle shows when the level is below
        // 5, and Ads shows when battle is not allowed. Each redraw in the Ads case also logs a
        // button-show event.
        CommonFunction.SetObjActive(mono.btnAds, false);
        CommonFunction.SetObjActive(mono.btnBattle, false);
        CommonFunction.SetObjActive(mono.btnDisable, false);
        if (GameDataManager.PlayerSeasonCanBattle > 0)
        {
            if (GameDataManager.PlayerSeasonAiLevel >= 5)
            {
                CommonFunction.SetObjActive(mono.btnDisable, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.btnBattle, true);
            }
        }
        else
        {
            JsonValue msg = JsonValue.Object();
            msg.Add("lev", CommonFunction.GetCurrPlayerLvl());
            msg.Add("ad_type", "激励视频");
            msg.Add("ad_position", "再次挑战");
            msg.Add("ad_reason", "挑战赛");
            msg.Add("ad_reasonid", "挑战赛");
            CommonFunction.SendUserJsonToServer("gt_ad_button_show", msg);
            CommonFunction.SetObjActive(mono.btnAds, true);
        }

        // The items refresh on every redraw. _showFx is true only on the redraw that follows a
        // finished battle.
        _item_1.SetData(_showFx);
        _item_2.SetData(_showFx);
        _item_3.SetData(_showFx);
        _item_4.SetData(_showFx);
        _item_5.SetData(_showFx);
    }

    /// <summary>
    /// Handles battle results. Music and main-window ads are restored in all cases. Only the first
    /// non-null entry whose PlayerID matches the local player is processed. An empty list, or one
    /// with no match, changes no progress and skips the redraw.
    /// </summary>
    public void SetDataInit(List<PlayerPrivateData> _dataList)
    {
        MgrMusic.Instance.ResetIsOn();
        MgrMusic.Instance.BGMPlay(0);
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnShowAds(true);
        if (_dataList.Count > 0)
        {
            foreach (PlayerPrivateData data in _dataList)
            {
                if (data != null && GameDataManager.PlayerID == data.PlayerID)
                {
                    BattleResultInfo mBattleResultInfo = new BattleResultInfo(data.Rank, data);
                    string result = "success";
                    int score = 0;
                    // A rank of 1 or better counts as a win; for example, level 2 becomes 3. A
                    // rank of 2 or worse sets CanBattle to 0, so the next OnData shows the Ads
                    // button.
                    if (mBattleResultInfo.battleRank <= 1)
                    {
                        GameDataManager.PlayerSeasonAiLevel += 1;
                        result = "success";
                        score = 1;
                    }
                    else
                    {
                        GameDataManager.PlayerSeasonCanBattle = 0;
                        result = "fail";
                        score = 0;
                    }
                    JsonValue msg = JsonValue.Object();
                    msg.Add("lev", CommonFunction.GetCurrPlayerLvl());
                    msg.Add("ectype_type", "挑战赛");
                    msg.Add("ectype_id", 3);
                    msg.Add("result", result);
                    msg.Add("score", score);
                    msg.Add("duration", LaunchManager.instance.GameDurationTimes);
                    msg.Add("kill_num", mBattleResultInfo.battleKillNum);
                    msg.Add("passed", "no");
                    // The end-of-play report uses a fixed ectype_id of 3, plus the game duration
                    // and kill count.
                    CommonFunction.SendUserJsonToServer("gt_end_play", msg);
                    OnData(true);
                    break;
                }
            }
        }
    }
}
