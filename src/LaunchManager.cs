using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The battle launcher. Its object sits in the menu scene with a PhotonView and lives on through
/// the battle (DontDestroyOnLoad). It makes the room with the player's and the robots' seats, loads
/// the battle map, ticks the mode every second, relays the modes' RPCs, and carries the results back
/// to the menu's result window.
/// </summary>
public class LaunchManager : MonoBehaviourPunCallbacks
{
    public const string MenuSceneName = "Scene_Ui_New";
    /// <summary>
    /// The map every lava room plays on (MyGameManager.mapName); it is the battle scene's name.
    /// </summary>
    public const string BattleMapName = "Map_5";
    /// <summary>
    /// Resources prefab of the lava tutorial played under the guide panel in the menu.
    /// </summary>
    public const string GuidePlanePrefab = "GuidePlane";
    public const int LavaRoomMaxPlayers = 10;
    public const int GuideRoomMaxPlayers = 2;
    /// <summary>
    /// Seconds the master counts down in the battle before the round starts (5, 4, 3, 2, 1, GO!).
    /// </summary>
    public const int StartCountDownSeconds = 5;
    /// <summary>
    /// The skill every hero brings besides its weapon and move skills (SkillIDList[0]).
    /// </summary>
    public const int HeroSkillId = 3002;
    private const int RobotIdBase = 100000;

    public static LaunchManager instance;
    /// <summary>
    /// 0 in the menu scene, 1 on a battle map.
    /// </summary>
    public static int nowLevel;
    /// <summary>
    /// Time.realtimeSinceStartup when the battle map was loaded.
    /// </summary>
    public static float _unityGameStartTime;

    /// <summary>
    /// Set by the battle's MyGameManager when it wakes; cleared back in the menu.
    /// </summary>
    public bool _isReadOnly;
    public GameRoomState gameRoomState;
    public bool onReconnect;
    public bool inAniTestMode;
    public float testModeAniDelayTime;
    /// <summary>
    /// Capture flags of the map; the lava maps have none.
    /// </summary>
    public int CaptureFlagCount;
    public Dictionary<int, string> teamColor_Dic = new Dictionary<int, string>
    {
        { 1, "2E9BFFFF" },
        { 2, "FF4B4BFF" },
        { 3, "FFD83BFF" }
    };

    public int localPlayerTeamID;
    [HideInInspector]
    public PlayerCtrl LocalPlayerCtrl;
    /// <summary>
    /// Ids of the robots the master still has to spawn (filled by RoomDataManager).
    /// </summary>
    public List<string> RobotIDs = new List<string>();
    /// <summary>
    /// Player objects of the room (LaunchExtensions_Player.AddPlayerObj); they outlive scene loads
    /// and are dropped when the room is left.
    /// </summary>
    public List<GameObject> PlayerObjList = new List<GameObject>();

    /// <summary>
    /// Seconds since the battle's MyGameManager started; the master sends it to the others.
    /// </summary>
    public float gameTimeFloat;
    /// <summary>
    /// The mode's own clock in seconds, moved by the mode.
    /// </summary>
    public float GameTime;
    /// <summary>
    /// Length of the last round in seconds, for the result windows.
    /// </summary>
    public int GameDurationTimes;
    public int gameRoomCanReviveForAdsNum = 3;
    /// <summary>
    /// The round's players with their final rank, filled by the mode when it ends.
    /// </summary>
    public List<PlayerPrivateData> allPlayerDataList = new List<PlayerPrivateData>();
    [HideInInspector]
    public GameObject GuidePlane;

    public bool HadBattleBuffFormAds;
    /// <summary>
    /// Hero level the start-upgrade ad grants for the next battle (0 = none).
    /// </summary>
    public int adsUpgradeLevel;

    private Coroutine _gameTimeCoroutine;
    private Callback _gameOverCallback;
    private int _robotCount;

