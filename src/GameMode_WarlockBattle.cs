/*
 * Runs the lava arena battle, where the floor is a set of drop areas and each plan string marks
 * which areas stay up ('1') and which sink ('0') in one round. Init picks the plan table by room
 * type, wires the notify handlers and the scene, sizes the AI data to the room and starts a
 * one-second countdown that the master client drives through a room property. When the countdown
 * ends, CountDownOver starts the game timer, whose ticks run DropLand. DropLand spawns buff areas,
 * and on the master it sends timed RPCs that first warn of the next plan and then apply it. Deaths
 * are ranked as they arrive, and GameOver and CalculateRank publish the final list.
 */
using DG.Tweening;
using Photon.Pun;
using System;
using System.Collections.Generic;
using static TimerSystem;
using UnityEngine;
using UnityEngine.UI;

public class GameMode_WarlockBattle : GameModeBasic
{
    /// <summary>
    /// Static and shared by every instance. Init replaces it for the LavaRankDeadFight, LavaRank
    /// and LaveSeason room types, and GameStart then copies the reference into _planStrs. Character
    /// i of a plan applies to DropAreaList[i], so each string needs at least one character per drop
    /// area.
    /// </summary>
    public static string[] planList = new string[]
{
        "0000110001111001111111111111111111111111111111111111111111111",
        "0000010000011000001111100011111111111111111111111111111111111",
        "0000010000011000001111100011111100011111000111110011111011111",
        "0000010000011000001111100011111100011111000111000011000010000",
        "0000010000011000001111100011111100000011000000000000000000000",
        "0000000000000000000001100000011100000011000000000000000000000"
};

    public static readonly int MinHeight = -8;

    public static readonly float NormalHeight = -6.05f;

    /// <summary>
    /// Index into planList used by GetNextSavePlan and GetRebornPlan, separate from _planIndex,
    /// which drives the drops.
    /// </summary>
    protected int _rdPlan;

    protected int[] _plans;

    protected string[] _planStrs;

    protected int _maxPlayer;

    /// <summary>
    /// One row of nine AI levels per band of PlayerMaxModelId; ChooseAILevel picks the row and
    /// GetAI hands its entries out in order.
    /// </summary>
    public List<int>[] AIListArr;

    private List<int> _curAILevels;

    private int _curAIIndex;

    /// <summary>
    /// Game-timer ticks since the last sink: DropLand increments it and DropArea resets it to 0
    /// when a Down drop is applied.
    /// </summary>
    protected int _dropClockTime;

    protected int ModeTime;

    /// <summary>
    /// Ticks per sink cycle. With 14, the warnings go out at tick 10, the rise at tick 13 and the
    /// sink at tick 14.
    /// </summary>
    protected int _dropTime;

    /// <summary>
    /// Selects which plan string the next RPCs send. Only the master resets and advances it, and it
    /// clamps at the last plan.
    /// </summary>
    protected int _planIndex;

    protected int _localIndex;

    protected WarLockScene _warlockScene;

    protected TimerSystem.Timer _countDownTimer;

    private int CountDownSecond;

    /// <summary>
    /// Players already dead, keyed by player id; its count drives both the ranks and the alive
    /// counter.
    /// </summary>
    public Dictionary<string, PlayerPrivateData> allDeathDataList;

    /// <summary>
    /// Drop areas that currently carry a buff, keyed by AreaId; each entry occupies one of the four
    /// buff slots until it is deleted.
    /// </summary>
    public Dictionary<int, LavaGround> allBuffDataList;

    private List<string> _disConnectList;

    private SyncState _syncState;

    public int DropClockTime
    {
        get
        {
            return this._dropClockTime;
        }
    }

    /// <summary>
    /// Flags recording which warning and area RPCs this client has applied; Init clears them with
    /// default(SyncState).
    /// </summary>
    public struct SyncState
    {
        public bool ShowUIWarning;

        public bool ShowAreaWarning;

        public bool AreaDown;

        public bool AreaUp;

        public void Reset()
        {
            ShowUIWarning = false;
            AreaDown = false;
            AreaUp = false;
            ShowAreaWarning = false;
        }
    }

