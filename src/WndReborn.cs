/*
 * Shows the revive prompt after the local player dies in a lava battle. Each time it is enabled it
 * sets the labels, decides whether the ad revive button is active, and may offer a stronger hero
 * in endless rooms. It then starts a countdown whose expiry ends the run through ExitToMainUI. An
 * ad revive stops the timer and, inside the video callback, uses up one room revive, revives the
 * player (possibly as the offered hero), hides the prompt and resumes a LavaRank battle. The exit
 * button ends the run at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndReborn : MonoBehaviour
{
    public Text CountDownTxt;
    public GameObject RebornBtn;
    public GameObject RebornBtn_Disable;
    public Text txtRevive_Language;
    public GameObject ExitBtn;
    public Text txtExit_Language;
    /// <summary>
    /// Seconds shown on screen, lowered once per timer tick.
    /// </summary>
    int _countDown;
    /// <summary>
    /// Created anew on every enable; removed when a revive succeeds, so only expiry or a revive
    /// ends it.
    /// </summary>
    TimerSystem.Timer _timer;

    public GameObject heroPanel;
    public Image imgHeroIcon;
    public Text txtHeroName;
    /// <summary>
    /// Countdown length in seconds; the timer lifetime is this times 1000 ms.
    /// </summary>
    public int initSec = 8;

    /// <summary>
    /// Roll kept from OnEnable so the ad callback grants the same hero offer that was shown.
    /// </summary>
    private int _currTempIndex;

    void Start()
    {
        CommonFunction.SetButtonClick(RebornBtn, OnRebornForAds);
        CommonFunction.SetButtonClick(ExitBtn, Exit);
    }

    private void OnEnable()
    {
        // In endless rooms the hero panel is hidden until the roll below decides to show it.
        if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
        {
            CommonFunction.SetObjActive(heroPanel, false);
        }

        CommonFunction.SetText(txtRevive_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(200507));
        CommonFunction.SetText(txtExit_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100201));

        // The disabled button is shown only when revives remain but no video is ready.
        CommonFunction.SetObjActive(RebornBtn_Disable, false);
        if (LaunchManager.instance.gameRoomCanReviveForAdsNum > 0 && AdsManager.instance.IsCustomVideoReady(ADType.NO_8))
        {
            CommonFunction.SetObjActive(RebornBtn, true);

            if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
            {
                _currTempIndex = CommonFunction.RandomNum(100);

                // An offer is made only when RandomNum(100) returns 30 or less.
                if (_currTempIndex <= 30)
                {
                    int _modelID = PlayerCtrl.LocalPlayerInstance.ppData.ModelId;

                    // A model below the table count has a higher one; +2 is capped at the count,
                    // so with 10 models ID 9 offers 10 and ID 10 offers nothing.
                    if (_modelID < BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
                    {
                        CommonFunction.SetObjActive(heroPanel, true);

                        _modelID += 2;
                        if (_modelID > BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
                            _modelID = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;

                        ModelData modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_modelID);
                        if (modelData != null)
                        {
                            CommonFunction.SetIcon(imgHeroIcon, modelData.IconName);
                            CommonFunction.SetText(txtHeroName, modelData.GetName());
                        }
                    }
                }
            }
        }
        else
        {
            CommonFunction.SetObjActive(RebornBtn, false);
            if (LaunchManager.instance.gameRoomCanReviveForAdsNum > 0)
            {
                CommonFunction.SetObjActive(RebornBtn_Disable, true);
            }
        }

        // Reset on every enable, so each death starts from the full initSec.
        _countDown = initSec;
        CountDownTxt.text = _countDown.ToString();

        _timer = new TimerSystem.Timer();
        _timer.lifeTime = initSec * 1000;
        _timer.interval = 1000;
        // Fires every 1000 ms, so with initSec 8 the text counts down from 8.
        _timer.intervalCallback = (dt) =>
        {
            _countDown--;
            CountDownTxt.text = _countDown.ToString();
        };

        _timer.callback = () =>
        {
            // Expiry ends the run the same way as the exit button, but leaves this panel active.
            ExitToMainUI();
        };

        TimerSystem.Inst.AddModeTimer(_timer);
    }

    void OnRebornForAds(GameObject go)
    {
        if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
        {
            // The attempt is logged before the ad plays; the success events are logged in the
            // callback.
            Android2Unity.instance.AppLog_UmengReport("Combat_Endless_Revive_BeforeAds");
        }
        else if (GameDataManager.RoomType == RoomType.LavaRank)
        {
            Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Revive_BeforeAds");
        }

        if (LaunchManager.instance.gameRoomCanReviveForAdsNum > 0)
        {
            // The countdown is stopped and LookAds set only when a video is ready.
            if (AdsManager.instance.IsCustomVideoReady(ADType.NO_8))
            {
                TimerSystem.Inst.Remove(_timer);
                MyGameManager.Instance.LookAds = true;
            }

            AdsManager.instance.ShowRewardVideo(ADType.NO_8, () => {

                if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
                {
                    Android2Unity.instance.AppLog_UmengReport("Combat_Endless_Revive");
                    Android2Unity.instance.FirebaseLogEvent("EndlessRevive_Ads");
                }
                else if (GameDataManager.RoomType == RoomType.LavaRank)
                {
                    Android2Unity.instance.AppLog_UmengReport("Combat_Norm_Revive");
                    Android2Unity.instance.FirebaseLogEvent("BattleRevive_Ads");
                }

                // Uses one revive from the room allowance that WndNewWait sets to 3.
                LaunchManager.instance.gameRoomCanReviveForAdsNum--;

                if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
                {
                    // Repeats the OnEnable check and +2 cap so the player comes back as the hero
                    // that was offered.
                    if (_currTempIndex <= 30)
                    {
                        int _modelID = PlayerCtrl.LocalPlayerInstance.ppData.ModelId;
                        if (_modelID < BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
                        {
                            CommonFunction.SetObjActive(heroPanel, true);

                            _modelID += 2;
                            if (_modelID > BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
                                _modelID = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;

                            ModelData modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_modelID);
                            if (modelData != null)
                            {
                                // The new model is written to the player data and, when in a room,
                                // stored in the room under "ID_" plus the player ID before
                                // RebornPlayer runs.
                                PlayerCtrl.LocalPlayerInstance.ppData.ModelId = _modelID;
                                string jsstr = JsonUtilityPlus.ToStringForJS(PlayerCtrl.LocalPlayerInstance.ppData.ToJson());
                                if (Photon.Pun.PhotonNetwork.CurrentRoom != null)
                                {
                                    Photon.Pun.PhotonNetwork.CurrentRoom.SetJson("ID_" + PlayerCtrl.LocalPlayerInstance.ppData.PlayerID, jsstr);
                                }
                                (GameModeManager.Instance.GameMode as GameMode_WarlockInfinity).RebornPlayer(PlayerCtrl.LocalPlayerInstance);
                            }
                            else
                            {
                                PlayerCtrl.LocalPlayerInstance.Reborn();
                            }
                        }
                        else
                        {
                            PlayerCtrl.LocalPlayerInstance.Reborn();
                        }
                    }
                    else
                    {
                        PlayerCtrl.LocalPlayerInstance.Reborn();
                    }
                }
                else
                {
                    PlayerCtrl.LocalPlayerInstance.Reborn();
                }


                gameObject.SetActive(false);

                // A LavaRank battle resumes only after the revive and the hiding of this panel.
                if (GameDataManager.RoomType == RoomType.LavaRank)
                {
                    (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GameContinue();
                }
            });
        }
    }

    /// <summary>
    /// Revives with a card instead of an ad: spends one card, stops the countdown and hides the
    /// panel, with no logging and no hero change; it does nothing when no cards remain.
    /// </summary>
    void OnRebornForCard(GameObject go)
    {
        if (GameDataManager.GameDataReviveCardNum > 0)
        {
            MyGameManager.Instance.LookAds = true;
            GameDataManager.GameDataReviveCardNum--;
            PlayerCtrl.LocalPlayerInstance.Reborn();
            TimerSystem.Inst.Remove(_timer);
            gameObject.SetActive(false);
        }
    }

    void Exit(GameObject go)
    {
        gameObject.SetActive(false);
        ExitToMainUI();
    }

    /// <summary>
    /// Endless rooms just end the game. LavaRank first marks the local player dead, then ends the
    /// game, then computes ranks in that order. Other room types do nothing here.
    /// </summary>
    void ExitToMainUI()
    {
        if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
        {
            GameModeManager.Instance.GameMode.GameOver();
        }
        else if (GameDataManager.RoomType == RoomType.LavaRank)
        {
            PlayerPrivateData data = RoomDataManager.instance.GetPlayerDataByPlayerId(PlayerCtrl.LocalPlayerInstance.OwnerID);
            (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).PlayerMustDie(data);
            (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GameOver();
            (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).CalculateRank();
        }
    }
}