    public int gameTimeInt
    {
        get { return (int)gameTimeFloat; }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            // The menu scene is loaded again after each battle: the first launcher stays.
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
        PhotonNetwork.ConnectUsingSettings();
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    #region Room and start
    /// <summary>
    /// Sets the room type, makes the room, opens the lobby and fills it, then loads the battle map.
    /// </summary>
    public void GameStartButton(RoomType _roomType)
    {
        GameDataManager.RoomType = _roomType;
        CreateRoomWithMyOptions(_roomType);
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.OnOpen();
        StartCoroutine(PrepareRoomDataForLavaRank(0));
    }

    /// <summary>
    /// Creates the room of this type: its seats (10, 2 for the tutorial), the start countdown, the
    /// first drop area and the map. The local player is named by its PlayerID.
    /// </summary>
    public void CreateRoomWithMyOptions(RoomType _roomType)
    {
        PhotonNetwork.LocalPlayer.NickName = GameDataManager.PlayerID;
        RoomOptions _options = new RoomOptions();
        _options.MaxPlayers = (byte)(_roomType == RoomType.LavaGuide ? GuideRoomMaxPlayers : LavaRoomMaxPlayers);
        _options.IsVisible = false;
        _options.CustomRoomProperties = new Hashtable
        {
            { RoomDataExtensions.RoomMap, BattleMapName },
            { RoomDataExtensions.StartCountDown, StartCountDownSeconds },
            { RoomDataExtensions.CurAreaIndex, 0 }
        };
        _robotCount = 0;
        PhotonNetwork.CreateRoom(GameDataManager.PlayerID, _options);
        gameRoomState = GameRoomState.InRoom;
    }

    /// <summary>
    /// Fills the room's seats: the player's "ID_&lt;PlayerID&gt;" JSON on a random seat (TeamID
    /// 10001 + seat), the drop plan and the robot count, then one robot per free seat, each shown
    /// joining the lobby (WndNewWait) a moment apart. The tutorial fills at once and starts its plane
    /// in the menu; the other modes load the battle map.
    /// </summary>
    public IEnumerator PrepareRoomDataForLavaRank(int _lavaPlan)
    {
        Room _room = PhotonNetwork.CurrentRoom;
        bool _isGuide = GameDataManager.RoomType == RoomType.LavaGuide;
        int _maxPlayers = _room.MaxPlayers;
        List<int> _seats = new List<int>();
        for (int i = 0; i < _maxPlayers; i++)
        {
            _seats.Insert(Random.Range(0, _seats.Count + 1), i);
        }

        int _modelId = adsUpgradeLevel > 0 ? adsUpgradeLevel : GameDataManager.PlayerCurrModelId;
        adsUpgradeLevel = 0;
        localPlayerTeamID = 10001 + _seats[0];
        string _nickName = GameDataManager.PlayerNickname;
        _room.SetJson(RoomDataManager.ID_Tick + GameDataManager.PlayerID, CreatePlayerJson(GameDataManager.PlayerID, _nickName, false, _modelId, localPlayerTeamID, 1));
        _room.SetRoomLavaPlan(_lavaPlan);
        _room.SetRoomRobotNum(_maxPlayers - 1);
        if (!_isGuide)
        {
            ShowJoined(_modelId, _nickName, BaseRefDataSingleton<RefCountryList>.Instance.GetLocalCountry(), 1, _maxPlayers);
        }

        List<CountryData> _countries = BaseRefDataSingleton<RefCountryList>.Instance.refList;
        for (int i = 1; i < _maxPlayers; i++)
        {
            if (!_isGuide)
            {
                yield return new WaitForSeconds(Random.Range(0.1f, 0.4f));
            }
            int _robotModel = GetRobotModelId();
            string _robotName = BaseRefDataSingleton<RefRandomNameList>.Instance.GetRandomNewName();
            AddRobotJson(_robotName, _robotModel, 10001 + _seats[i], 1);
            if (!_isGuide)
            {
                ShowJoined(_robotModel, _robotName, _countries.Count > 0 ? _countries[Random.Range(0, _countries.Count)].ShortName : string.Empty, i + 1, _maxPlayers);
            }
        }

        if (_isGuide)
        {
            GuidePlane = Instantiate(Resources.Load<GameObject>(GuidePlanePrefab));
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.OnClose();
            SceneManager.LoadScene(_room.GetRoomMapName());
        }
    }

    private void ShowJoined(int _modelId, string _nickName, string _country, int _num, int _total)
    {
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.Update(_modelId, _nickName, _country);
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.RefreshNum(_num, _total);
    }

    /// <summary>
    /// A robot's hero: around the player's best one (two below to two above), within the table.
    /// </summary>
    private int GetRobotModelId()
    {
        int _count = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;
        return Mathf.Clamp(GameDataManager.PlayerMaxModelId + Random.Range(-2, 3), 1, _count);
    }

    /// <summary>
    /// The seat JSON PlayerPrivateData reads: a fresh player at level 1 with no score.
    /// </summary>
    private string CreatePlayerJson(string _playerId, string _nickName, bool _isRobot, int _modelId, int _teamId, int _level)
    {
        JsonValue _json = JsonValue.Object();
        _json.Add("PlayerID", _playerId);
        _json.Add("NickName", _nickName);
        _json.Add("IsRobot", _isRobot);
        _json.Add("IsCreated", false);
        _json.Add("ModelId", _modelId);
        _json.Add("TeamID", _teamId);
        _json.Add("Level", _level);
        _json.Add("PlayerExp", 0);
        _json.Add("PlayerScore", 0);
        _json.Add("ScoreArray", new int[] { 0, 0, 0 });
        _json.Add("SkillIDList", new int[] { HeroSkillId });
        _json.Add("RuneSkillIDList", new string[0]);
        return _json.ToStringForJS();
    }

    /// <summary>
    /// Writes a new robot's seat into the room; its id is a number of six digits.
    /// </summary>
    private string AddRobotJson(string _nickName, int _modelId, int _teamId, int _level)
    {
        _robotCount++;
        string _id = (RobotIdBase + _robotCount).ToString();
        PhotonNetwork.CurrentRoom.SetJson(RoomDataManager.ID_Tick + _id, CreatePlayerJson(_id, _nickName, true, _modelId, _teamId, _level));
        return _id;
    }
    #endregion

    #region Robots
    /// <summary>
    /// Newbie guide: spawns _count more robots of team _teamId and level _level at the guide's
    /// spawn points (master only).
    /// </summary>
    public void CreateOneRobot(int _count, int _teamId, int _level)
    {
        Room _room = PhotonNetwork.CurrentRoom;
        for (int i = 0; i < _count; i++)
        {
            string _id = AddRobotJson(BaseRefDataSingleton<RefRandomNameList>.Instance.GetRandomNewName(), GetRobotModelId(), _teamId, Mathf.Max(_level, 1));
            _room.SetRoomRobotNum(_room.GetRoomRobotNum() + 1);
            MyGameManager.Instance.CreateOneRobot(_id, false, true, i);
        }
    }

    /// <summary>
    /// Endless mode: a new robot with hero _modelId (at most the last in the table) at _pos, on a
    /// team of its own past the seats' teams (master only).
    /// </summary>
    public void CreateRobotByModelId(int _modelId, Vector3 _pos)
    {
        Room _room = PhotonNetwork.CurrentRoom;
        int _model = Mathf.Min(_modelId, BaseRefDataSingleton<RefModelList>.Instance.refList.Count);
        string _id = AddRobotJson(BaseRefDataSingleton<RefRandomNameList>.Instance.GetRandomNewName(), _model, 10000 + _room.MaxPlayers + _robotCount, 1);
        _room.SetRoomRobotNum(_room.GetRoomRobotNum() + 1);
        MyGameManager.Instance.CreateRobotByModelId(_model, int.Parse(_id), _pos);
    }
    #endregion

    #region Battle time
    /// <summary>
    /// Starts the battle clock: every second gameTimeFloat moves on and the mode's
    /// GameCountDownEverySec runs. The lava modes draw their own clocks, so the texts are not
    /// written here.
    /// </summary>
    public void BeginGameTimeCountDown(Text _timeText, Text _countDownText)
    {
        StopGameTime();
        gameTimeFloat = 0f;
        _gameTimeCoroutine = StartCoroutine(GameTimeCountDown());
    }

    private IEnumerator GameTimeCountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            gameTimeFloat += 1f;
            if (GameModeManager.Instance != null && GameModeManager.Instance.GameMode != null)
            {
                GameModeManager.Instance.GameMode.GameCountDownEverySec(gameTimeInt);
            }
        }
    }

    private void StopGameTime()
    {
        if (_gameTimeCoroutine != null)
        {
            StopCoroutine(_gameTimeCoroutine);
            _gameTimeCoroutine = null;
        }
    }
    #endregion

    #region Results
    /// <summary>
    /// Arms the result window of the mode: once the menu scene is back it opens with
    /// allPlayerDataList as it is then.
    /// </summary>
    public void SetGameOverDelegate()
    {
        _gameOverCallback = ShowBattleResult;
    }

    private void ShowBattleResult()
    {
        switch (GameDataManager.RoomType)
        {
            case RoomType.LavaRank:
                BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.OnOpen();
                BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.SetDataInit(allPlayerDataList);
                break;
            case RoomType.LavaRankDeadFight:
                BaseWndSingleton<WndNewResult2, WndNewResultMono>.Instance.OnOpen();
                BaseWndSingleton<WndNewResult2, WndNewResultMono>.Instance.SetDataInit(allPlayerDataList);
                break;
            case RoomType.LaveSeason:
                BaseWndSingleton<WndNewChallenge, WndNewChallengeMono>.Instance.OnOpen();
                BaseWndSingleton<WndNewChallenge, WndNewChallengeMono>.Instance.SetDataInit(allPlayerDataList);
                break;
        }
    }

    private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
    {
        if (_scene.name == MenuSceneName)
        {
            nowLevel = 0;
            _isReadOnly = false;
            gameRoomState = GameRoomState.Idle;
            if (_gameOverCallback != null)
            {
                StartCoroutine(ShowResultWhenMenuReady());
            }
        }
        else
        {
            nowLevel = 1;
            _unityGameStartTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// The menu binds its windows in MgrNewMain.Start, so the result waits one frame.
    /// </summary>
    private IEnumerator ShowResultWhenMenuReady()
    {
        yield return null;
        Callback _callback = _gameOverCallback;
        _gameOverCallback = null;
        _callback();
    }

    public override void OnLeftRoom()
    {
        StopGameTime();
        for (int i = 0; i < PlayerObjList.Count; i++)
        {
            if (PlayerObjList[i] != null)
            {
                Destroy(PlayerObjList[i]);
            }
        }
        PlayerObjList.Clear();
    }
    #endregion

    #region RPC
    [PunRPC]
    void RPC_CountDownOver()
    {
        GameModeManager.Instance.GameMode.Notify.broadcast(LavaModeEventCommand.CountDownOver);
    }

    /// <summary>
    /// The master's seconds until the next drop, shown on every client.
    /// </summary>
    [PunRPC]
    void RPC____UpdateTime(int _secondsLeft)
    {
        MyGameManager.Instance.GetWarlockTimeText().text = "塌陷:" + _secondsLeft;
    }

    [PunRPC]
    void RPC_ShowWarning(int _lavaState, int _planIndex)
    {
        GameModeManager.Instance.GameMode.Notify.broadcast(LavaModeEventCommand.ShowWarning, _lavaState, _planIndex);
    }

    /// <summary>
    /// Sent to the client that runs the player (the master for robots): adds {kills, deaths,
    /// assists} to that player's score through its own RPC_AddScoreToPlayer, run here only.
    /// </summary>
    [PunRPC]
    void RPC_AddScoreToPlayer(int[] _score, bool _isRobot, string _playerId)
    {
        CharacterBaseCtrl _ctrl = RoomDataManager.instance.GetPlayerCtrl(_playerId);
        if (_ctrl == null)
        {
            DebugGame.LogError("RPC_AddScoreToPlayer: no player " + _playerId + (_isRobot ? " (robot)" : string.Empty));
            return;
        }
        _ctrl.photonView.RPC("RPC_AddScoreToPlayer", PhotonNetwork.LocalPlayer, _score);
    }

    /// <summary>
    /// Kill feed: who killed whom, the killer's streak and health.
    /// </summary>
    [PunRPC]
    void RPC_AddDyingMsg(string _killerName, string _deadName, int _streak, int _killerModelId, int _deadModelId, int _killerHp, int _killerMaxHp)
    {
        DebugGame.Log(_killerName + " (hero " + _killerModelId + ", " + _killerHp + "/" + _killerMaxHp + ") killed " + _deadName + " (hero " + _deadModelId + "), streak " + _streak, DebugColor.Yellow);
    }
    #endregion
}