    /// <summary>
    /// Defaults before Init: ten players, eight AI level rows, a mode time of 60 that InitShow
    /// later replaces, and a 14-tick drop cycle.
    /// </summary>
    public GameMode_WarlockBattle()
        : base()
    {
        this._maxPlayer = 10;
        this.AIListArr = new List<int>[8];
        this.AIListArr[0] = new List<int>
{
        1,
        1,
        1,
        1,
        1,
        1,
        1,
        2,
        2
};
        this.AIListArr[1] = new List<int>
{
        1,
        1,
        1,
        1,
        1,
        2,
        2,
        2,
        2
};
        this.AIListArr[2] = new List<int>
{
        1,
        1,
        1,
        2,
        2,
        2,
        2,
        3,
        3
};
        this.AIListArr[3] = new List<int>
{
        2,
        2,
        2,
        2,
        2,
        3,
        3,
        3,
        3
};
        this.AIListArr[4] = new List<int>
{
        2,
        2,
        2,
        2,
        2,
        3,
        3,
        4,
        4
};
        this.AIListArr[5] = new List<int>
{
        3,
        3,
        3,
        3,
        3,
        4,
        4,
        4,
        4
};
        this.AIListArr[6] = new List<int>
{
        4,
        4,
        4,
        4,
        4,
        4,
        4,
        5,
        5
};
        this.AIListArr[7] = new List<int>
{
        4,
        4,
        4,
        4,
        4,
        5,
        5,
        5,
        5
};
        this.ModeTime = 60;
        this._dropTime = 14;
        this.allDeathDataList = new Dictionary<string, PlayerPrivateData>();
        this.allBuffDataList = new Dictionary<int, LavaGround>();
    }

