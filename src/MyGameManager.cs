/*
 * Runs one match scene on each client as a Photon room callback handler and sets up the in-game
 * HUD and settings toggles. Awake wires the toggles and a ping readout, and Start spawns the local
 * character through the CreateOne coroutine and, for bean room types, starts LoopCreateBeans.
 * Beans move by RPC: a Create method picks ids and collision-free positions and sends them to all
 * clients. Each client then records id to position in AllBeansPosDic and a pooled object in
 * AllBeansObjDic, and BeanFly removes both entries. Robots and re-created players are spawned as
 * room-owned objects from the room JSON stored under "ID_" plus their id, and guide steps, death
 * and reborn panels, and leaving on resume finish the match flow.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections.Generic;
using Photon.Realtime;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;
//------------------------------
//游戏管理器
//------------------------------
public class MyGameManager : MonoBehaviourPunCallbacks
{
    public GameObject HandGuide;
    public GameObject FinishObj;
    public Text FinishTxt;
    public Text txtAlive_Language;
    /// <summary>
    /// When true, resuming from pause ends the match through GameOver instead of leaving the room.
    /// </summary>
    public bool _notLeaveRoom;
    /// <summary>
    /// When true, the next resume from pause is ignored, and OnApplicationPause then sets it back
    /// to false so only one resume is skipped.
    /// </summary>
    public bool LookAds;

    /// <summary>
    /// Parent layers for UI built at runtime; Ins_Layer_Top_3 receives the death panel.
    /// </summary>
    public Transform Ins_Layer_Bottom_1;
    public Transform Ins_Layer_Top_1;
    public Transform Ins_Layer_Top_2;
    public Transform Ins_Layer_Top_3;
    /// <summary>
    /// Maps team id 1 to 3 to a tower count text, filled either at the end of CreateOne or lazily
    /// by RefreshTowerCount; the local player's team always gets slot 0 of the text list.
    /// </summary>
    private Dictionary<int, Text> teamFlagCountText_Dict = new Dictionary<int, Text>();
    public float playerNewShoveValue = 1;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened manager is the one other code reaches.
    /// </summary>
    public static MyGameManager Instance;
    [Tooltip("玩家预制件，主角啊主角")]
    public List<GameObject> playerPrefabList;

    public Transform EffectStay_T;


    /// <summary>
    /// Read-only alias of Canvas_T.
    /// </summary>
    public Transform MainCanvas
    {
        get { return this.Canvas_T; }
    }
    public Transform Canvas_T;

    public GameObject deathPanelPrefab;

    /// <summary>
    /// Created on the first Death call and reused, not destroyed, on later deaths.
    /// </summary>
    private Transform deathPanel_T = null;

    public Text timeText;
    public Text ReadyTxt;
    public Text countDownText;
    public Text TowerAddNumTxt;
    public Text skillNum;
    public Text beSkillNum;
    public Text assistNum;

    [HideInInspector]
    public GameModeManager GameMode;

    public CanvasGroup SubTrans;
    public GameObject Obj_SettingPanel;
    public GameObject objPanelExit;
    public Toggle Tog_Music;
    public Toggle Tog_MusicBg;
    public Toggle Tog_OperationFix;
    public Toggle Tog_OperationMove;

    public WndFpsMono wndFpsMono;
    public List<GameObject> Rank_ObjList = new List<GameObject>();
    public Toggle Tog_Fps;
    public Toggle Tog_Ping;

    public WndComboMono wndComboMono;
    public Text txtGuide_1;
    public Text txtGuide_2;
    public Text txtGuide_3;
    public Text txtGameOver_Language;

    /// <summary>
    /// Pool of ten distinct name colors; GetNameColor removes each color it hands out, so no color
    /// repeats until the pool is empty.
    /// </summary>
    private List<Color> ColorList = new List<Color>() {
        new Color(243f/255f,108f/255f,33f/255f),
        new Color(0,154f/255f,214f/255f),
        new Color(105f/255f,80f/255f,161f/255f),
        new Color(127f/255f,184f/255f,14f/255f),
        new Color(215f/255f,19f/255f,69f/255f),
        new Color(1f,230f/255f,0f),
        new Color(132f/255f,51f/255f,31f/255f),
        new Color(29f/255f,149f/255f,63f/255f),
        new Color(239f/255f,91f/255f,156f/255f),
        new Color(36/255f,104f/255f,162/255f)
    };

    public GameObject Btn_Setting;


    [HideInInspector]
    public string mapName = "Map_5";

    public GameObject objOffline;
    public GameObject objGreen;
    public GameObject objYellow;
    public GameObject objBg;

    public Text txtObjms;
    /// <summary>
    /// Each client's record of every live pickup, keyed by bean id with an XZ position; an id here
    /// without an entry in AllBeansObjDic has no spawned object yet.
    /// </summary>
    private Dictionary<string, Vector2> AllBeansPosDic = new Dictionary<string, Vector2>();

    public Dictionary<string, Vector2> AllBeansPosDic_public
    {
        get { return AllBeansPosDic; }
    }

    /// <summary>
    /// Flag number to capture system, filled by AddFlag and read by RefreshFlagShow.
    /// </summary>
    private Dictionary<int, CaptureFlagSystem> flagSysDict = new Dictionary<int, CaptureFlagSystem>();
    /// <summary>
    /// Spawned pickup objects by bean id; entries are added only for ids already present in
    /// AllBeansPosDic.
    /// </summary>
    private Dictionary<string, GameObject> AllBeansObjDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// LoopCreateBeans creates a new batch only while fewer than this many beans are recorded.
    /// </summary>
    private int maxBeansNum = 128;

    private GameObject rebornCountDownObj;
    private Text rebornCountDownText;
    /// <summary>
    /// Running count of map bean ids: after an accepted batch it becomes lastLength plus batch
    /// size, so with 8 and a batch of 2 it becomes 10 and the next ids start at "11".
    /// </summary>
    private int beanCreateID = 0;
    /// <summary>
    /// Per-client counter appended to owner id and game time in death, passive and key bean ids, so
    /// two ids made by this client in the same second still differ.
    /// </summary>
    private int deathBeanCreateCount = 0;
    /// <summary>
    /// RPC names passed to photonView.RPC; Photon dispatches by method name, so each value must
    /// match the name of a [PunRPC] method here exactly.
    /// </summary>
    public const string Method_DropArea = "DropArea";
    public const string Method_RPC_MyManagerAddBeans = "MyManagerAddBeans";
    public const string Method_RPC_AddPassiveSkillBeans = "AddPassiveSkillBeans";
    public const string Method_RPC_AddCrystalKey = "RPC_AddCrystalKey";
    public const string Method_RPC_BeanFly = "BeanFly";
    public const string Method_RPC_RefreshGameTime = "RefreshGameTime";
    public const string Method_RPC_RefreshFlagShow = "RefreshFlagShow";

    private List<ShowUI> showUIList = new List<ShowUI>();
    /// <summary>
    /// Local guide step set by UpdateLocalGuide; separate from GameDataManager.GuideLevel, which
    /// several methods check alongside it.
    /// </summary>
    public int GuideLevel { get; private set; }

    private int[] _aiconfigs = new int[7] { 15, 17, 15, 15, 16, 15, 16 };

    private void Awake()
    {
        // Instance is set first so later Awake and Start calls on other objects can reach this
        // manager.
        Instance = this;
        everySecTimer = 0;
        UpdateOfflineMs();
        LaunchManager.instance._isReadOnly = true;

        string getObjStr = "NONE";
        if (getObjStr != "NONE")
        {
            GameObject getObj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(getObjStr));
            getObj.transform.SetParent(Ins_Layer_Top_3);
            getObj.transform.localScale = Vector3.one;
            getObj.transform.localPosition = Btn_Setting.transform.localPosition + new Vector3(-193, -89, 0);
            getObj.SetActive(true);
        }

        // Falls back to a new standalone GameObject carrying a GameModeManager, so GameMode is
        // never null after Awake.
        GameMode = GetComponent<GameModeManager>();
        if (GameMode == null)
        {
            GameObject _tempGM = new GameObject("GameModeManager");
            GameMode = _tempGM.AddComponent<GameModeManager>();
        }
        if (timeText != null)
        {
            CommonFunction.SetObjActive(timeText.gameObject, true);
        }

        // Each toggle's isOn is set from MgrMusic before its listener is added, so the initial
        // state fires neither the click sound nor the handler.
        if (Tog_MusicBg != null)
        {
            Tog_MusicBg.isOn = MgrMusic.Instance.isPlayBGM;
            Tog_MusicBg.onValueChanged.AddListener(delegate (bool isOn)
            {
                MgrMusic.Instance.SoundPlay((long)BgmBase.Click);
                OnMusicBgValueChanged(isOn);
            });
        }

        if (Tog_Music != null)
        {
            Tog_Music.isOn = MgrMusic.Instance.isPlayClip;
            Tog_Music.onValueChanged.AddListener(delegate (bool isOn)
            {
                MgrMusic.Instance.SoundPlay((long)BgmBase.Click);
                OnMusicValueChanged(isOn);
            });
        }

        CommonFunction.SetObjActive(objBg, false);
        CommonFunction.SetObjActive(Obj_SettingPanel, false);
        // A click shows objBg and hides it again after a 2000 timer delay; while objBg is visible,
        // further clicks add no timer.
        CommonFunction.SetButtonClick(objOffline, delegate (GameObject obj) {
            if(!objBg.activeSelf)
            {
                CommonFunction.SetObjActive(objBg, true);
                TimerSystem.Inst.AddTimer(2000, () => {
                    CommonFunction.SetObjActive(objBg, false);
                });
            }
        });

        // Fix and Move are opposite views of MgrMusic.BattleOpType: Fix is on when it is false,
        // Move is on when it is true.
        if (Tog_OperationFix != null)
        {
            Tog_OperationFix.isOn = false;
            Tog_OperationFix.isOn = !MgrMusic.Instance.BattleOpType;
            Tog_OperationFix.onValueChanged.AddListener(delegate (bool isOn)
            {
                MgrMusic.Instance.SoundPlay((long)BgmBase.Click);
                OnOpFixChanged(isOn);
            });
        }

        if (Tog_OperationMove != null)
        {
            Tog_OperationMove.isOn = false;
            Tog_OperationMove.isOn = MgrMusic.Instance.BattleOpType;
        }

        if (Tog_Fps != null)
        {
            Tog_Fps.onValueChanged.AddListener(delegate (bool isOn)
            {
                MgrMusic.Instance.SoundPlay((long)BgmBase.Click);
                OnTog_FpsValueChanged(isOn);
            });
        }

        if (Tog_Ping != null)
        {
            Tog_Ping.onValueChanged.AddListener(delegate (bool isOn)
            {
                MgrMusic.Instance.SoundPlay((long)BgmBase.Click);
                OnTog_PingValueChanged(isOn);
            });
        }

        // Label text comes from language entry 101001 followed by a colon.
        CommonFunction.SetText(txtAlive_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101001) + ":");
    }

    private void Start()
    {
        // The room state is marked InGame before spawning.
        LaunchManager.instance.gameRoomState = GameRoomState.InGame;

        // Without any prefab in playerPrefabList, only an error is logged and no local character
        // is spawned.
        if (this.playerPrefabList.Count < 1)
        {
            DebugGame.Log("MissingplayerPrefab Reference. Please set it up in GameObject 'Game Manager'", DebugColor.Red);
        }
        else
        {
            // The local character is spawned only when none exists yet; while reconnecting,
            // nothing is spawned here.
            if (PlayerCtrl.LocalPlayerInstance == null)
            {
                if(!LaunchManager.instance.onReconnect)
                    StartCoroutine(CreateOne());
            }
            else
            {
                DebugGame.Log("Ignoring scene load for " + SceneManagerHelper.ActiveSceneName, DebugColor.Null);
            }
        }

        // Hands the time and countdown labels to LaunchManager for the match clock.
        LaunchManager.instance.BeginGameTimeCountDown(timeText, countDownText);
        var type = GameDataManager.RoomType;
        // Only SelfRoom, TeamRank and SoloRank run the bean loop; SoloRank also moves the kill and
        // killed counters and hides the assist counter, and the lava types show the mode timer
        // text.
        switch (type)
        {
            case RoomType.SelfRoom:
            case RoomType.TeamRank:
            case RoomType.SoloRank:
                StartCoroutine(LoopCreateBeans());
                if (type == RoomType.SoloRank)
                {
                    skillNum.transform.parent.transform.localPosition = new Vector3(0, 0, 0);
                    beSkillNum.transform.parent.transform.localPosition = new Vector3(90, 0, 0);
                    assistNum.transform.parent.gameObject.SetActive(false); 
                }
                break;
            case RoomType.TrainingRoom:
                break;
            case RoomType.GuideRoom:
                break;
            case RoomType.LaveSeason:
            case RoomType.LavaRank:
            case RoomType.LavaRankDeadFight:
            case RoomType.LavaGuide:
                CommonFunction.SetObjActive(this.GetNewModeTimeText(), true);
                break;
            default:
                break;
        }

        // The combo window initializes only when both the singleton and its scene object exist.
        if (BaseWndSingleton<WndCombo,WndComboMono>.Instance != null && wndComboMono != null)
        {
            BaseWndSingleton<WndCombo, WndComboMono>.Instance.OnInit(wndComboMono.gameObject);
        }

        CommonFunction.SetText(txtGuide_1, CommonFunction.GetNewGuideString(1));
        CommonFunction.SetText(txtGuide_2, CommonFunction.GetNewGuideString(2));
        CommonFunction.SetText(txtGuide_3, CommonFunction.GetNewGuideString(3));

        // An open guide below level 3 always begins at local step 1.
        if (GameDataManager.IsOpenGuide && GameDataManager.GuideLevel < 3)
        {
            MyGameManager.Instance.UpdateLocalGuide(1);
        }

    }

    public void OnRefreshResultData(List<PlayerPrivateData> _dataList)
    {
    }

    /// <summary>
    /// Robot spawning is staggered by the BeginCreateRobot coroutine and is skipped when
    /// LaunchManager lists no robot ids.
    /// </summary>
    public void BeginCreate()
    {
        if (LaunchManager.instance.RobotIDs.Count > 0)
        {
            DebugGame.Log("开始创建机器人");
            StartCoroutine(BeginCreateRobot());
        }
    }

    private void UpdateOfflineMs()
    {
        // The readout is a random value, not a measurement: Range on ints excludes the maximum, so
        // the value lies between 20 and 50, and only 50 shows the yellow indicator.
        int getMs = UnityEngine.Random.Range(20, 51);
        if(getMs >= 50)
        {
            CommonFunction.SetObjActive(objGreen, false);
            CommonFunction.SetObjActive(objYellow, true);
        }
        else
        {
            CommonFunction.SetObjActive(objGreen, true);
            CommonFunction.SetObjActive(objYellow, false);
        }
        CommonFunction.SetText(txtObjms, getMs.ToString());
    }

    private float everySecTimer = 0;
    private void Update()
    {
        // Accumulates frame time and refreshes the readout once the total passes 3 seconds, then
        // restarts from zero, so the refresh comes on the first frame after each 3 seconds.
        everySecTimer += Time.deltaTime;
        if(everySecTimer > 3f)
        {
            everySecTimer = 0;
            UpdateOfflineMs();
        }
    }

    private GameObject instance;

    private static Callback wh;

    /// <summary>
    /// Only the master client answers a newcomer, sending the current game time to that player
    /// alone.
    /// </summary>
    public override void OnPlayerEnteredRoom(Player other)
    {
        DebugGame.Log("玩家连接游戏： " + other.NickName, DebugColor.Null);

        if (PhotonNetwork.IsMasterClient)
        {
            DebugGame.Log("玩家连接游戏 isMasterClient " + PhotonNetwork.IsMasterClient, DebugColor.Null);
            photonView.RPC(Method_RPC_RefreshGameTime, other, LaunchManager.instance.gameTimeFloat);
        }
    }

    /// <summary>
    /// AllBuffered keeps this RPC in the room buffer, so players who join later also receive the
    /// time when they arrive.
    /// </summary>
    public void AdjustGameTime()
    {
        photonView.RPC(Method_RPC_RefreshGameTime, RpcTarget.AllBuffered, LaunchManager.instance.gameTimeFloat);
    }

    /// <summary>
    /// Cleanup runs on every client, but the lava mode damage is applied only by the master.
    /// </summary>
    public override void OnPlayerLeftRoom(Player other)
    {
        // A nickname of three characters or fewer is treated as unidentifiable: nothing is removed
        // and an error is logged.
        if (other.NickName.Length > 3)
        {
            DebugGame.Log("GameID:" + other.ActorNumber + "玩家ID" + other.NickName + "断开连接", DebugColor.Null);
            if (PhotonNetwork.IsMasterClient)
            {
                if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide || GameDataManager.RoomType == RoomType.LaveSeason)
                {
                    var disConPlayerCtrl = RoomDataManager.instance.GetPlayerCtrl(other.NickName);
                    // In lava modes the master deals 10000 damage to the leaver's controller
                    // before it is removed.
                    disConPlayerCtrl.OnDamage(10000, other.NickName, new List<SkillEffect>(), 0, null);
                }
            }
            // Removes the player from room data and then from the HP UI, first notifying it of the
            // disconnect.
            RoomDataManager.instance.RemovePlayer(other.NickName);
            HpUIRoot.Instance.OnMyPlayerDisconnected(other.NickName);
            HpUIRoot.Instance.Delete(other.NickName);
        }
        else
        {
            DebugGame.LogError("断开连接的玩家ID无法获取");
        }
    }

    /// <summary>
    /// Frees unused assets and returns to the UI scene, unless nowLevel is 0.
    /// </summary>
    public override void OnLeftRoom()
    {
        Resources.UnloadUnusedAssets();
        if (LaunchManager.nowLevel != 0)
            UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_Ui_New");
    }

    /// <summary>
    /// Forwards the lava drop area state and index to the current game mode's notifier as a
    /// SpawnDropArea event.
    /// </summary>
    [PunRPC]
    void DropArea(int lavaStateInt, int index)
    {
        GameModeManager.Instance.GameMode.Notify.broadcast(LavaModeEventCommand.SpawnDropArea, lavaStateInt, index);
    }

    /// <summary>
    /// Receives a batch of beans on every client; the id and position arrays must have equal
    /// length, or the whole batch is dropped.
    /// </summary>
    [PunRPC]
    void MyManagerAddBeans(string[] beansIdArray, Vector2[] addBeansArray, string id, int lastLength, int beanType, bool isDeath, Vector3 deathPos)
    {
        if (beansIdArray.Length != addBeansArray.Length)
        {
            DebugGame.Log("生成长度不对等请检查！", DebugColor.Red);
            return;
        }
        // Map batches are ordered by beanCreateID: lastLength is the sender's counter when it
        // sent. With a local counter of 8, a batch with lastLength 8 and 2 ids is accepted and the
        // counter becomes 10; a later batch still carrying 8 is then dropped as stale. Death beans
        // skip this check because their ids carry the owner's prefix.
        if (!isDeath)
        {
            int lastID = beanCreateID;
            if (lastID > lastLength)
            {
                DebugGame.LogWarning("无视落后的全场豆豆创建请求", DebugColor.Null);
                return;
            }
            beanCreateID = lastLength + beansIdArray.Length;
        }

        var getLength = beansIdArray.Length;
        for (int i = 0; i < getLength; i++)
        {
            // Ids already known keep their first position; duplicates never overwrite it.
            if (!AllBeansPosDic.ContainsKey(beansIdArray[i]))
            {
                AllBeansPosDic.Add(beansIdArray[i], addBeansArray[i]);
            }
        }

        // Objects are spawned only for ids now in AllBeansPosDic that have no object yet.
        AddBeansObj(beansIdArray, addBeansArray, beanType, isDeath, deathPos);
    }

    /// <summary>
    /// Single-bean counterpart of MyManagerAddBeans with no ordering check; a known id keeps its
    /// stored position.
    /// </summary>
    [PunRPC]
    void AddPassiveSkillBeans(string beansId, Vector2 BeansPos, int beanType, bool useDelay)
    {
        if (!AllBeansPosDic.ContainsKey(beansId))
        {
            AllBeansPosDic.Add(beansId, BeansPos);
        }

        AddPassiveSkillBeanObj(beansId, BeansPos, beanType, useDelay);
    }

    [PunRPC]
    void RPC_AddCrystalKey(string beansId, Vector2 BeansPos, int beanType, bool useDelay)
    {
        if (!AllBeansPosDic.ContainsKey(beansId))
        {
            AllBeansPosDic.Add(beansId, BeansPos);
        }

        AddCrystalKeyObj(beansId, BeansPos, beanType, useDelay);
    }
    /// <summary>
    /// Removing the id from both maps before the fly starts means a repeated BeanFly for the same
    /// id finds nothing, and the bean is no longer sent to new players. The object itself leaves
    /// the map and is animated by BeanSystem.BeginFly toward playerID.
    /// </summary>
    [PunRPC]
    void BeanFly(string bID, string playerID)
    {
        if (AllBeansPosDic.ContainsKey(bID))
        {
            AllBeansPosDic.Remove(bID);
        }
        if (AllBeansObjDic.ContainsKey(bID))
        {
            var obj = AllBeansObjDic[bID];
            AllBeansObjDic.Remove(bID);
            obj.GetComponent<BeanSystem>().BeginFly(playerID);
        }
    }

    /// <summary>
    /// Overwrites the local game time with the sender's value, with no adjustment.
    /// </summary>
    [PunRPC]
    void RefreshGameTime(float gTime)
    {
        DebugGame.Log("<Color=Blue>刷新游戏时间</Color>", DebugColor.Null);
        LaunchManager.instance.gameTimeFloat = gTime;
    }

    /// <summary>
    /// Updates are ignored for flag numbers not registered through AddFlag.
    /// </summary>
    [PunRPC]
    void RefreshFlagShow(int flagnum, int teamid, int point, bool returnToNobody)
    {
        if (flagSysDict.ContainsKey(flagnum))
        {
            flagSysDict[flagnum].myTower.SetPoint(teamid, point, returnToNobody);
        }
    }

    /// <summary>
    /// Builds a skill action with id 6003, a stay time of 15 and step 2, and sends it as JSON
    /// through the target player's own view to all clients.
    /// </summary>
    public void AddBossBuff(string playerid)
    {
        var ctrl = RoomDataManager.instance.GetPlayerCtrl(playerid);
        SkillParameterData spData = new SkillParameterData();
        spData.skillID = 6003;
        spData.stayTime = 15f;
        spData.step = 2;
        ctrl.photonView.RPC("RPC_SkillAction", RpcTarget.All, spData.ToJson().ToStringForJS());
    }

    /// <summary>
    /// Shows each team's tower count; the local team's count is also shown times ten in
    /// TowerAddNumTxt, whose parent is hidden at zero. For example, 3 towers shows 30.
    /// </summary>
    public void RefreshTowerCount(byte[] countArray)
    {
        // Lazily maps teams to text slots so the local team always uses slot 0. For local team 2:
        // team 1 gets slot 1, team 2 gets slot 0 and team 3 gets slot 2.
        if (teamFlagCountText_Dict.Count <= 0)
        {
            switch (LaunchManager.instance.localPlayerTeamID)
            {
                case 1:
                    teamFlagCountText_Dict.Add(1, this.GetTowerCountTextList()[0]);
                    teamFlagCountText_Dict.Add(2, this.GetTowerCountTextList()[1]);
                    teamFlagCountText_Dict.Add(3, this.GetTowerCountTextList()[2]);
                    break;
                case 2:
                    teamFlagCountText_Dict.Add(1, this.GetTowerCountTextList()[1]);
                    teamFlagCountText_Dict.Add(2, this.GetTowerCountTextList()[0]);
                    teamFlagCountText_Dict.Add(3, this.GetTowerCountTextList()[2]);
                    break;
                case 3:
                    teamFlagCountText_Dict.Add(1, this.GetTowerCountTextList()[2]);
                    teamFlagCountText_Dict.Add(2, this.GetTowerCountTextList()[1]);
                    teamFlagCountText_Dict.Add(3, this.GetTowerCountTextList()[0]);
                    break;
                default:
                    DebugGame.Log("初始化未获取到localPlayerTeamID=" + LaunchManager.instance.localPlayerTeamID, DebugColor.Red);
                    break;
            }
        }
        // Needs all three team entries and at least three counts; countArray index i-1 belongs to
        // team i.
        if (teamFlagCountText_Dict.Count >= 3 && countArray.Length >= 3)
        {
            for (int i = 1; i <= 3; i++)
            {
                var _cText = countArray[i - 1].ToString();
                teamFlagCountText_Dict[i].text = _cText;
                if (i == PlayerCtrl.LocalPlayerInstance.ppData.TeamID)
                {
                    var clearNum = int.Parse(_cText) * 10;
                    TowerAddNumTxt.text = clearNum.ToString();
                    if (clearNum == 0)
                        TowerAddNumTxt.transform.parent.gameObject.SetActive(false);
                    else
                        TowerAddNumTxt.transform.parent.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            DebugGame.LogError("旗帜计数设置有误，请检查！teamFlagCountText_Dict.Count =" + teamFlagCountText_Dict.Count + "|countArray.Length" + countArray.Length);
        }
    }

    /// <summary>
    /// Only the master sends existing beans, only when there are any, and only to human players.
    /// </summary>
    public void OnAddPlayer(PlayerCtrl pc)
    {
        if (PhotonNetwork.IsMasterClient)
        {
            if (AllBeansPosDic.Count > 0)
            {
                if (!pc.isRobot)
                {
                    SendBeansDicToNewPlayer(pc);
                }
            }
        }
    }

    /// <summary>
    /// Snapshots AllBeansPosDic into two parallel arrays and broadcasts them through the new
    /// player's view, together with the current beanCreateID so the receiver can continue the
    /// numbering.
    /// </summary>
    public void SendBeansDicToNewPlayer(PlayerCtrl pc)
    {
        var beanIDs = new string[AllBeansPosDic.Count];
        var beanPos = new Vector2[AllBeansPosDic.Count];
        var index = 0;
        foreach (var id in AllBeansPosDic.Keys)
        {
            // Keeps writes inside arrays sized from the count taken before the loop.
            if (index >= beanIDs.Length)
            {
                DebugGame.LogError("出现奇怪的错误，可能是协程导致的");
                break;
            }
            beanIDs[index] = id;
            beanPos[index] = AllBeansPosDic[id];
            index++;
        }

        pc.photonView.RPC("RPC_CreateBeansOnConnected", RpcTarget.All, beanIDs, beanPos, beanCreateID);
    }

    #region 地图豆子产出相关

    /// <summary>
    /// Runs for the lifetime of this component until StopAllCoroutines; every client with a local
    /// player runs it, and the ordering check in MyManagerAddBeans drops batches that arrive stale.
    /// </summary>
    IEnumerator LoopCreateBeans()
    {
        while (true)
        {
            // Range on ints excludes the maximum, so each wait is a whole number of seconds from 3
            // to 9.
            yield return new WaitForSeconds(UnityEngine.Random.Range(3, 10));
            if (AllBeansPosDic.Count < maxBeansNum && PlayerCtrl.LocalPlayerInstance != null)
            {
                int count = 1;
                for (int i = 0; i < count; i++)
                {
                    // Each tick adds 8 beans of type 0 and 2 of type 1 at random safe positions.
                    CreateBeans(8, 0, Vector3.one, false);
                    CreateBeans(2, 1, Vector3.one, false);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the robots listed by LaunchManager with a 0.2 second wait before the first and 1
    /// second between the rest; three robots appear at about 0.2, 1.2 and 2.2 seconds.
    /// </summary>
    IEnumerator BeginCreateRobot()
    {
        var robotIDList = LaunchManager.instance.RobotIDs;
        bool _isStart = true;
        for (int i = 0; i < robotIDList.Count; i++)
        {
            float _waitFreeTime = 0f;
            if (_isStart)
            {
                _waitFreeTime = 0.2f;
                _isStart = false;
            }
            else
            {
                _waitFreeTime = 1f;
            }
            yield return new WaitForSeconds(_waitFreeTime);
            CreateOneRobot(robotIDList[i], false, false);
        }
    }

    #endregion

    /// <summary>
    /// A flag number can be registered only once; a duplicate is logged and the first registration
    /// is kept.
    /// </summary>
    public void AddFlag(CaptureFlagSystem cfs)
    {
        if (!flagSysDict.ContainsKey(cfs.flagNum))
        {
            flagSysDict.Add(cfs.flagNum, cfs);
        }
        else
        {
            DebugGame.LogError("旗帜添加出错，标识号码重复请检查！GO.name =" + cfs.name);
        }
    }

    /// <summary>
    /// Picks ids and positions locally and broadcasts them; lava modes never get beans, and none
    /// are made while the global guide level is below 2 unless the local step is 2.
    /// </summary>
    public void CreateBeans(int count, int beanType, Vector3 deathPos, bool isDeath)
    {
        if (GameDataManager.RoomType == RoomType.LavaRank ||
            GameDataManager.RoomType == RoomType.LavaRankDeadFight ||
            GameDataManager.RoomType == RoomType.LavaGuide ||
            GameDataManager.RoomType == RoomType.LaveSeason)
        {
            return;
        }
        else if (GameDataManager.GuideLevel < 2 && GuideLevel != 2)
        {
            return;
        }
        var _idArray = new string[count];
        var _posArray = new Vector2[count];
        for (int i = 0; i < count; i++)
        {
            if (isDeath)
            {
                // Death bean ids are the owner id, the whole game time and the per-client counter
                // joined by underscores, and their positions are scattered around deathPos.
                _idArray[i] = PlayerCtrl.LocalPlayerInstance.OwnerID + "_" + LaunchManager.instance.gameTimeInt + "_" + deathBeanCreateCount;
                deathBeanCreateCount++;
                _posArray[i] = GetOnePisitionSafeAroundDeathPos(deathPos);
            }
            else
            {
                // Map bean ids continue from the counter: with beanCreateID 8 and a count of 2
                // they are "9" and "10".
                _idArray[i] = (beanCreateID + i + 1).ToString();
                _posArray[i] = GetOnePisitionSafe();
            }
        }

        // The current beanCreateID goes along as lastLength so receivers can drop stale batches.
        photonView.RPC(Method_RPC_MyManagerAddBeans, RpcTarget.All, _idArray, _posArray, PlayerCtrl.LocalPlayerInstance.OwnerID, beanCreateID, beanType, isDeath, deathPos);
    }

    /// <summary>
    /// Creates one passive skill bean with an owner-prefixed id, near deathPos or anywhere on the
    /// map; skipped below guide level 2 and in lava modes.
    /// </summary>
    public void CreatePassiveSKBean(int beanType, Vector3 deathPos, bool isDeath)
    {
        if (GameDataManager.GuideLevel < 2 || GameDataManager.RoomType == RoomType.LavaRank
            || GameDataManager.RoomType == RoomType.LavaRankDeadFight
            || GameDataManager.RoomType == RoomType.LavaGuide
            || GameDataManager.RoomType == RoomType.LaveSeason)
        {
            return;
        }

        string _id = PlayerCtrl.LocalPlayerInstance.OwnerID + "_" + LaunchManager.instance.gameTimeInt + "_" + deathBeanCreateCount;
        deathBeanCreateCount++;
        Vector2 _pos;
        if (isDeath)
            _pos = GetOnePisitionSafeAroundDeathPos(deathPos);
        else
            _pos = GetOnePisitionSafe();

        photonView.RPC(Method_RPC_AddPassiveSkillBeans, RpcTarget.All, _id, _pos, beanType, false);
    }

    public void CreatePassiveSKBeanForBox(Vector3 targetPos)
    {
        string _id = PlayerCtrl.LocalPlayerInstance.OwnerID + "_" + LaunchManager.instance.gameTimeInt + "_" + deathBeanCreateCount;
        deathBeanCreateCount++;
        Vector2 _pos = new Vector2(targetPos.x, targetPos.z);

        var skill = BaseRefDataSingleton<RefSkillList>.Instance.GetRandomSkillForBean(MySkillType.PASSIVE);
    }
    /// <summary>
    /// Sends a crystal key pickup of the given pool type at the target's XZ position, with the
    /// delay flag set.
    /// </summary>
    public void CreateBeanForPosition(Vector3 targetPos, BuildingPoolType bType, bool needRandomPos = false)
    {
        string _id = PlayerCtrl.LocalPlayerInstance.OwnerID + "_" + LaunchManager.instance.gameTimeInt + "_" + deathBeanCreateCount;
        deathBeanCreateCount++;
        // Int Range excludes the maximum, so each jitter is -2, -1, 0 or 1; targetPos is a struct
        // copy, so the caller's vector is unchanged.
        if (needRandomPos)
        {
            targetPos.x += UnityEngine.Random.Range(-2, 2);
            targetPos.z += UnityEngine.Random.Range(-2, 2);
        }
        Vector2 _pos = new Vector2(targetPos.x, targetPos.z);
        photonView.RPC(Method_RPC_AddCrystalKey, RpcTarget.All, _id, _pos, (int)bType, true);
    }

    /// <summary>
    /// Spawns one pooled object per recorded id with no object yet, passing deathPos and isDeath on
    /// to BeanSystem.UpdatePosition.
    /// </summary>
    void AddBeansObj(string[] beansIdArray, Vector2[] addBeansArray, int beanType, bool isDeath, Vector3 deathPos)
    {
        var getLength = beansIdArray.Length;
        for (int i = 0; i < getLength; i++)
        {
            if (AllBeansPosDic.ContainsKey(beansIdArray[i]))
            {
                if (!AllBeansObjDic.ContainsKey(beansIdArray[i]))
                {
                    // The bean type integer is used directly as the pool type.
                    var _bpt = (BuildingPoolType)beanType;
                    var getBean = BuildingPool.instance.GetBuildingGO(_bpt);
                    getBean.transform.localScale = Vector3.one;
                    // The XZ pair becomes world X and Z at a fixed height of 0.6.
                    var _pos = new Vector3(addBeansArray[i].x, 0.6f, addBeansArray[i].y);
                    getBean.GetComponent<BeanSystem>().UpdatePosition(_pos, deathPos, isDeath);
                    getBean.GetComponent<BeanSystem>().beanID = beansIdArray[i];
                    getBean.GetComponent<BeanSystem>().beanType = beanType;
                    AllBeansObjDic.Add(beansIdArray[i], getBean);
                }
                else
                {
                    DebugGame.LogWarning("AllBeansObjDicbu不该包含ID = " + beansIdArray[i], DebugColor.Null);
                }
            }
        }
    }

    /// <summary>
    /// Same spawning as AddBeansObj for a single bean, except the spawn position is passed in both
    /// position arguments and needDelay takes the isDeath slot.
    /// </summary>
    public void AddPassiveSkillBeanObj(string beansId, Vector2 addBeanPos, int beanType, bool needDelay = false)
    {
        if (AllBeansPosDic.ContainsKey(beansId))
        {
            if (!AllBeansObjDic.ContainsKey(beansId))
            {
                var getBean = BuildingPool.instance.GetBuildingGO((BuildingPoolType)beanType);
                getBean.transform.localScale = Vector3.one;
                var _pos = new Vector3(addBeanPos.x, 0.6f, addBeanPos.y);
                getBean.GetComponent<BeanSystem>().UpdatePosition(_pos, _pos, needDelay);
                getBean.GetComponent<BeanSystem>().beanID = beansId;
                getBean.GetComponent<BeanSystem>().beanType = beanType;
                AllBeansObjDic.Add(beansId, getBean);
            }
            else
            {
                DebugGame.LogWarning("AllBeansObjDicbu不该包含ID = " + beansId, DebugColor.Null);
            }
        }
    }

    /// <summary>
    /// Crystal key variant of AddPassiveSkillBeanObj with identical steps.
    /// </summary>
    void AddCrystalKeyObj(string beansId, Vector2 addBeanPos, int beanType, bool needDelay = false)
    {
        if (AllBeansPosDic.ContainsKey(beansId))
        {
            if (!AllBeansObjDic.ContainsKey(beansId))
            {
                var _bpt = (BuildingPoolType)beanType;
                var getBean = BuildingPool.instance.GetBuildingGO(_bpt);

                getBean.transform.localScale = Vector3.one;
                var _pos = new Vector3(addBeanPos.x, 0.6f, addBeanPos.y);
                getBean.GetComponent<BeanSystem>().UpdatePosition(_pos, _pos, needDelay);
                getBean.GetComponent<BeanSystem>().beanID = beansId;
                getBean.GetComponent<BeanSystem>().beanType = beanType;

                AllBeansObjDic.Add(beansId, getBean);
            }
            else
            {
                DebugGame.LogWarning("AllBeansObjDicbu不该包含ID = " + beansId, DebugColor.Null);
            }
        }
    }

    /// <summary>
    /// Shows a pooled "+exp" popup parented to the local player at its origin; 25 shows "+25".
    /// </summary>
    public void CreateExpsObj(int _exp)
    {
        var expObj = BuildingPool.instance.GetBuildingGO(BuildingPoolType.EXPAdd);
        expObj.transform.SetParent(PlayerCtrl.LocalPlayerInstance.transform);
        expObj.transform.localPosition = Vector3.zero;
        expObj.transform.localScale = Vector3.one;
        expObj.GetComponent<OnDestory>().text.text = "+" + _exp;
    }

    /// <summary>
    /// Adopts the sender's counter, so this client's later map batches continue its numbering;
    /// positions are recorded at once, and objects are spread over frames.
    /// </summary>
    public void AddLotBeanOnEnterRoom(string[] bIdArray, Vector2[] beansArray, int bCreateID)
    {
        beanCreateID = bCreateID;
        for (int i = 0; i < bIdArray.Length; i++)
        {
            if (!AllBeansPosDic.ContainsKey(bIdArray[i]))
            {
                AllBeansPosDic.Add(bIdArray[i], beansArray[i]);
            }
        }
        StartCoroutine(AddLotBeansObj(bIdArray, beansArray));
    }

    /// <summary>
    /// Spawns at most one bean per frame and yields after every index, including skipped ones;
    /// every bean uses pool type BEAN_1 and is placed directly.
    /// </summary>
    IEnumerator AddLotBeansObj(string[] beansIdArray, Vector2[] addBeansArray)
    {
        for (int i = 0; i < beansIdArray.Length; i++)
        {
            if (AllBeansPosDic.ContainsKey(beansIdArray[i]))
            {
                if (!AllBeansObjDic.ContainsKey(beansIdArray[i]))
                {
                    var getBean = BuildingPool.instance.GetBuildingGO(BuildingPoolType.BEAN_1);
                    getBean.transform.localScale = Vector3.one;
                    getBean.transform.position = new Vector3(addBeansArray[i].x, 0.6f, addBeansArray[i].y);
                    getBean.GetComponent<BeanSystem>().beanID = beansIdArray[i];
                    AllBeansObjDic.Add(beansIdArray[i], getBean);
                }
                else
                {
                    DebugGame.LogWarning("AllBeansObjDicbu不该包含ID = " + beansIdArray[i], DebugColor.Null);
                }
            }
            yield return null;
        }
    }



    /// <summary>
    /// Rejection sampling: up to 20 random points in a 60 by 60 square around the origin. Each
    /// point is tested by a radius 0.4 sphere cast down 30 units from 30 above it against layer
    /// mask 66560, and any hit rejects the point. If all 20 fail, Vector2.zero is returned.
    /// </summary>
    public Vector2 GetOnePisitionSafe()
    {
        Vector2 targetPos = Vector2.zero;
        bool isReady = false;

        int count = 0;
        do
        {
            count++;
            if (count > 20)
            {
                break;
            }
            Vector3 posTemp = new Vector3(UnityEngine.Random.Range(-30f, 30f), 0.6f, UnityEngine.Random.Range(-30f, 30f));

            RaycastHit hit;
            if (Physics.SphereCast(posTemp + new Vector3(0, 30, 0), 0.4f, Vector3.down, out hit, 30, 66560))
            {
                continue;
            }
            targetPos = new Vector2(posTemp.x, posTemp.z);
            isReady = true;
        } while (!isReady);

        return targetPos;
    }

    /// <summary>
    /// Same sampling with caller-chosen bounds and radius; the sphere starts 40 above yHeight plus
    /// twice the radius and travels 40, so with yHeight 0 and radius 0.5 it sweeps from 41 down to
    /// 1.
    /// </summary>
    public Vector2 GetOnePisitionSafe(float boundSize, float yHeight, float circleRadius)
    {
        Vector2 targetPos = Vector2.zero;
        bool isReady = false;

        int count = 0;
        do
        {
            count++;
            if (count > 20)
            {
                break;
            }
            Vector3 posTemp = new Vector3(UnityEngine.Random.Range(-boundSize, boundSize), yHeight + circleRadius * 2, UnityEngine.Random.Range(-boundSize, boundSize));

            RaycastHit hit;
            if (Physics.SphereCast(posTemp + new Vector3(0, 40, 0), circleRadius, Vector3.down, out hit, 40, 66560))
            {
                continue;
            }
            targetPos = new Vector2(posTemp.x, posTemp.z);
            isReady = true;
        } while (!isReady);

        return targetPos;
    }

    /// <summary>
    /// Samples within a square offset of 2.5 around deathPos, or 1 while guide level is below 2;
    /// after 20 blocked tries it returns Vector2.zero, not deathPos.
    /// </summary>
    public Vector2 GetOnePisitionSafeAroundDeathPos(Vector3 deathPos)
    {
        Vector2 targetPos = Vector2.zero;
        bool isReady = false;
        float _offD = 2.5f;
        if (GameDataManager.GuideLevel < 2)
        {
            _offD = 1f;
        }
        int count = 0;
        do
        {
            count++;
            if (count > 20)
            {
                break;
            }
            Vector3 posTemp = new Vector3(deathPos.x + UnityEngine.Random.Range(-_offD, _offD), 0.6f, deathPos.z + UnityEngine.Random.Range(-_offD, _offD));

            RaycastHit hit;
            if (Physics.SphereCast(posTemp + new Vector3(0, 30, 0), 0.4f, Vector3.down, out hit, 30, 66560))
            {
                continue;
            }
            targetPos = new Vector2(posTemp.x, posTemp.z);
            isReady = true;
        } while (!isReady);

        return targetPos;
    }


    /// <summary>
    /// RpcTarget.All includes the sender, so the sender removes the bean through the same RPC path
    /// as everyone else.
    /// </summary>
    public void BeanWannaFly(string bID, string playerID)
    {
        photonView.RPC(Method_RPC_BeanFly, RpcTarget.All, bID, playerID);
    }

    /// <summary>
    /// 玩家死了
    /// </summary>
    /// <param name="reborn"></param>
    public void Death(Action reborn)
    {
        // The panel is built under Canvas_T, reparented to Ins_Layer_Top_3 and reset to zero
        // position and unit scale; each death re-registers the callbacks, so the latest reborn
        // action is the one the panel uses.
        if (deathPanel_T == null)
        {
            deathPanel_T = Instantiate(deathPanelPrefab, Canvas_T).transform;
            deathPanel_T.SetParent(Ins_Layer_Top_3);
            deathPanel_T.localPosition = Vector3.zero;
            deathPanel_T.localScale = Vector3.one;
            deathPanel_T.GetComponent<DeathPanel>().regDeathDelegate(reborn, LeaveRoom);
        }
        else
        {
            deathPanel_T.gameObject.SetActive(true);
            deathPanel_T.GetComponent<DeathPanel>().regDeathDelegate(reborn, LeaveRoom);
        }

    }

    float transValue = 0;

    /// <summary>
    /// Stops every coroutine this component started, such as the bean loop, robot spawning and
    /// reborn delays, before leaving; OnLeftRoom then loads the UI scene.
    /// </summary>
    private void RefreshUpdateTrans()
    {
        StopAllCoroutines();
        PhotonNetwork.LeaveRoom(true);
    }

    /// <summary>
    /// Hides the player button UI, if present, before leaving.
    /// </summary>
    public void LeaveRoom()
    {
        transValue = 0;
        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.gameObject.SetActive(false);
        }
        RefreshUpdateTrans();
    }

    #region 设置面板的消息工作
    public void OpenSettingWnd()
    {
        CommonFunction.SetObjActive(Obj_SettingPanel, true);
    }

    /// <summary>
    /// Closing settings also closes the exit confirmation.
    /// </summary>
    public void CloseSettingWnd()
    {
        CommonFunction.SetObjActive(Obj_SettingPanel, false);
        ClosePanelExitWnd();
    }

    public void OpenPanelExitWnd()
    {
        CommonFunction.SetObjActive(objPanelExit, true);
    }

    public void ClosePanelExitWnd()
    {
        CommonFunction.SetObjActive(objPanelExit, false);
    }

    void LoadArena()
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            DebugGame.LogError("PhotonNetwork : Trying to Load a level but we are not the master Client");
        }
    }

    //游戏内切换声音
    void OnMusicBgValueChanged(bool _isOn)
    {
        // Saves the choice as 1 or 0 so MgrMusic.ResetIsOn can reload it, then pauses the
        // background music or starts it with arguments 4 and 1.
        PlayerPrefs.SetInt("IsPlayBGMKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetIsOn();

        if (!_isOn)
        {
            MgrMusic.Instance.BGMPause();
        }
        else
        {
            MgrMusic.Instance.BGMPlay(4, 1);
        }
    }

    void OnMusicValueChanged(bool _isOn)
    {
        PlayerPrefs.SetInt("IsPlayClipKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetIsOn();
    }

    /// <summary>
    /// Fix on saves 0 and sets BattleOpType false; off saves 1 and sets it true, matching how Awake
    /// sets the toggles.
    /// </summary>
    void OnOpFixChanged(bool _isOn)
    {
        if (_isOn)
        {
            PlayerPrefs.SetInt("BattleOpTypeKey", 0);
            MgrMusic.Instance.BattleOpType = false;
        }
        else
        {
            PlayerPrefs.SetInt("BattleOpTypeKey", 1);
            MgrMusic.Instance.BattleOpType = true;
        }
    }

    void OnTog_FpsValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);
    }

    void OnTog_PingValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click);
    }

    /// <summary>
    /// Returns a random unused color and removes it; after all ten are handed out, every call
    /// returns white.
    /// </summary>
    public Color GetNameColor()
    {
        if (ColorList.Count > 0)
        {
            var getIndex = RandomTool.Range(0, ColorList.Count);
            Color getColor = ColorList[getIndex];
            ColorList.Remove(getColor);
            return getColor;
        }
        else
        {
            return Color.white;
        }
    }
#endregion
/// <summary>
/// Spawns the local character once the frame ends, using the local player's JSON from room
/// properties; missing or unreadable data leaves the room and stops.
/// </summary>
private IEnumerator CreateOne(bool needRandom = false)
    {
        yield return new WaitForEndOfFrame();
        var _teamIDNumDic = PhotonNetwork.CurrentRoom.GetTeamPosID_Dic();
        int index = 0;
        PlayerPrivateData _ppData = null;
        if (LaunchManager.instance != null)
        {
            var _js = PhotonNetwork.CurrentRoom.GetJson("ID_" + GameDataManager.PlayerID);
            var _data = JsonUtilityPlus.ToObjectFromJS(_js);
            if (string.IsNullOrEmpty(_js) || _data == null)
            {
                PhotonNetwork.LeaveRoom(true);
                Debug.LogError("玩家数据未准备！！！");
                yield break;
            }
            _ppData = new PlayerPrivateData(_data);
            index = _ppData.ModelId;
            _ppData.ModelId = index;
        }
        // needRandom replaces the stored model id with a random index in the prefab list.
        if (needRandom)
        {
            index = UnityEngine.Random.Range(0, playerPrefabList.Count);
        }
        var modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(index);
        // The first prefab whose name equals the model name is spawned; with no match, no
        // character is spawned.
        foreach (var item in playerPrefabList)
        {
            if (item.name == modelData.ModelName)
            {
                var itemPrefab = item;
                // Below guide level 2 the character spawns at reborn point 0 with a guide arrow
                // attached as a child.
                if (GameDataManager.IsOpenGuide && GameDataManager.GuideLevel < 2)
                {
                    var player = PhotonNetwork.Instantiate(itemPrefab.name, this.GetRebornPositionList()[0].position, Quaternion.identity, 0);

                    GameObject keyF = Instantiate(Resources.Load("Guide/GuideArrow")) as GameObject;
                    keyF.transform.SetParent(player.transform);
                    keyF.transform.localPosition = Vector3.zero;

                }
                else
                {
                    var teamRebornIndex = 0;
                    DebugGame.Log("创建本地玩家！！！", DebugColor.Custom_PurplePlus);
                    switch (GameDataManager.RoomType)
                    {
                        case RoomType.SelfRoom:
                        case RoomType.TeamRank:
                            // Team rooms find the team's reborn group from the room's team
                            // position map and pick a random point in it.
                            teamRebornIndex = _teamIDNumDic[LaunchManager.instance.localPlayerTeamID];
                            var getPlayer = PhotonNetwork.Instantiate(itemPrefab.name, GetRandomPos(teamRebornIndex), Quaternion.identity, 0).GetComponent<PlayerCtrl>();
                            getPlayer.OwnerID = GameDataManager.PlayerID;
                            break;
                        case RoomType.SoloRank:
                        case RoomType.TrainingRoom:
                        case RoomType.LaveSeason:
                        case RoomType.LavaRank:
                        case RoomType.LavaRankDeadFight:
                        case RoomType.LavaGuide:
                            // Solo and lava rooms use a fixed slot, TeamID modulo 10000 minus 1,
                            // for both position and rotation; TeamID 10003 gives slot 2.
                            var _r = GetRandomRotation2(_ppData.TeamID % 10000 - 1);
                            var getPlayer2 = PhotonNetwork.Instantiate(itemPrefab.name, GetRandomPos2(_ppData.TeamID % 10000 - 1), _r, 0).GetComponent<PlayerCtrl>();
                            getPlayer2.OwnerID = GameDataManager.PlayerID;
                            break;
                        default:
                            break;
                    }
                }
                break;
            }
        }


        // Fills the team-to-text map the same way RefreshTowerCount does, when at least three
        // texts exist.
        if (this.GetTowerCountTextList().Count >= 3)
        {
            switch (LaunchManager.instance.localPlayerTeamID)
            {
                case 1:
                    teamFlagCountText_Dict.Add(1, this.GetTowerCountTextList()[0]);
                    teamFlagCountText_Dict.Add(2, this.GetTowerCountTextList()[1]);
                    teamFlagCountText_Dict.Add(3, this.GetTowerCountTextList()[2]);
                    break;
                case 2:
                    teamFlagCountText_Dict.Add(1, this.GetTowerCountTextList()[1]);
                    teamFlagCountText_Dict.Add(2, this.GetTowerCountTextList()[0]);
                    teamFlagCountText_Dict.Add(3, this.GetTowerCountTextList()[2]);
                    break;
                case 3:
                    teamFlagCountText_Dict.Add(1, this.GetTowerCountTextList()[2]);
                    teamFlagCountText_Dict.Add(2, this.GetTowerCountTextList()[1]);
                    teamFlagCountText_Dict.Add(3, this.GetTowerCountTextList()[0]);
                    break;
                default:
                    DebugGame.Log("初始化未获取到localPlayerTeamID=" + LaunchManager.instance.localPlayerTeamID, DebugColor.Red);
                    break;
            }
        }
    }


    /// <summary>
    /// Spawns one robot from its room JSON; a null entry aborts. The robot is marked created, the
    /// room robot count goes down by one, an AIConfig from 1 to 15 is added, and the updated JSON
    /// is written back to the room before spawning.
    /// </summary>
    public void CreateOneRobot(string id, bool needmove, bool isGuid, int _index = 0)
    {
        var _js = PhotonNetwork.CurrentRoom.GetJson("ID_" + id);

        if (_js != null)
        {
            DebugGame.Log("<Color=Cyan>获取到机器人数据：</Color>\n" + _js, DebugColor.Null);
        }
        else
        {
            Debug.LogError("机器人数据未初始化，无法生成机器人，请检查");
            return;
        }

        var _teamIDNumDic = PhotonNetwork.CurrentRoom.GetTeamPosID_Dic();
        var _data = JsonUtilityPlus.ToObjectFromJS(_js);
        var _ppData = new PlayerPrivateData(_data);
        // isCreated is set before serialization, so it reaches the JSON written back to the room.
        _ppData.isCreated = true;
        _data = _ppData.ToJson();
        var _robotIDuse = PhotonNetwork.CurrentRoom.GetRoomRobotNum();
        _robotIDuse -= 1;
        PhotonNetwork.CurrentRoom.SetRoomRobotNum(_robotIDuse);
        // Int Range excludes the maximum, so AIConfig ranges from 1 to 15.
        _data.Add("AIConfig", UnityEngine.Random.Range(1, 16));
        var setPPDataJSON = _data.ToStringForJS();
        PhotonNetwork.CurrentRoom.SetJson("ID_" + id, setPPDataJSON);

        // The character's data is rebuilt from the updated JSON so it includes AIConfig and
        // isCreated.
        var ppData_s = new PlayerPrivateData(_data);
        GameObject _spPrefab = null;

        var modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(ppData_s.ModelId);
        // A model name with no matching prefab leaves _spPrefab null.
        foreach (var item in playerPrefabList)
        {
            if (item.name == modelData.ModelName)
            {
                _spPrefab = item;
                break;
            }
        }
        int teamRebornIndex = 0;
        Vector3 getRandomPos = Vector3.zero;
        Quaternion getRandomRotation = Quaternion.identity;
        //如果是新手引导关卡
        if (GameDataManager.GuideLevel < 2)
        {
            // Guide robots use reborn point 1 by default; local step 5 uses point 2 and step 8
            // uses 2 plus _index.
            getRandomPos = this.GetRebornPositionList()[1].position;
            switch (GuideLevel)
            {
                case 2:
                    getRandomPos = this.GetRebornPositionList()[1].position;
                    break;
                case 5:
                    getRandomPos = this.GetRebornPositionList()[2].position;
                    break;
                case 8:
                    getRandomPos = this.GetRebornPositionList()[2 + _index].position;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Team modes pick a random point in the robot's team group; solo and lava modes use
            // the fixed TeamID slot and its rotation.
            if (GameDataManager.RoomType != RoomType.LavaRank && GameDataManager.RoomType != RoomType.SoloRank &&
                GameDataManager.RoomType != RoomType.LavaRankDeadFight && GameDataManager.RoomType != RoomType.LavaGuide &&
                GameDataManager.RoomType != RoomType.LaveSeason)
            {
                teamRebornIndex = _teamIDNumDic[ppData_s.TeamID];
                getRandomPos = GetRandomPos(teamRebornIndex);
            }
            else
            {
                getRandomPos = GetRandomPos2(ppData_s.TeamID % 10000 - 1);
                getRandomRotation = GetRandomRotation2(ppData_s.TeamID % 10000 - 1);
            }
        }

        // Created as a room-owned scene object, not owned by any single client.
        var getPlayer = PhotonNetwork.InstantiateSceneObject(_spPrefab.name, getRandomPos, getRandomRotation, 0).GetComponent<PlayerCtrl>();

        // Below guide level 2 the robot also gets a marker above it and a birth effect at ground
        // height 0.12.
        if (GameDataManager.GuideLevel < 2)
        {
            //看我！气泡
            GameObject keyF = Instantiate(Resources.Load("ZX_Skill/Effect/Jiantou")) as GameObject;
            keyF.transform.SetParent(getPlayer.characterAni.transform);
            keyF.transform.localPosition = new Vector3(0, -1.2f, 0);

            //重生动画
            GameObject reborn = GamePool.instance.GetGO("Char_Birth", true);
            reborn.transform.position = new Vector3(getPlayer.transform.position.x, 0.12f, getPlayer.transform.position.z);
        }

        // The controller receives the rebuilt data, is flagged as a robot, and is linked back from
        // that data.
        getPlayer.ppData = ppData_s;
        getPlayer.OwnerID = ppData_s.PlayerID;
        getPlayer.isRobot = true;
        getPlayer.ppData.BaseCtrl = getPlayer;
        getPlayer.ppData.isConnected = true;
    }

    /// <summary>
    /// Variant of CreateOneRobot that forces the model id and spawns at the given position with
    /// identity rotation, skipping the guide placement and effects.
    /// </summary>
    public void CreateRobotByModelId(int modelId, int id, Vector3 pos)
    {
        var _js = PhotonNetwork.CurrentRoom.GetJson("ID_" + id);

        if (_js != null)
        {
            DebugGame.Log("<Color=Cyan>获取到机器人数据：</Color>\n" + _js, DebugColor.Null);
        }
        else
        {
            Debug.LogError("机器人数据未初始化，无法生成机器人，请检查");
            return;
        }

        var _teamIDNumDic = PhotonNetwork.CurrentRoom.GetTeamPosID_Dic();

        var _data = JsonUtilityPlus.ToObjectFromJS(_js);
        var _ppData = new PlayerPrivateData(_data);
        _ppData.isCreated = true;
        // The forced model id is set before serialization, so it is stored in the room JSON as
        // well.
        _ppData.ModelId = modelId;
        _data = _ppData.ToJson();

        var _robotIDuse = PhotonNetwork.CurrentRoom.GetRoomRobotNum();
        _robotIDuse -= 1;

        _data.Add("AIConfig", UnityEngine.Random.Range(1, 16));
        PhotonNetwork.CurrentRoom.SetRoomRobotNum(_robotIDuse);

        var setPPDataJSON = _data.ToStringForJS();
        PhotonNetwork.CurrentRoom.SetJson("ID_" + id, setPPDataJSON);

        var ppData_s = new PlayerPrivateData(_data);

        var modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(ppData_s.ModelId);
        GameObject _spPrefab = null;
        foreach (var item in playerPrefabList)
        {
            if (item.name == modelData.ModelName)
            {
                _spPrefab = item;
                break;
            }
        }

        var getPlayer = PhotonNetwork.InstantiateSceneObject(_spPrefab.name, pos, Quaternion.identity, 0).GetComponent<PlayerCtrl>();

        getPlayer.ppData = ppData_s;
        getPlayer.OwnerID = ppData_s.PlayerID;
        getPlayer.isRobot = true;
        getPlayer.ppData.BaseCtrl = getPlayer;
        getPlayer.ppData.isConnected = true;
    }

    /// <summary>
    /// Re-creates a human player's character from its room JSON as a scene object at pos, owned by
    /// the local client and hidden until the reborn delay ends; no room data is changed.
    /// </summary>
    public void CreateNewOne(string id, Vector3 pos)
    {
        var _js = PhotonNetwork.CurrentRoom.GetJson("ID_" + id);

        if (_js != null)
        {
            DebugGame.Log("<Color=Cyan>获取到数据：</Color>\n" + _js, DebugColor.Null);
        }
        else
        {
            Debug.LogError("数据未初始化，无法生成，请检查");
            return;
        }
        var _data = JsonUtilityPlus.ToObjectFromJS(_js);
        var ppData_s = new PlayerPrivateData(_data);
        var modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(ppData_s.ModelId);
        GameObject _spPrefab = null;
        foreach (var item in playerPrefabList)
        {
            if (item.name == modelData.ModelName)
            {
                _spPrefab = item;
                break;
            }
        }
        // Raised by 0.5 above the given position.
        pos += Vector3.up * 0.5f;
        var getPlayer = PhotonNetwork.InstantiateSceneObject(_spPrefab.name, pos, Quaternion.identity, 0).GetComponent<PlayerCtrl>();

        getPlayer.ppData = ppData_s;
        getPlayer.OwnerID = ppData_s.PlayerID;
        getPlayer.isRobot = false;
        getPlayer.ppData.BaseCtrl = getPlayer;
        getPlayer.ppData.isConnected = true;
        //转移拥有人，下线前应还原，此句在重新登录接入时需要
        getPlayer.photonView.TransferOwnership(PhotonNetwork.LocalPlayer);
        // Hidden through the renderer and the ISHIDE state flag until PlayerDelayReborn runs.
        getPlayer.smRender.enabled = false;
        getPlayer.playerStateNum[(int)PLSTATE.ISHIDE] = 1;
        // Runs on this manager, so StopAllCoroutines in RefreshUpdateTrans also stops this reborn.
        StartCoroutine(getPlayer.PlayerDelayReborn(pos));
    }

    /// <summary>
    /// Waits frame by frame until the controller reports InitDown.
    /// </summary>
    IEnumerator waitCreateDown(PlayerCtrl pc)
    {
        while (!pc.InitDown)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Records the step and, while the global guide level is below 3, sets the guide text and the
    /// step's effects. Step 2 boosts SkillDamagePer by 4 and requests a robot, steps 5 and 8
    /// request more robots, step 6 opens unready scene items, and step 10 shows the end object and
    /// leaves after a 2000 timer delay.
    /// </summary>
    public void UpdateLocalGuide(int Step)
    {
        // GuideLevel is stored even when no step action runs.
        GuideLevel = Step;
        if (GameDataManager.GuideLevel < 3)
        {
            switch (Step)
            {
                case 1:
                    this.GetGuideText().text = "请操作摇杆移动角色去地图中的 <color=#9ACDFFFF>传送门</color>";
                    break;
                case 2:
                    // Adds a 4 SkillDamagePer addition to the local player's totals before its
                    // first fight.
                    var ba = new BufferAddition();
                    ba.SkillDamagePer = 4;
                    PlayerCtrl.LocalPlayerInstance.TotalAddition.AddProperty(ba);
                    LaunchManager.instance.CreateOneRobot(1, 0, 0);
                    this.GetGuideText().text = "很好！你已经学会了如何使用传送门，现在开始学习如何战斗吧！请使用屏幕右下角的 <color=#9ACDFFFF> 技能 </color> 打败敌人！";
                    break;
                case 3:
                    MyGameManager.Instance.SetGuideStep(2, 2);
                    this.GetGuideText().text = "很好！快去获取你的战利品吧！请操作摇杆移动角色去拾取地图中的 <color=#9ACDFFFF>全部蓝色水晶</color>";
                    break;
                case 4:
                    SetGuideStep(2, 1);
                    this.GetGuideText().text = "很好！你已经学会了如何升级，现在选择一个升级奖励的被动技能吧！请在屏幕中心的 <color=#9ACDFFFF> 三个被动技能 </color> 选择一个点击！";
                    break;
                case 5:
                    SetGuideStep(2, 3);
                    LaunchManager.instance.CreateOneRobot(1, 0, 10);
                    this.GetGuideText().text = "你已经升级了你的被动技能，<color=#9ACDFFFF> 更强大的敌人 </color> 已经锁定了你，击败他！";

                    break;
                case 6:
                    SetGuideStep(3, 2);
                    GameMaster.instance.OpenAllUnReadySceneItem();
                    this.GetGuideText().text = "哇塞！居然出现了宝箱！快 <color=#9ACDFFFF> 移动至宝箱处 </color> 打开它吧！";
                    break;
                case 7:
                    SetGuideStep(3, 1);
                    SetGuideStep(4, 2);
                    this.GetGuideText().text = "你获得了一把水晶钥匙！他可以用来开启 <color=#9ACDFFFF> 地图机关 </color>！快延着脚下的指示器前往开启机关吧~ ";
                    break;
                case 8:
                    SetGuideStep(4, 1);
                    SetGuideStep(5, 2);
                    this.GetGuideText().text = "嗯哼~一个敌人是不是非常轻松？接下来可是要面对5个敌人噢~ 先用走到黄色位置用你的水晶开启暗塔吧！";
                    LaunchManager.instance.CreateOneRobot(5, 0, 0);
                    break;
                case 9:
                    SetGuideStep(5, 1);
                    this.GetGuideText().text = "你通过开启暗塔给敌方造成巨额伤害！现在，趁他们虚弱 <color=#9ACDFFFF> 消灭全部敌人 </color>吧~！ ";
                    break;
                case 10:
                    CommonFunction.SetObjActive(this.GetGuideEndObj(), true);
                    TimerSystem.Inst.AddTimer(2000, () =>
                    {
                        PhotonNetwork.LeaveRoom(true);
                    });
                    break;
                default:
                    break;
            }
        }
    }

    public void SetGuideStep(int guideNum, int step)
    {
    }


    /// <summary>
    /// Gathers the reborn points of one team and picks one by an index drawn from the full list
    /// count divided by 3. With 12 points the index is 0 to 3, so each team needs at least a third
    /// of the points, and the team list must not be empty.
    /// </summary>
    public Vector3 GetRandomPos(int _teamId)
    {
        var index = UnityEngine.Random.Range(0, this.GetTeamRebornPositionList().Count / 3);
        List<Transform> list = new List<Transform>();
        foreach (RebornPosition item in this.GetTeamRebornPositionList())
        {
            if (item.teamId == _teamId)
            {
                list.Add(item.transformPos);
            }
        }
        if (list.Count == 0)
        {
            Debug.LogError("没有设置重生点，请检查");
        }
        return list[index].position;
    }

    /// <summary>
    /// Returns a fixed slot, not a random one: the reborn point at _index.
    /// </summary>
    public Vector3 GetRandomPos2(int _index)
    {
        DebugGame.Log("GetRandomPos2 ========按下标获取固定点==========> " + _index, DebugColor.Null);
        return this.GetRebornPositionList()[_index].position;
    }

    /// <summary>
    /// Rotation of the same fixed slot used by GetRandomPos2.
    /// </summary>
    public Quaternion GetRandomRotation2(int _index)
    {
        return this.GetRebornPositionList()[_index].rotation;
    }

    /// <summary>
    /// Any reborn point, chosen uniformly.
    /// </summary>
    public Vector3 GetRandomPos3()
    {
        var _index = UnityEngine.Random.Range(0, this.GetRebornPositionList().Count);
        DebugGame.Log("GetRandomPos3 ========获取随机点==========> " + _index, DebugColor.Null);
        return this.GetRebornPositionList()[_index].position;
    }

    /// <summary>
    /// Fires five shots of the skill from the caller's position through a coroutine on this
    /// manager.
    /// </summary>
    public void CustomSkill9001(SkillParameterData spdata, PlayerCtrl pc)
    {
        StartCoroutine(delayShotMore(spdata, pc));
    }

    /// <summary>
    /// Sends five skill actions 0.1 seconds apart, each with a fresh bullet id. The base position
    /// is read once, so each shot's jitter of up to 0.5 in X and Z does not build up; the same
    /// spdata is changed and serialized again before every send.
    /// </summary>
    private IEnumerator delayShotMore(SkillParameterData spdata, PlayerCtrl pc)
    {
        var pos = spdata.bornV3;
        for (int i = 0; i < 5; i++)
        {
            spdata.instanceID = pc.GetBulletID();
            spdata.bornV3 = pos + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 0, UnityEngine.Random.Range(-0.5f, 0.5f));
            pc.photonView.RPC("RPC_SkillAction", RpcTarget.All, spdata.ToJson().ToStringForJS());
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Loads the countdown canvas once and reuses it; a positive num shows that number, and zero or
    /// less hides it.
    /// </summary>
    public void ShowRebornCountDown(int num)
    {
        if (rebornCountDownObj == null)
        {
            rebornCountDownObj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Canvas_RebornCountDown"));
            var getTs = rebornCountDownObj.transform.GetComponentsInChildren<Text>();
            for (int i = 0; i < getTs.Length; i++)
            {
                // Texts shorter than three characters are taken as the number field, the last one
                // found wins, and all other texts get language entry 200204.
                if (getTs[i].text.Length < 3)
                {
                    rebornCountDownText = getTs[i];
                }
                else
                {
                    getTs[i].text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(200204);
                }
            }
        }

        if (num > 0)
        {
            rebornCountDownObj.SetActive(true);
            rebornCountDownText.text = num.ToString();
        }
        else
        {
            rebornCountDownObj.SetActive(false);
        }
    }

    private void OnApplicationPause(bool pause)
    {
        DebugGame.Log("暂停：" + pause + "|" + Time.realtimeSinceStartup, DebugColor.Null);
        // Only resuming acts; pausing does nothing.
        if (!pause)
        {
            // Skipped once when LookAds is set.
            if (!LookAds)
            {
                if (!_notLeaveRoom)
                {
                    // In lava modes a running WarlockBattle is forced out of the room first, then
                    // the normal LeaveRoom follows.
                    if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide
                        || GameDataManager.RoomType == RoomType.LaveSeason)
                    {
                        if (GameModeManager.Instance != null && GameModeManager.Instance.GameMode != null
                            && (GameModeManager.Instance.GameMode as GameMode_WarlockBattle) != null)
                        {
                            (GameModeManager.Instance.GameMode as GameMode_WarlockBattle).ForceOutRoom();
                        }
                    }
                    LeaveRoom();
                }
                else
                {
                    Debug.LogError("退出了" + System.DateTime.Now);
                    // With _notLeaveRoom set the room is kept and the current game mode ends the
                    // match.
                    GameModeManager.Instance.GameMode.GameOver();
                }
            }
            // Cleared on every resume, so the LookAds skip lasts for one resume only.
            LookAds = false;
        }
    }
}
