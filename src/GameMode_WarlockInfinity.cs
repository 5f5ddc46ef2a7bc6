/*
 * Runs an endless warlock mode. The countdown is skipped, and a long-lived timer drives DropLand
 * and an elapsed-time clock every second, while RpcLogic cycles through the drop plans by sending
 * warnings and then dropping areas. When the local player dies, the reborn window opens if revives
 * remain; otherwise the game ends. A dead AI either calls Reborn or, after a second, is replaced
 * on a random ground by a robot whose level rises with each replacement. GameOver ranks everyone
 * once, shows the finish panel and leaves the room after a timer.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMode_WarlockInfinity : GameMode_WarlockBattle
{
    /// <summary>
    /// Seconds shown on the elapsed-time clock, advanced by ShowTime.
    /// </summary>
    private int _gameSecond = 0;
    /// <summary>
    /// Grows by 2 each time an AI is replaced rather than reborn, which raises the level of later
    /// replacements.
    /// </summary>
    public int AiAddLevel = 0;
    protected override void PlayerDie(string playerId)
    {
        if (_modeState == ModeState.End)
        {
            return;
        }
        var tempPP = RoomDataManager.instance.GetPlayerDataByPlayerId(playerId, false);
        if (tempPP != null)
        {
            if (tempPP.BaseCtrl == PlayerCtrl.LocalPlayerInstance)
            {
                //如果复活次数大于0，允许选择在场内地块浮空复活
                if (GameDataManager.GameDataReviveCardNum > 0 || LaunchManager.instance.gameRoomCanReviveForAdsNum > 0)
                {
                    MyGameMgr_Extensions_Normal.instance.WndReborn.gameObject.SetActive(true);
                }
                else
                {
                    GameOver();
                }
            }
            else
            {
                PlayerCtrl ai = tempPP.BaseCtrl as PlayerCtrl;
                ai.SkillComponent.Dead();
                // An AI is reborn when the roll is 80 or higher and it has been reborn fewer than
                // two times; otherwise it is replaced.
                if (RandomTool.Range(0, 100) >= 80 && ai.RebornTimes < 2)
                {
                    ai.Reborn();
                }
                else
                {

                    RefNewRank tarRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);
                    AiAddLevel += 2;
                    // The level is ceil(rank itemId / 10) plus AiAddLevel, capped at 45. For
                    // example, itemId 23 with AiAddLevel 2 gives 3 + 2 = 5.
                    int rankLevel = Mathf.Min(Mathf.CeilToInt(tarRank.itemId / 10f) + AiAddLevel, 45);
                    GameModeManager.Instance.StartCoroutine(DelayDestroy(ai, rankLevel));

                }

            }
        }
    }

    protected override void RpcLogic()
    {
        // Four ticks before the drop, both warnings are sent for the current plan index, Down and
        // then Normal.
        if (_dropClockTime == _dropTime - 4)
        {
            LaunchManager.instance.photonView.RPC("RPC_ShowWarning", RpcTarget.All, (int)LavaState.Down, _planIndex);
        }
        if (_dropClockTime == _dropTime - 4)
        {
            LaunchManager.instance.photonView.RPC("RPC_ShowWarning", RpcTarget.All, (int)LavaState.Normal, _planIndex);
        }
        if (_dropClockTime == _dropTime - 1)
        {
            MyGameManager.Instance.photonView.RPC("DropArea", RpcTarget.All, (int)LavaState.Normal, _planIndex);
        }
        // At or past the drop time, the plan's areas go Down, the index is stored on the room, and
        // the plan advances and wraps to 0. With 3 plans, index 2 becomes 0.
        if (_dropClockTime >= _dropTime)
        {
            MyGameManager.Instance.photonView.RPC("DropArea", RpcTarget.All, (int)LavaState.Down, _planIndex);
            RoomDataExtensions.SetCurAreaIndex(PhotonNetwork.CurrentRoom, _planIndex);
            _planIndex++;
            if (_planIndex >= _planStrs.Length)
            {
                _planIndex = 0;
            }
        }
    }
    IEnumerator DelayDestroy(CharacterBaseCtrl ctrl, int rankLevel)
    {
        yield return new WaitForSeconds(1.0f);

        // Reborn grounds are preferred; the next save plan is used when no reborn ground is
        // available.
        List<LavaGround> grounds = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetRebornPlan();
        if (grounds.Count == 0)
        {
            grounds = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetNextSavePlan();
        }
        // Random.Range with ints excludes the upper bound, so every index of grounds can be
        // chosen.
        LavaGround tarGround = grounds[Random.Range(0, grounds.Count)];
        LaunchManager.instance.CreateRobotByModelId(rankLevel, new Vector3(tarGround.Vec.position.x, 0, tarGround.Vec.position.z));
        RoomDataManager.instance.RemoveGamePlayer(ctrl);
        PhotonNetwork.Destroy(ctrl.gameObject);
    }
    public void RebornPlayer(CharacterBaseCtrl ctrl)
    {
        GameModeManager.Instance.StartCoroutine(DelayDestroy(ctrl));
    }

    public IEnumerator DelayDestroy(CharacterBaseCtrl ctrl)
    {
        // The id is read first because ctrl's object is destroyed before the new player is
        // created.
        string _playerId = ctrl.ppData.PlayerID;
        RoomDataManager.instance.RemoveGamePlayer(ctrl);
        Object.Destroy(PlayerButtonEventReg.instance.gameObject);
        PhotonNetwork.Destroy(ctrl.gameObject);
        yield return new WaitForSeconds(1.0f);
        List<LavaGround> grounds = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetRebornPlan();
        if (grounds.Count == 0)
        {
            grounds = (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).GetNextSavePlan();
        }
        LavaGround tarGround = grounds[Random.Range(0, grounds.Count)];
        // The player is recreated under the same id at the ground's x and z, with y set to 0.
        MyGameManager.Instance.CreateNewOne(_playerId, new Vector3(tarGround.Vec.position.x, 0, tarGround.Vec.position.z));
    }
    protected override void StartCountDown()
    {
        //开始倒计时
        if (PhotonNetwork.IsMasterClient)
        {
            // Only the master, and only before the mode has started, tells every client that the
            // countdown is over, so this mode goes straight to CountDownOver.
            if (_modeState == ModeState.None)
            {
                LaunchManager.instance.photonView.RPC("RPC_CountDownOver", RpcTarget.All);
            }
        }
    }
    public override void GameOver()
    {
        if (!MyGameManager.Instance._notLeaveRoom)
        {
            // Ranking and timer removal run only once; later calls still refresh the finish UI.
            if (_modeState != ModeState.End)
            {
                _modeState = ModeState.End;
                NotifyModeState();
                TimerSystem.Inst.Remove(_gameTime);
                CalculateRank();
            }
            //清除名字数据

            BaseRefDataSingleton<RefRandomNameList>.Instance.Reset();
            MyGameManager.Instance.countDownText.gameObject.SetActive(false);

            MyGameMgr_Extensions_Normal.instance.WndReborn.gameObject.SetActive(false);
            MyGameManager.Instance.FinishObj.SetActive(true);
            TimerSystem.Inst.RemoveAllModeList();
            CommonFunction.SetText(MyGameManager.Instance.FinishTxt, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101011));

        }
     
    }
    public override void Init()
    {
        base.Init();
        // Allows three ad-based revives per room; PlayerDie checks this count.
        LaunchManager.instance.gameRoomCanReviveForAdsNum = 3;
    }

    protected override void InitShow()
    {
        MyGameManager.Instance.timeText.text = 0.ToString("D2") + ":" + 0.ToString("D2");
    }
    protected override void GameStart(object[] data)
    {
        base.GameStart(data);
        // Shows ModeTime as minutes:seconds, so 125 becomes 02:05.
        MyGameManager.Instance.timeText.text = (ModeTime / 60).ToString("D2") + ":" + (ModeTime % 60).ToString("D2");
    }

    protected override void CountDownOver()
    {
        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.GetComponent<GraphicRaycaster>().enabled = true;
        }
        TimerSystem.Inst.Remove(_countDownTimer);
        _modeState = ModeState.Start;
        NotifyModeState();
        // A lifetime of 9999000 with an interval of 1000 keeps the timer ticking through the
        // match. Each tick runs DropLand and, once added below, ShowTime; expiry calls GameOver.
        _gameTime = new TimerSystem.Timer()
        {
            lifeTime = 9999000,
            interval = 1000,
            intervalCallback = DropLand,
            callback = GameOver
        };
        TimerSystem.Inst.AddTimer(_gameTime);
        MyGameManager.Instance.ReadyTxt.gameObject.SetActive(false);
        MyGameManager.Instance.countDownText.gameObject.SetActive(false);
        _gameTime.intervalCallback += ShowTime;
    }

    protected void ShowTime(int delta)
    {
        _gameSecond++;
        // For example, 75 seconds shows 01:15.
        MyGameManager.Instance.timeText.text = (_gameSecond / 60).ToString("D2") + ":" + (_gameSecond % 60).ToString("D2");
    }

    public override void CalculateRank()
    {
        LaunchManager.instance.allPlayerDataList.Clear();
        var allPlayDatalist = RoomDataManager.instance.getSortedPlayPrivateDataList();
        int currRank = 0;
        // Every entry gets a rank in sorted order, but only real players are kept in
        // allPlayerDataList.
        foreach (var playData in allPlayDatalist)
        {
            currRank++;
            playData.Rank = currRank;
            if (playData.BaseCtrl.characterType == CharacterTypeEnum.Player)
            {
                LaunchManager.instance.allPlayerDataList.Add(playData);
                continue;
            }
        }
        LaunchManager.instance.SetGameOverDelegate();

        TimerSystem.Inst.AddTimer(1000, MyGameManager.Instance.LeaveRoom);
    }
}