    /// <summary>
    /// The order of these steps matters. planList must be chosen before GameStart copies it,
    /// AddNotify must fetch _warlockScene before GameStart loops over its drop areas, and
    /// _maxPlayer must come from the room before CreateAIWponDt sizes its array. base.Init here is
    /// GameModeBasic's, which seeds the block lists.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (GameDataManager.RoomType == RoomType.LavaRankDeadFight)
        {
            GameMode_WarlockBattle.planList = new string[]
{
                "1000111001101101100011110000011100000111100011011011001110001",
                "0001100101101010001011111011011100010111110010100000101100011",
                "0000001110001110100111011000000111001110110011101001110000000",
                "0000001111001111100110011001100011001100110011111001111000000",
                "0101011111101010101110011101000001011100111010101011111101010",
                "0111000110000010001101101111111111111011011000100000110001110"
};
        }
        else if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LaveSeason)
        {
            GameMode_WarlockBattle.planList = new string[]
{
                "0000110001111001111111111111111111111111111111111111111111111",
                "0000010000011000001111100011111111111111111111111111111111111",
                "0000010000011000001111100011111100011111000111110011111011111",
                "0000010000011000001111100011111100011111000111000011000010000",
                 "0000010000011000001111100011111100000011000000000000000000000",
                 "0000000000000000000001100000011100000011000000000000000000000"
};
        }
        this._disConnectList = new List<string>();
        this.allBuffDataList.Clear();
        this.AddNotify();
        this._maxPlayer = PhotonNetwork.CurrentRoom.MaxPlayers;
        this._syncState = default(SyncState);
        this.CreateAIWponDt();
        this.GameStart(null);
        if (MyGameManager.Instance.HandGuide != null && GameDataManager.RoomType == RoomType.LavaRank)
        {
            MyGameManager.Instance.HandGuide.SetActive(true);
        }
        this.ChooseAILevel();
        this.InitShow();
    }

    /// <summary>
    /// Hands out the chosen row's levels one per call. Once all nine have been used, or before
    /// ChooseAILevel has run, it returns 1.
    /// </summary>
    public virtual int GetAI()
    {
        int result = 1;
        if (this._curAILevels != null && this._curAIIndex < this._curAILevels.Count)
        {
            result = this._curAILevels[this._curAIIndex];
            this._curAIIndex++;
        }
        return result;
    }

    /// <summary>
    /// Each band of five model ids maps to one of rows 0 to 6, and ids 36 through 50 map to row 7;
    /// any other id, including 0, falls back to row 0. For example, PlayerMaxModelId 12 picks row
    /// 2, so successive GetAI calls yield 1, 1, 1, 2, 2, 2, 2, 3, 3.
    /// </summary>
    protected virtual void ChooseAILevel()
    {
        this._curAIIndex = 0;
        int index = 0;
        if (GameDataManager.PlayerMaxModelId >= 1 && GameDataManager.PlayerMaxModelId <= 5)
        {
            index = 0;
        }
        else if (GameDataManager.PlayerMaxModelId >= 6 && GameDataManager.PlayerMaxModelId <= 10)
        {
            index = 1;
        }
        else if (GameDataManager.PlayerMaxModelId >= 11 && GameDataManager.PlayerMaxModelId <= 15)
        {
            index = 2;
        }
        else if (GameDataManager.PlayerMaxModelId >= 16 && GameDataManager.PlayerMaxModelId <= 20)
        {
            index = 3;
        }
        else if (GameDataManager.PlayerMaxModelId >= 21 && GameDataManager.PlayerMaxModelId <= 25)
        {
            index = 4;
        }
        else if (GameDataManager.PlayerMaxModelId >= 26 && GameDataManager.PlayerMaxModelId <= 30)
        {
            index = 5;
        }
        else if (GameDataManager.PlayerMaxModelId >= 31 && GameDataManager.PlayerMaxModelId <= 35)
        {
            index = 6;
        }
        else if (GameDataManager.PlayerMaxModelId >= 36 && GameDataManager.PlayerMaxModelId <= 50)
        {
            index = 7;
        }
        this._curAILevels = this.AIListArr[index];
    }

    /// <summary>
    /// Registers this mode's handlers on the shared notify hub and looks up the WarLockScene
    /// component; GameStart, ShowWarning, DropLand and DropArea all read that scene.
    /// </summary>
    protected virtual void AddNotify()
    {
        this._notify.add(402, CheckPlanIndexByMaster);
        this._notify.add<string>((ushort)MessageType.OnPlayerDeath, PlayerDie);
        this._notify.add<int, int>(LavaModeEventCommand.SpawnDropArea, DropArea);
        this._notify.add<int, int>(LavaModeEventCommand.ShowWarning, ShowWarning);
        this._notify.add(LavaModeEventCommand.CountDownOver, CountDownOver);
        this._notify.add<string>(410, GetDisconnectList);
        this._warlockScene = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>();
    }

    /// <summary>
    /// Runs after GameStart, so the mode time of 60000 is in place before CountDownOver turns it
    /// into a game-timer lifetime of 60,000,000 ms.
    /// </summary>
    protected virtual void InitShow()
    {
        ModeTime = 60000;
        MyGameManager.Instance.GetAliveCountText().text = _maxPlayer.ToString();
    }

    /// <summary>
    /// Draws one weapon index per AI slot, giving maxPlayer - 1 slots. All but the last two slots
    /// draw from 0 up to, but not including, the current rank's itemId + 2 when that bound fits the
    /// weapon table; the last two slots, or every slot when the bound does not fit, draw from the
    /// whole table. With 10 players and itemId 3, slots 1 to 7 get an index from 0 to 4 and slots 8
    /// and 9 get any index.
    /// </summary>
    protected void CreateAIWponDt()
    {
        this.AiWponIndexArr = new int[this._maxPlayer - 1];
        RefNewRank currRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);
        for (int i = 1; i <= this._maxPlayer - 1; i++)
        {
            if (i <= this._maxPlayer - 1 - 2 && currRank.itemId + 2 <= BaseRefDataSingleton<RefWeaponList>.Instance.refList.Count)
            {
                this.AiWponIndexArr[i - 1] = UnityEngine.Random.Range(0, currRank.itemId + 2);
            }
            else
            {
                this.AiWponIndexArr[i - 1] = UnityEngine.Random.Range(0, BaseRefDataSingleton<RefWeaponList>.Instance.refList.Count);
            }
        }
    }

    /// <summary>
    /// Consumes one AiWponIndexArr entry per call, so calling it more than maxPlayer - 1 times
    /// throws IndexOutOfRangeException.
    /// </summary>
    public virtual int GetAiWpon()
    {
        int num = this.AiWponIndexArr[this.AIWponIndex++];
        return 2;
    }

    /// <summary>
    /// Resets match timing, hides every drop area's fire and red ground effects, shows the
    /// countdown's starting value read from the room, and points _planStrs at the current plan
    /// table before the countdown timer starts.
    /// </summary>
    protected override void GameStart(object[] data)
    {
        LaunchManager.instance.GameTime = 0f;
        LaunchManager.instance.GameDurationTimes = 0;
        for (int i = 0; i < _warlockScene.DropAreaList.Count; i++)
        {
            LavaGround lavaGround = _warlockScene.DropAreaList[i];
            lavaGround.FxGround.SetActive(false);
            lavaGround.RedGround.SetActive(false);
        }
        this.CountDownSecond = PhotonNetwork.CurrentRoom.GetStartCountDown();
        MyGameManager.Instance.countDownText.gameObject.SetActive(true);
        MyGameManager.Instance.countDownText.text = this.CountDownSecond.ToString();
        MyGameManager.Instance.countDownText.GetComponent<EasyTween>().OpenObjectAnimation();
        string[] array = planList[PhotonNetwork.CurrentRoom.GetRoomLavaPlan()].Split(',');
        this._planStrs = planList;
        // Only the master owns _planIndex, because RpcLogic sends it to everyone.
        if (PhotonNetwork.IsMasterClient)
        {
            _planIndex = 0;
        }
        if (_modeState == ModeState.Ready && PlayerButtonEventReg.instance != null)
        {
            GraphicRaycaster component = PlayerButtonEventReg.instance.GetComponent<GraphicRaycaster>();
            component.enabled = true;
        }
        this.StartCountDown();
    }

    /// <summary>
    /// Records each disconnected id once; repeated ids are ignored.
    /// </summary>
    private void GetDisconnectList(string id)
    {
        if (!this._disConnectList.Contains(id))
        {
            this._disConnectList.Add(id);
        }
    }

    private void KillDisConnect()
    {
        if (PhotonNetwork.IsMasterClient)
        {
            for (int i = this._disConnectList.Count, j = 0; j < i; j++)
            {
                string playerId = this._disConnectList[j];
                PlayerPrivateData playerDataByPlayerId = RoomDataManager.instance.GetPlayerDataByPlayerId(playerId, false);
            }
        }
    }

    /// <summary>
    /// Calls ShowCounDownTxt every 1000 ms. The lifetime adds 100 spare seconds (a count of 5 gives
    /// 105,000 ms) so the timer outlives the count, and CountDownOver removes it.
    /// </summary>
    protected virtual void StartCountDown()
    {
        this._countDownTimer = new TimerSystem.Timer();
        this._countDownTimer.lifeTime = (this.CountDownSecond + 100) * 1000;
        this._countDownTimer.interval = 1000;
        this._countDownTimer.intervalCallback = new Callback<int>(this.ShowCounDownTxt);
        TimerSystem.Inst.AddTimer(this._countDownTimer);
    }

    /// <summary>
    /// The master decrements the count and publishes it as a room property, while other clients
    /// read that property, so every display follows the master's clock. Digits appear only when the
    /// count is 5 or less.
    /// </summary>
    private void ShowCounDownTxt(int delta)
    {
        if (PhotonNetwork.IsMasterClient)
        {
            PhotonNetwork.CurrentRoom.SetStartCountDown(--this.CountDownSecond);
        }
        else
        {
            this.CountDownSecond = PhotonNetwork.CurrentRoom.GetStartCountDown();
        }
        if (!MyGameManager.Instance.countDownText.gameObject.activeSelf)
        {
            MyGameManager.Instance.countDownText.gameObject.SetActive(true);
        }
        if (this.CountDownSecond <= 5)
        {
            MyGameManager.Instance.countDownText.text = this.CountDownSecond.ToString();
            MyGameManager.Instance.countDownText.GetComponent<EasyTween>().OpenObjectAnimation();
        }
        // Only the master ends the countdown, by sending one RPC to all clients.
        if (PhotonNetwork.IsMasterClient && this.CountDownSecond == 0 && this._modeState == ModeState.Ready)
        {
            LaunchManager.instance.photonView.RPC("RPC_CountDownOver", RpcTarget.All);
        }
    }

    /// <summary>
    /// Switches to Start and replaces the countdown timer with the game timer, which calls DropLand
    /// every 1000 ms over a lifetime of ModeTime * 1000 ms. The "GO!" text and the ready text are
    /// hidden one second later.
    /// </summary>
    protected virtual void CountDownOver()
    {
        TimerSystem.Inst.Remove(this._countDownTimer);
        this._modeState = ModeState.Start;
        this.NotifyModeState();
        this._gameTime = new TimerSystem.Timer();
        this._gameTime.lifeTime = this.ModeTime * 1000;
        this._gameTime.interval = 1000;
        this._gameTime.intervalCallback = new Callback<int>(this.DropLand);
        TimerSystem.Inst.AddTimer(this._gameTime);
        MyGameManager.Instance.countDownText.text = "GO!";
        TimerSystem.Inst.AddTimer(1000, delegate
        {
            MyGameManager.Instance.ReadyTxt.gameObject.SetActive(false);
            MyGameManager.Instance.countDownText.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// A Down warning only sets the UI flag. A Normal warning shows the fire effect, lowered to y =
    /// -0.4, on each area that the plan marks '1' but that is not currently Normal, which are the
    /// areas about to rise.
    /// </summary>
    private void ShowWarning(int lavaStateInt, int planIndex)
    {
        if (lavaStateInt == (int)LavaState.Down)
        {
            this._syncState.ShowUIWarning = true;
        }
        else if (lavaStateInt == (int)LavaState.Normal)
        {
            this._syncState.ShowAreaWarning = true;
            string text = this._planStrs[planIndex];
            char[] array = text.ToCharArray();
            for (int i = 0; i < this._warlockScene.DropAreaList.Count; i++)
            {
                if (array[i] == '1')
                {
                    LavaGround lavaGround = this._warlockScene.DropAreaList[i];
                    if (lavaGround.State != LavaState.Normal)
                    {
                        GameObject fxGround = this._warlockScene.DropAreaList[i].FxGround;
                        fxGround.SetActive(true);
                        Vector3 position = fxGround.transform.position;
                        position.y = -0.4f;
                        fxGround.transform.position = position;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs once per game-timer tick on every client. It shows a bubble near the local player every
    /// third tick, refills buffs every fifth tick and updates the countdown label; only the master
    /// broadcasts the remaining time and runs RpcLogic.
    /// </summary>
    protected void DropLand(int delta)
    {
        _dropClockTime++;
        if (this._dropClockTime % 3 == 0)
        {
            this._warlockScene.ShowBubbleNear(PlayerCtrl.LocalPlayerInstance.transform, 1);
        }
        if (this._dropClockTime % 5 == 0)
        {
            // There are four buff slots. A slot is refilled only if no tracked buff area reports
            // that slot index, and the new buff goes to a random Normal area that does not already
            // hold a buff.
            for (int i = 0; i < 4; i++)
            {
                bool slotTaken = false;
                using (Dictionary<int, LavaGround>.Enumerator enumerator = this.allBuffDataList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current.Value.GetCurrIndex() == i)
                        {
                            slotTaken = true;
                            break;
                        }
                    }
                }
                if (!slotTaken)
                {
                    List<LavaGround> dropAreaList = this._warlockScene.DropAreaList;
                    List<LavaGround> list = new List<LavaGround>();
                    foreach (LavaGround lavaGround in dropAreaList)
                    {
                        if (lavaGround.State == LavaState.Normal)
                        {
                            if (!list.Contains(lavaGround))
                            {
                                list.Add(lavaGround);
                            }
                        }
                    }
                    int pick = CommonFunction.RandomNum(list.Count);
                    LavaGround buffGround = list[pick];
                    list.Remove(buffGround);
                    if (!this.allBuffDataList.ContainsKey(buffGround.AreaId))
                    {
                        this.allBuffDataList.Add(buffGround.AreaId, buffGround);
                        buffGround.CreateBuffObjNew(i);
                    }
                }
            }
        }
        // Seconds left before the next sink, floored at 0: with _dropTime 14 and a clock of 10,
        // the label shows 4.
        int val = Mathf.Max(0, this._dropTime - this._dropClockTime);
        MyGameManager.Instance.GetWarlockTimeText().text = "塌陷:" + val;
        if (PhotonNetwork.IsMasterClient)
        {
            LaunchManager.instance.photonView.RPC("RPC____UpdateTime", RpcTarget.All, new object[1]
            {
                val
            });
            this.RpcLogic();
        }
    }

    /// <summary>
    /// Frees the area's buff slot but leaves its effect object in place.
    /// </summary>
    public void DeleteFxBuff(int aredId)
    {
        if (this.allBuffDataList.ContainsKey(aredId))
        {
            this.allBuffDataList.Remove(aredId);
        }
    }

    /// <summary>
    /// Frees the area's buff slot and also destroys its buff effect object.
    /// </summary>
    public void DeleteFxBuffByTriggerEnter(int aredId)
    {
        if (this.allBuffDataList.ContainsKey(aredId))
        {
            LavaGround lavaGround = this.allBuffDataList[aredId];
            this.allBuffDataList.Remove(aredId);
            UnityEngine.Object.Destroy(lavaGround.objBuffFx);
        }
    }

    /// <summary>
    /// Master-side schedule for one cycle, keyed to _dropClockTime. At _dropTime - 4 both warnings
    /// go out, at _dropTime - 1 the marked areas rise, and from _dropTime on the unmarked areas
    /// sink. The sink also stores the plan index in the room and moves to the next plan, staying on
    /// the last one once it is reached.
    /// </summary>
    protected virtual void RpcLogic()
    {
        if (this._dropClockTime == this._dropTime - 4)
        {
            LaunchManager.instance.photonView.RPC("RPC_ShowWarning", RpcTarget.All, new object[]
            {
                (int)LavaState.Down,
                this._planIndex
            });
        }
        if (this._dropClockTime == this._dropTime - 4)
        {
            LaunchManager.instance.photonView.RPC("RPC_ShowWarning", RpcTarget.All, new object[]
            {
                (int)LavaState.Normal,
                this._planIndex
            });
        }
        if (this._dropClockTime == this._dropTime - 1)
        {
            MyGameManager.Instance.photonView.RPC("DropArea", RpcTarget.All, new object[]
            {
                (int)LavaState.Normal,
                this._planIndex
            });
        }
        if (this._dropClockTime >= this._dropTime)
        {
            MyGameManager.Instance.photonView.RPC("DropArea", RpcTarget.All, new object[]
            {
                (int)LavaState.Down,
                this._planIndex
            });
            PhotonNetwork.CurrentRoom.SetCurAreaIndex(this._planIndex);
            this._planIndex++;
            if (this._planIndex >= this._planStrs.Length)
            {
                this._planIndex = this._planStrs.Length - 1;
            }
        }
    }

    /// <summary>
    /// Deaths after End are ignored. When the local player dies in LavaRank with revive ads left,
    /// the mode pauses and opens the reborn window unless the "reborn" A/B value is set; in every
    /// other case a local death ends the game at once. Other players' deaths are recorded and may
    /// end the game.
    /// </summary>
    protected virtual void PlayerDie(string playerId)
    {
        if (_modeState == ModeState.End)
        {
            return;
        }
        PlayerPrivateData playerDataByPlayerId = RoomDataManager.instance.GetPlayerDataByPlayerId(playerId, false);
        if (playerDataByPlayerId != null)
        {
            if (playerDataByPlayerId.PlayerID == GameDataManager.PlayerID)
            {
                if (GameDataManager.RoomType == RoomType.LavaRank && LaunchManager.instance.gameRoomCanReviveForAdsNum > 0)
                {
                    if (!CommonFunction.GetABTestValue("reborn"))
                    {
                        this._modeState = ModeState.Pause;
                        this.NotifyModeState();
                        MyGameMgr_Extensions_Normal.instance.WndReborn.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.PlayerMustDie(playerDataByPlayerId, false);
                        this.GameOver();
                        this.CalculateRank();
                    }
                }
                else
                {
                    this.PlayerMustDie(playerDataByPlayerId, false);
                    this.GameOver();
                    this.CalculateRank();
                }
            }
            else
            {
                this.PlayerMustDie(playerDataByPlayerId, true);
            }
        }
    }

    /// <summary>
    /// Resumes after the reborn window by returning to Start and notifying listeners.
    /// </summary>
    public void GameContinue()
    {
        this._modeState = ModeState.Start;
        this.NotifyModeState();
    }

    /// <summary>
    /// Assigns a rank only on a player's first death, as _maxPlayer minus the deaths so far; in a
    /// 10-player room the first death gets rank 10 and the second gets 9. The local player's death
    /// stops all sounds, plays shot 5 and returns without checking for game over.
    /// </summary>
    public void PlayerMustDie(PlayerPrivateData data, bool needCheckOver = false)
    {
        string playerID = data.PlayerID;
        if (!this.allDeathDataList.ContainsKey(playerID))
        {
            data.Rank = this._maxPlayer - this.allDeathDataList.Count;
            this.allDeathDataList.Add(playerID, data);
        }
        if (PhotonNetwork.IsMasterClient && this._modeState != ModeState.End)
        {
            MyGameManager.Instance.GetAliveCountText().text = (this._maxPlayer - this.allDeathDataList.Count).ToString();
        } else
        {
            MyGameManager.Instance.GetAliveCountText().text = (this._maxPlayer - this.allDeathDataList.Count).ToString();
        }
        if (data.PlayerID == GameDataManager.PlayerID)
        {
            MgrMusic.Instance.SoundAllPause();
            MgrMusic.Instance.SoundPlayShot(5, 1.0f);
            return;
        }
        if (needCheckOver)
        {
            this.CheckGameOver();
        }
    }

    /// <summary>
    /// Ends the game once at most one player is left alive, but only after the local player's
    /// rebirth is over and while the mode is in Start. A still-living local player takes the
    /// remaining rank: with 10 players and 9 deaths, that is 10 - 9 = 1.
    /// </summary>
    public void CheckGameOver()
    {
        if (PlayerCtrl.LocalPlayerInstance.RebornIsOver && this._modeState == ModeState.Start)
        {
            if (this.allDeathDataList.Count >= this._maxPlayer - 1)
            {
                string ownerID = PlayerCtrl.LocalPlayerInstance.ppData.PlayerID;
                if (!this.allDeathDataList.ContainsKey(ownerID))
                {
                    PlayerCtrl.LocalPlayerInstance.ppData.Rank = this._maxPlayer - this.allDeathDataList.Count;
                    this.allDeathDataList.Add(ownerID, PlayerCtrl.LocalPlayerInstance.ppData);
                }
                this.GameOver();
                this.CalculateRank();
            }
        }
    }

    private void CheckPlanIndexByMaster()
    {
    }

    private int RandomAreaId(bool cutSelf)
    {
        if (cutSelf)
        {
            List<string> list = new List<string>(planList);
            list.RemoveAt(this._planIndex);
            this._planIndex = Mathf.Min(this._planIndex + 1, planList.Length - 1);
            return this._planIndex;
        }
        return -1;
    }

    /// <summary>
    /// Applies a plan to the scene. Down sinks every area marked '0' that is not already down and
    /// resets the drop clock to start the next cycle. Normal raises every area marked '1' that is
    /// not Normal and hides all fire effects after 1000 ms. Areas already in the target state are
    /// skipped, so a repeated RPC triggers nothing new.
    /// </summary>
    private void DropArea(int lavaStateInt, int index)
    {
        string text = this._planStrs[index];
        char[] array = text.ToCharArray();
        if (lavaStateInt == (int)LavaState.Down)
        {
            this._syncState.AreaDown = true;
            for (int i = 0; i < this._warlockScene.DropAreaList.Count; i++)
            {
                LavaGround lavaGround = this._warlockScene.DropAreaList[i];
                if (array[i].Equals('0') && lavaGround.State != LavaState.Down)
                {
                    lavaGround.State = LavaState.Down;
                    lavaGround.GetComponent<LavaCubeSystem>().FallWarnning(2);
                }
            }
            _dropClockTime = 0;
        }
        if (lavaStateInt == (int)LavaState.Normal)
        {
            this._syncState.AreaUp = true;
            TimerSystem.Inst.AddTimer(1000, delegate
            {
                for (int j = 0; j < _warlockScene.DropAreaList.Count; j++)
                {
                    LavaGround lavaGround = this._warlockScene.DropAreaList[j];
                    lavaGround.FxGround.SetActive(false);
                }
            });
            for (int j = 0; j < this._warlockScene.DropAreaList.Count; j++)
            {
                LavaGround lavaGround = this._warlockScene.DropAreaList[j];
                if (array[j].Equals('1') && lavaGround.State != LavaState.Normal)
                {
                    lavaGround.State = LavaState.Normal;
                    lavaGround.GetComponent<LavaCubeSystem>().GoToNormal(1);
                }
            }
        }
    }

    private void SyncFx(int index)
    {
        this._warlockScene.AddBubble(index);
        if (this._warlockScene.DropAreaList[index].Fx != null)
        {
            this._warlockScene.DropAreaList[index].Fx.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the areas marked '1' in plan _rdPlan of planList, whatever their current state.
    /// </summary>
    public List<LavaGround> GetNextSavePlan()
    {
        string text = planList[this._rdPlan];
        List<LavaGround> list = new List<LavaGround>();
        for (int i = 0; i < this._warlockScene.DropAreaList.Count; i++)
        {
            LavaGround lavaGround = this._warlockScene.DropAreaList[i];
            if (text[i].Equals('1'))
            {
                list.Add(lavaGround);
            }
        }
        return list;
    }

    /// <summary>
    /// Same selection as GetNextSavePlan, limited to areas currently in the Normal state.
    /// </summary>
    public List<LavaGround> GetRebornPlan()
    {
        string text = planList[this._rdPlan];
        List<LavaGround> list = new List<LavaGround>();
        for (int i = 0; i < this._warlockScene.DropAreaList.Count; i++)
        {
            LavaGround lavaGround = this._warlockScene.DropAreaList[i];
            if (text[i].Equals('1') && lavaGround.State == LavaState.Normal)
            {
                list.Add(lavaGround);
            }
        }
        return list;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Elapsed whole seconds of the game timer, using integer division: a 60,000,000 ms lifetime
    /// with 59,880,000 ms left gives 120.
    /// </summary>
    public void GetGameTime()
    {
        int elapsedSeconds = (this._gameTime.lifeTime - this._gameTime.surplusTime) / 1000;
        LaunchManager.instance.GameDurationTimes = elapsedSeconds;
    }

    /// <summary>
    /// The body runs only once, because the End state turns later calls into no-ops. The duration
    /// is stored before the timers are removed.
    /// </summary>
    public override void GameOver()
    {
        if (this._modeState != ModeState.End)
        {
            this.GetGameTime();
            this._modeState = ModeState.End;
            BaseRefDataSingleton<RefRandomNameList>.Instance.Reset();
            this.NotifyModeState();
            TimerSystem.Inst.RemoveAllModeList();
            TimerSystem.Inst.Remove(this._gameTime);
        }
    }

    /// <summary>
    /// Shows the local result text, rebuilds LaunchManager's player list after 100 ms and leaves
    /// the room 900 ms after that. In LavaRank, ranks 1 to 9 select language entries 1098 to 1106,
    /// and any other rank leaves the text empty; LaveSeason distinguishes only first place from the
    /// rest.
    /// </summary>
    public virtual void CalculateRank()
    {
        MyGameManager.Instance.FinishObj.SetActive(true);
        PlayerPrivateData playerDataByPlayerId = RoomDataManager.instance.GetPlayerDataByPlayerId(PlayerCtrl.LocalPlayerInstance.ppData.PlayerID, false);
        if (playerDataByPlayerId != null)
        {
            if (GameDataManager.RoomType == RoomType.LavaRank)
            {
                string text = string.Empty;
                switch (playerDataByPlayerId.Rank)
                {
                    case 1:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1098);
                        break;
                    case 2:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1099);
                        break;
                    case 3:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1100);
                        break;
                    case 4:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1101);
                        break;
                    case 5:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1102);
                        break;
                    case 6:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1103);
                        break;
                    case 7:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1104);
                        break;
                    case 8:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1105);
                        break;
                    case 9:
                        text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1106);
                        break;
                }
                CommonFunction.SetText(MyGameManager.Instance.FinishTxt, text);
            }
            else if (GameDataManager.RoomType == RoomType.LaveSeason)
            {
                if (playerDataByPlayerId.Rank == 1)
                {
                    CommonFunction.SetText(MyGameManager.Instance.FinishTxt, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1107));
                }
                else
                {
                    CommonFunction.SetText(MyGameManager.Instance.FinishTxt, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101011));
                }
            }
            MyGameMgr_Extensions_Normal.instance.WndReborn.gameObject.SetActive(false);
        }
        TimerSystem.Inst.AddTimer(100, delegate
        {
            LaunchManager.instance.allPlayerDataList.Clear();
            // Dead players go first, in the dictionary's enumeration order, keeping the ranks
            // PlayerMustDie gave them.
            foreach (string key in this.allDeathDataList.Keys)
            {
                LaunchManager.instance.allPlayerDataList.Add(this.allDeathDataList[key]);
            }
            // The players still alive take the places above the dead, in scoreboard order.
            int rank = 0;
            foreach (PlayerPrivateData data in RoomDataManager.instance.getSortedPlayPrivateDataList())
            {
                if (!this.allDeathDataList.ContainsKey(data.PlayerID))
                {
                    data.Rank = ++rank;
                    LaunchManager.instance.allPlayerDataList.Add(data);
                }
            }
            LaunchManager.instance.SetGameOverDelegate();
            TimerSystem.Inst.AddTimer(900, new Callback(MyGameManager.Instance.LeaveRoom));
        });
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The base refresh runs before GameTime is incremented, so it uses the previous second's
    /// value. The master adjusts the game time at seconds 2, 32, 62 and so on.
    /// </summary>
    public override void GameCountDownEverySec(int nowTime)
    {
        base.GameCountDownEverySec(nowTime);
        LaunchManager.instance.GameTime += 1f;
        if (nowTime % 30 == 2 && nowTime > 0 && PhotonNetwork.IsMasterClient)
        {
            MyGameManager.Instance.AdjustGameTime();
        }
    }

    /// <summary>
    /// Builds the result list at once, without a delay: the dead players as recorded, plus the
    /// local player, if not yet dead, ranked MaxPlayers minus the deaths so far.
    /// </summary>
    public void ForceOutRoom()
    {
        LaunchManager.instance.SetGameOverDelegate();
        LaunchManager.instance.allPlayerDataList.Clear();
        foreach (string key in this.allDeathDataList.Keys)
        {
            LaunchManager.instance.allPlayerDataList.Add(this.allDeathDataList[key]);
        }
        if (PlayerCtrl.LocalPlayerInstance != null && !this.allDeathDataList.ContainsKey(PlayerCtrl.LocalPlayerInstance.OwnerID))
        {
            PlayerCtrl.LocalPlayerInstance.ppData.Rank = PhotonNetwork.CurrentRoom.MaxPlayers - this.allDeathDataList.Count;
            LaunchManager.instance.allPlayerDataList.Add(PlayerCtrl.LocalPlayerInstance.ppData);
        }
    }
}
