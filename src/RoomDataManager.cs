/*
 * Keeps the room-wide registry of player and robot data for a Photon match, and builds rankings,
 * score crediting and target searches from it. Start reads the per-player JSON that the room's
 * custom properties hold under keys with the ID_Tick prefix into allInitPlayer_Dic. On the master
 * client it then calls CreateRobot to queue robots not yet created for MyGameManager.
 * BackupAllPlayerDataInRoom writes the same keys back later. Controllers register through
 * AddPlayer or AddGamePlayer, which fill _list and allPlayer_Dic, and the ranking, death and
 * search methods all read those two collections. Kill and assist credit is sent as
 * RPC_AddScoreToPlayer calls on LaunchManager's view, and a looping coroutine lets a non-master
 * client claim the master role when the master's ping looks bad.
 */
using Photon.Pun;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Singleton component: Awake stores the object in the static instance field, so one that awakes
/// later replaces an earlier one there.
/// </summary>
public class RoomDataManager : MonoBehaviourPunCallbacks
{

    /// <summary>
    /// Prefix of room property keys that hold one player's JSON. Its length of three is what the
    /// Substring(0, 3) checks compare against, so only keys of the form ID_ plus an ID are read.
    /// </summary>
    public const string ID_Tick="ID_";
    public const string Partner_Tick = "Partner_";
    public static RoomDataManager instance = null;
    [HideInInspector]
    public Dictionary<string, PlayerPrivateData> allPlayer_Dic = new Dictionary<string, PlayerPrivateData>();
    /// <summary>
    /// Per-side lists of PlayerCtrl, keyed by SideID and filled by AddPlayer. GetTeamPlayerCtrl
    /// hands out these lists themselves.
    /// </summary>
    private Dictionary<int, List<PlayerCtrl>> OneTeamPlayer_Dic = new Dictionary<int, List<PlayerCtrl>>();
    [HideInInspector]
    public PlayerCtrl firstPC;
    //本地选择被动ID记录
    [HideInInspector]
    public Dictionary<int, List<int>> localPassiveDic = new Dictionary<int, List<int>>();
    public GUIStyle textStyle;
    /// <summary>
    /// onDeath is set by OnDeath and cleared by OnReborn; showDeathMsg is only cleared in this
    /// class.
    /// </summary>
    private bool onDeath = false, showDeathMsg = false;
    public GUIStyle deathMsgStyle;
    public int[] teamFlagScoreArray = new int[3] { 0, 0, 0 };

    /// <summary>
    /// Player data as stored in the room at Start. It is filled only from room properties, so
    /// IsTeamMate, the 10001 ranking and the fallback in GetPlayerDataByPlayerId see players before
    /// their controllers register.
    /// </summary>
    Dictionary<string, PlayerPrivateData> allInitPlayer_Dic = new Dictionary<string, PlayerPrivateData>();
    [HideInInspector]
    public  bool InitDown = false;

    /// <summary>
    /// Cache for TrulyPlayerCount; zero means the players have not been counted yet.
    /// </summary>
    private int RoomTrulyPlayerCount = 0;
    /// <summary>
    /// Last ping read for each human player ID. It is seeded with 1, so the first real reading
    /// nearly always differs.
    /// </summary>
    Dictionary<string, int> playerLastPing_Dic = new Dictionary<string, int>();
    /// <summary>
    /// Number of consecutive checks on which a player's ping read exactly the same as before. A
    /// frozen reading is handled like a bad connection.
    /// </summary>
    Dictionary<string, int> playerSamePingCounter_Dic = new Dictionary<string, int>();
    /// <summary>
    /// Display string rebuilt on every loop from the master client's name, ping and delay counter.
    /// </summary>
    string masterName = string.Empty;
    /// <summary>
    /// Threshold compared with PlayerPing. A master above it triggers a hand-over, and a candidate
    /// must be at or below it to win the first pick.
    /// </summary>
    int ChangeMasterPing = 150;
    /// <summary>
    /// Stall count at which a player counts as frozen: the master triggers a hand-over and a
    /// candidate is excluded.
    /// </summary>
    int ChangeMasterDelayCount = 3;

    [HideInInspector]
    public int RankShowCount = 10;
    /// <summary>
    /// Runs before Start, so the three passive lists exist when Start clears them.
    /// </summary>
    void Awake()
    {
        instance = this;
        localPassiveDic.Add(1, new List<int>());
        localPassiveDic.Add(2, new List<int>());
        localPassiveDic.Add(3, new List<int>());
    }

    // Use this for initialization
    void Start()
    {
        BaseRefDataSingleton<AIConfigList>.Instance.ResetAIConfig();
        // Scales the designed font size by screen height with 1080 as the reference. For example,
        // size 30 on a 540-pixel screen becomes (int)(30 * 0.5) = 15.
        textStyle.fontSize = (int)(textStyle.fontSize * (Screen.height / 1080f));
        deathMsgStyle.fontSize = (int)(deathMsgStyle.fontSize * (Screen.height / 1080f));

        // Walks every room property. Entries with the ID_ prefix are parsed, and an entry with a
        // null value is logged and skipped.
        ExitGames.Client.Photon.Hashtable roomCustomProperties = PhotonNetwork.CurrentRoom.CustomProperties;
        foreach (System.Collections.DictionaryEntry de in roomCustomProperties)
        {
            string key = de.Key.ToString();
            if (key.Substring(0, 3) == ID_Tick)
            {
                if (de.Value != null)
                {
                    string ppDataJson = de.Value.ToString();
                    DebugGame.Log("RoomDataInit获取到房间初始化列表数据：\n" + ppDataJson);
                    JsonValue jsonValue = JsonUtilityPlus.ToObjectFromJS(ppDataJson);
                    PlayerPrivateData p = new PlayerPrivateData(jsonValue);
                    // Keyed by the PlayerID inside the JSON, not by the property key.
                    allInitPlayer_Dic.Add(p.PlayerID, p);
                }
                else
                {
                    DebugGame.Log("获取到房间初始化列表数据为空：" + key);
                }
                
            }
        }

        // Empties the passive lists so the room starts with no local passive IDs recorded.
        localPassiveDic[1].Clear();
        localPassiveDic[2].Clear();
        localPassiveDic[3].Clear();

        InitDown = true;

        // Only the master client asks for robots. CreateRobot also checks the master flag before
        // it starts spawning.
        if (PhotonNetwork.IsMasterClient)
        {
            CreateRobot();
        }
    }

    /// <summary>
    /// Gathers the IDs of robots that appear in the room properties but are not flagged isCreated
    /// into LaunchManager.instance.RobotIDs. On the master client it then starts spawning them with
    /// MyGameManager.BeginCreate. ignoreCheck turns off the delayed recheck during a reconnect.
    /// </summary>
    public void CreateRobot(bool ignoreCheck=false)
    {
        int _robotNum = RoomDataExtensions.GetRoomRobotNum(PhotonNetwork.CurrentRoom);
        // A room configured with zero or fewer robots returns here, except during a reconnect,
        // when the properties are still scanned.
        if (_robotNum <= 0 && !LaunchManager.instance.onReconnect)
        {//为了重连
            return;
        }
        
        // The list is rebuilt from scratch, so IDs from an earlier call are dropped.
        LaunchManager.instance.RobotIDs.Clear();

        ExitGames.Client.Photon.Hashtable roomCustomProperties = PhotonNetwork.CurrentRoom.CustomProperties;
        foreach (System.Collections.DictionaryEntry de in roomCustomProperties)
        {
            string key = de.Key.ToString();
            if (key.Substring(0, 3) == ID_Tick)
            {
                if (de.Value != null)
                {
                    string ppDataJson = de.Value.ToString();
                    DebugGame.Log("RoomDataCreateRobot==>获取到房间初始化列表数据：\n" + ppDataJson);
                    JsonValue jsonValue = JsonUtilityPlus.ToObjectFromJS(ppDataJson);
                    PlayerPrivateData p = new PlayerPrivateData(jsonValue);
                    // Only robots whose stored data is not yet flagged isCreated are queued.
                    if (p.isRobot && !p.isCreated)
                    {
                        LaunchManager.instance.RobotIDs.Add(p.PlayerID);
                    }
                }
                else
                {
                    DebugGame.Log("获取到房间初始化列表数据为空：" + key);
                }

            }
        }

        if (PhotonNetwork.IsMasterClient)
        {
            if (MyGameManager.Instance != null)
            {
                if (LaunchManager.instance.RobotIDs.Count > 0)
                    MyGameManager.Instance.BeginCreate();
                else if (LaunchManager.instance.onReconnect && !ignoreCheck)//重连添加延迟检查
                {
                    StartCoroutine(DelayCheckRobotNumber());
                }

            }
            else
                DebugGame.LogError("MyGameManager.Instance == null");
        }
    }

    /// <summary>
    /// After three seconds, rebuilds RobotIDs from every robot entry in the room properties that
    /// either has no allPlayer_Dic entry or has one whose BaseCtrl is null. This pass ignores the
    /// isCreated flag. MyGameManager.Instance is used directly at the end, so it must still exist
    /// after the wait.
    /// </summary>
    IEnumerator DelayCheckRobotNumber()
    {
        yield return new WaitForSeconds(3f);

        LaunchManager.instance.RobotIDs.Clear();
        ExitGames.Client.Photon.Hashtable roomCustomProperties = PhotonNetwork.CurrentRoom.CustomProperties;
        foreach (System.Collections.DictionaryEntry de in roomCustomProperties)
        {
            string key = de.Key.ToString();
            if (key.Substring(0, 3) == ID_Tick)
            {
                if (de.Value != null)
                {
                    string ppDataJson = de.Value.ToString();
                    DebugGame.Log("重连检查列表数据：\n" + ppDataJson,DebugColor.Blue);
                    JsonValue jsonValue = JsonUtilityPlus.ToObjectFromJS(ppDataJson);
                    PlayerPrivateData p = new PlayerPrivateData(jsonValue);
                    if (p.isRobot)
                    {
                        if ((!allPlayer_Dic.ContainsKey(p.PlayerID)) || allPlayer_Dic[p.PlayerID].BaseCtrl==null)
                        {//allPlayer_Dic没有的机器人才加入创建列表
                            LaunchManager.instance.RobotIDs.Add(p.PlayerID);
                            DebugGame.Log("重连决定添加机器人：\n" + ppDataJson,DebugColor.Yellow);
                        }
                    }
                }
                else
                {
                    DebugGame.Log("获取到房间初始化列表数据为空：" + key);
                }

            }
        }
        if (LaunchManager.instance.RobotIDs.Count > 0)
            MyGameManager.Instance.BeginCreate();
    }

    private void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
    }

    private void OnScoreChanged(int id, int[] scoreArray)
    {
        DebugGame.Log("玩家ID: 分数:" + scoreArray[0] + "|" + scoreArray[1] + "|" + scoreArray[2] + "|");
    }

    
    /// <summary>
    /// Redraws the local score text and the ranking list from allPlayer_Dic, sorted by SortNum.
    /// </summary>
    public void RefreshShowData()
    {
        // In the two lava room types only score slot 0 of the local player is written to skillNum.
        // The nested check repeats the outer one, so these modes always return before the ranking
        // is rebuilt.
        if (GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide)
        {
            if (PlayerCtrl.LocalPlayerInstance != null)
            {
                CommonFunction.SetText(MyGameManager.Instance.skillNum, PlayerCtrl.LocalPlayerInstance.ppData.ScoreArray[0].ToString());
            }

            if (GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide)
            {
                return;
            }
        }

        if (PlayerCtrl.LocalPlayerInstance != null)
        {
            CommonFunction.SetText(MyGameManager.Instance.skillNum, PlayerCtrl.LocalPlayerInstance.ppData.ScoreArray[0].ToString());
        }

        // Rows beyond the number of rank items the UI provides are skipped. Rows from
        // RankShowCount onward are hidden, and the rest are filled by CreateRankItem.
        List<PlayerPrivateData> infoArray = getSortedPlayPrivateDataList();
        for (int i = 0; i < infoArray.Count; i++)
        {
            PlayerPrivateData ppData = infoArray[i];
            int rankLvl = i + 1;

            if (MyGameManager.Instance.GetrankItemList().Count - 1 < i)
            {
                continue;
            }

            if (i >= RankShowCount)
            {
                MyGameManager.Instance.GetrankItemList()[i].gameObject.SetActive(false);
                continue;
            }

            CreateRankItem(i, ppData, rankLvl);


        }

    }

    /// <summary>
    /// Fills one rank row with the rank number, nickname and score slot 0, plus a dead icon tinted
    /// with NameColor. A dead player shows only the icon, with the name and score hidden.
    /// _ppData.BaseCtrl and PlayerCtrl.LocalPlayerInstance must both be non-null here.
    /// </summary>
    void CreateRankItem(int index, PlayerPrivateData _ppData, int _rankLvl)
    {
        var rankItem = MyGameManager.Instance.GetrankItemList()[index];
        CommonFunction.SetText(rankItem.playerRankTxt, _rankLvl.ToString());
        CommonFunction.SetText(rankItem.playerNameTxt, _ppData.NickName);
        CommonFunction.SetObjActive(rankItem.imgFlag.gameObject, false);
        CommonFunction.SetText(rankItem.playerExpTxt, _ppData.ScoreArray[0].ToString());

        CommonFunction.SetObjActive(rankItem.DeadIcon.gameObject, _ppData.BaseCtrl.HasDead);
        CommonFunction.SetObjActive(rankItem.playerNameTxt.gameObject, !_ppData.BaseCtrl.HasDead);
        CommonFunction.SetObjActive(rankItem.playerExpTxt.gameObject, !_ppData.BaseCtrl.HasDead);
        if (_ppData.BaseCtrl.HasDead&& rankItem.DeadIcon!=null)
        {
            rankItem.DeadIcon.color = _ppData.NameColor;
        }
        
        // The local player's row uses the 5EEE3CFF hex colour for rank and score and a white name.
        // Other rows get white rank and score, a NameColor name and a translucent background.
        if (PlayerCtrl.LocalPlayerInstance.ppData.PlayerID == _ppData.PlayerID)
        {
            rankItem.playerRankTxt.color = CommonFunction.HexToColor("5EEE3CFF");
            rankItem.playerNameTxt.color = Color.white;
            rankItem.playerExpTxt.color = CommonFunction.HexToColor("5EEE3CFF");
            if (_ppData.BaseCtrl.HasDead)
            {
                // Black at alpha 100/255, about 0.39.
                rankItem.NameBg.color = new Color(0,0,0,100/255f);
            }
            else
            {
                rankItem.NameBg.color = _ppData.NameColor;
            }

        }
        else
        {
            rankItem.playerRankTxt.color = CommonFunction.HexToColor("FFFFFFFF");
            rankItem.playerNameTxt.color = _ppData.NameColor;
            rankItem.NameBg.color = new Color(0, 0, 0, 100 / 255f);
            rankItem.playerExpTxt.color = CommonFunction.HexToColor("FFFFFFFF");
        }

        CommonFunction.SetObjActive(rankItem.gameObject, true);

        index++;
    }

    /// <summary>
    /// Builds a ranking that also lists players known only from the room's start data. The sorted
    /// live players come first, then any allInitPlayer_Dic entries not yet present, appended in
    /// dictionary order. The rows show Level. The local player's entry is also copied into the self
    /// row, which shows PlayerScore, an image instead of the number at rank 1, and the three score
    /// slots in skillNum, beSkillNum and assistNum.
    /// </summary>
    void RefreshShowDataFor10001()
    {
        List<PlayerPrivateData> tmpList = getSortedPlayPrivateDataList();
        Dictionary<string, PlayerPrivateData> tmpDic = new Dictionary<string, PlayerPrivateData>();
        foreach (PlayerPrivateData ppData in tmpList)
        {
            if (!tmpDic.ContainsKey(ppData.PlayerID))
            {
                tmpDic.Add(ppData.PlayerID, ppData);
            }
        }

        // The merge is skipped when the live list already holds at least as many distinct IDs as
        // the start data.
        if (tmpDic.Count < allInitPlayer_Dic.Count)
        {
            foreach (KeyValuePair<string, PlayerPrivateData> pair in allInitPlayer_Dic)
            {
                if (!tmpDic.ContainsKey(pair.Key))
                {
                    tmpDic.Add(pair.Key, pair.Value);
                    tmpList.Add(pair.Value);
                }
            }
        }

        for (int i = 0; i < tmpList.Count; i++)
        {
            // Rows from index 9 onward are skipped, not hidden, so rank items 0 to 8 are the only
            // ones written.
            if (i >= 9)
            {
                continue;
            }
            WndPlayerRankMono rankItem = MyGameManager.Instance.GetrankItemList()[i];
            int rankLvl = i + 1;
            PlayerPrivateData ppData = tmpList[i];

            CommonFunction.SetText(rankItem.playerNameTxt, ppData.NickName);
            CommonFunction.SetObjActive(rankItem.imgFlag.gameObject, false);
            CommonFunction.SetText(rankItem.playerExpTxt, ppData.Level.ToString());
            if (ppData.PlayerID == GameDataManager.PlayerID)
            {
                CommonFunction.SetText(MyGameManager.Instance.GetRankItemSelf().playerRankTxt, rankLvl.ToString());
                CommonFunction.SetObjActive(MyGameManager.Instance.GetRankItemSelf().rankFirstImage, rankLvl == 1);
                CommonFunction.SetObjActive(MyGameManager.Instance.GetRankItemSelf().playerRankTxt.gameObject, rankLvl != 1);
                CommonFunction.SetText(MyGameManager.Instance.GetRankItemSelf().playerNameTxt, ppData.NickName);
                CommonFunction.SetObjActive(MyGameManager.Instance.GetRankItemSelf().imgFlag.gameObject, false);
                CommonFunction.SetText(MyGameManager.Instance.GetRankItemSelf().playerExpTxt, ppData.PlayerScore.ToString());

                CommonFunction.SetText(MyGameManager.Instance.skillNum, ppData.ScoreArray[0].ToString());
                CommonFunction.SetText(MyGameManager.Instance.beSkillNum, ppData.ScoreArray[1].ToString());
                CommonFunction.SetText(MyGameManager.Instance.assistNum, ppData.ScoreArray[2].ToString());

                rankItem.playerRankTxt.color = CommonFunction.HexToColor("5EEE3CFF");
                rankItem.playerNameTxt.color = CommonFunction.HexToColor("5EEE3CFF");
                rankItem.playerExpTxt.color = CommonFunction.HexToColor("5EEE3CFF");
            }
            else
            {
                rankItem.playerRankTxt.color = Color.white;
                rankItem.playerNameTxt.color = Color.white;
                rankItem.playerExpTxt.color = Color.white;
            }

            CommonFunction.SetObjActive(rankItem.gameObject, true);
        }
       // The self row is refreshed only when the local player is among the first nine entries, but
       // it is always made visible.
       CommonFunction.SetObjActive( MyGameManager.Instance.GetRankItemSelf().gameObject, true);
    }

    /// <summary>
    /// Registers a controller's data. It is appended to _list once, and allPlayer_Dic stores it
    /// under OwnerID, replacing any earlier data for that owner ID.
    /// </summary>
    public void AddGamePlayer(CharacterBaseCtrl pc)
    {
        if (!_list.Contains(pc.ppData))
        {
            _list.Add(pc.ppData);
        }

        if (!allPlayer_Dic.ContainsKey(pc.OwnerID))
            allPlayer_Dic.Add(pc.OwnerID, pc.ppData);
        else
            allPlayer_Dic[pc.OwnerID] = pc.ppData;
    }

    /// <summary>
    /// Takes the data out of _list only. allPlayer_Dic keeps it, so ranking and ID lookups still
    /// see the player while searches over _list do not.
    /// </summary>
    public void RemoveGamePlayer(CharacterBaseCtrl gamePlayer)
    {

        if (_list.Contains(gamePlayer.ppData))
        {
            _list.Remove(gamePlayer.ppData);
        }
    }

    /// <summary>
    /// Linear search of _list by the controller's owner ID; returns null when none matches. Every
    /// entry reached must have a non-null BaseCtrl.
    /// </summary>
    public CharacterBaseCtrl GetGamePlayer(string playerOwnerId)
    {
        for (int i = _list.Count, j = 0; j < i; j++)
        {
            if (_list[j].BaseCtrl.OwnerID == playerOwnerId)
            {
                return _list[j].BaseCtrl;
            }
        }

        return null;
    }
    /// <summary>
    /// Does the same registration as AddGamePlayer, then files the PlayerCtrl under its SideID,
    /// notifies MyGameManager and redraws the ranking.
    /// </summary>
    public void AddPlayer(PlayerCtrl pc, bool needRefreshRoomData = false)
    {
        DebugGame.Log("添加玩家" + pc.ppData.NickName);
        if (!_list.Contains(pc.ppData))
        {
            _list.Add(pc.ppData);
        }

        if (!allPlayer_Dic.ContainsKey(pc.OwnerID))
            allPlayer_Dic.Add(pc.OwnerID, pc.ppData);
        else
            allPlayer_Dic[pc.OwnerID] = pc.ppData;


        // The first player of a side creates that side's list, and a controller already listed is
        // not added twice.
        if (!OneTeamPlayer_Dic.ContainsKey(pc.SideID))
        {
            OneTeamPlayer_Dic.Add(pc.SideID, new List<PlayerCtrl>());
            OneTeamPlayer_Dic[pc.SideID].Add(pc);
        }
        else if (!OneTeamPlayer_Dic[pc.SideID].Contains(pc))
        {
            OneTeamPlayer_Dic[pc.SideID].Add(pc);
        }


        MyGameManager.Instance.OnAddPlayer(pc);
        RefreshShowData();
        RefreshPPDataSkillID();
    }

    /// <summary>
    /// Only redraws the ranking; no collection is changed here.
    /// </summary>
    public void RemovePlayer(string v_id)
    {
        RefreshShowData();
    }


    /// <summary>
    /// Credits the death to the dead player's owner, then an assist to each other damager. Scores
    /// are sent as three-slot deltas: slot 1 for the death, which the 10001 view shows as
    /// beSkillNum, and slot 2 for each assist, shown as assistNum.
    /// </summary>
    public void OnDeath(string deadID)
    {
        Player playerOwner = GetPlayerCtrl(deadID).photonView.Owner;
        if (playerOwner != null)
        {
            // The false flag marks the dead player as not a robot. The RPC goes only to the client
            // that owns the dead player's view.
            LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", playerOwner, new int[] { 0, 1, 0 }, false, deadID);
        }
        else
        {
            DebugGame.LogError("添加分数时无法获取到对应玩家，请检查deadID=" + deadID);
        }


        // Example: damage {A:50, B:120, C:80} sorts to B, C, A. If B is the killer, C and A each
        // receive {0, 0, 1}.
        List<string> assistIdList = getSortedDamegeList(allPlayer_Dic[deadID].DamageList);//根据伤害排序，高到底
        string lastKiller = allPlayer_Dic[deadID].wasKilledby_ID;
        
        // In the three lava room types, a killer ID longer than three characters is replaced by
        // lastHitPlayerID, so the last hitter is the one left out of assists.
        if (lastKiller.Length > 3)
        {
            if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LavaRankDeadFight || GameDataManager.RoomType == RoomType.LavaGuide)
            {
                lastKiller = allPlayer_Dic[deadID].lastHitPlayerID;//添加特殊处理，仙灵之巅
            }
            
        }
        for (int i = 0; i < assistIdList.Count; i++)
        {
            // Damagers no longer in allPlayer_Dic get no assist, and neither does the killer.
            if (allPlayer_Dic.ContainsKey( assistIdList[i])&&(assistIdList[i] != lastKiller))
            {
                var ctrl=GetPlayerCtrl(assistIdList[i]);
                if (ctrl == null)
                {
                    DebugGame.LogError("添加分数时无法获取到对应玩家，请检查AssistID=" + assistIdList[i]);

                    continue;
                }
                var assistOwner= ctrl.photonView.Owner;

                if (assistOwner != null)
                {
                    LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", assistOwner, new int[] { 0, 0, 1 }, ctrl.isRobot, assistIdList[i]);
                }
                else
                {
                    // When the assisting controller's view has no owner, the credit goes to the
                    // master client instead.
                    LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", RpcTarget.MasterClient, new int[] { 0, 0, 1 }, ctrl.isRobot, assistIdList[i]);
                }


            }
        }

        onDeath = true;
    }
    /// <summary>
    /// Does the same death and assist crediting for a robot. The death delta goes to the owner of
    /// the robot's view, or to the master client when there is none, with the robot flag set.
    /// Unlike OnDeath, there is no lava-room swap of the killer ID, and onDeath is left unchanged.
    /// </summary>
    public void OnRobotDeath(string deadID)
    {
        // The as cast gives null for a controller that is not a PlayerCtrl. Then only an error is
        // logged, and the assists below are still handed out.
        PlayerCtrl deadPlayerCtrl = GetPlayerCtrl(deadID) as PlayerCtrl;
        if (deadPlayerCtrl != null)
        {
            Player playerOwner = deadPlayerCtrl.photonView.Owner;
            if (playerOwner != null)
            {
                LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", playerOwner, new int[] { 0, 1, 0 }, true, deadID);
            }
            else
            {
                LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", RpcTarget.MasterClient, new int[] { 0, 1, 0 }, true, deadID);
            }
        }
        else
        {
            DebugGame.LogError("添加分数时无法获取到对应玩家，请检查deadID=" + deadID);
        }


        List<string> assistIdList = getSortedDamegeList(allPlayer_Dic[deadID].DamageList);//根据伤害排序，高到底
        string lastKiller = allPlayer_Dic[deadID].wasKilledby_ID.ToString();
        for (int i = 0; i < assistIdList.Count; i++)
        {
            if (allPlayer_Dic.ContainsKey(assistIdList[i]) && (assistIdList[i] != lastKiller))
            {
                CharacterBaseCtrl assistCtrl = GetPlayerCtrl(assistIdList[i]);
                if (assistCtrl == null)
                {
                    DebugGame.LogError("添加分数时无法获取到对应玩家，请检查AssistID=" + assistIdList[i]);
                    
                    continue;
                }
                Player assistOwner = assistCtrl.photonView.Owner;

                if (assistOwner != null)
                {
                    LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", assistOwner, new int[] { 0, 0, 1 }, assistCtrl.isRobot, assistIdList[i]);
                }
                else
                {
                    LaunchManager.instance.photonView.RPC("RPC_AddScoreToPlayer", RpcTarget.MasterClient, new int[] { 0, 0, 1 }, assistCtrl.isRobot, assistIdList[i]);
                }
            }
        }
    }

    public void OnReborn()
    {
        onDeath = false;
        showDeathMsg = false;

    }
    /// <summary>
    /// Insertion sort of damage dealers from highest to lowest: each ID goes before the first
    /// sorted ID with strictly less damage. Equal damage keeps dictionary enumeration order, and an
    /// empty dictionary gives an empty list. Trace for {A:50, B:120, C:80}: A; B beats 50 and goes
    /// first; C passes 120, beats 50, giving B, C, A.
    /// </summary>
    public List<string> getSortedDamegeList(Dictionary<string, int> damagelist)
    {
        List<string> damegeList_sorted = new List<string>();
        int score = 0;
        int preScore = 0;
        int insertIndex = 0;

        foreach (string playerID in damagelist.Keys)
        {
            score = damagelist[playerID];
            insertIndex = 0;
            for (; insertIndex < damegeList_sorted.Count; insertIndex++)
            {
                preScore = damagelist[damegeList_sorted[insertIndex]];
                if (score > preScore)
                {
                    break;
                }
            }
            damegeList_sorted.Insert(insertIndex, playerID);
        }

        return damegeList_sorted;
    }

    /// <summary>
    /// Orders allPlayer_Dic entries by a rule the caller supplies. Each entry is inserted before
    /// the first placed entry for which _judge(new, placed) is true, otherwise at the end. Entries
    /// with null data, or with a controller that is not a PlayerCtrl, are left out. With (a, b)
    /// =&gt; a.Level &gt; b.Level, for example, the list runs by Level from high to low, and ties
    /// keep enumeration order.
    /// </summary>
    public List<PlayerPrivateData> getSortedList(Func<PlayerPrivateData, PlayerPrivateData, bool> _judge)
    {
        List<PlayerPrivateData> _list_sorted = new List<PlayerPrivateData>();

        PlayerPrivateData prePPData = null;
        PlayerPrivateData ppData = null;
        int insertIndex = 0;
        foreach (string playerID in allPlayer_Dic.Keys)
        {
            ppData = allPlayer_Dic[playerID];
            if (ppData == null || (ppData.BaseCtrl as PlayerCtrl) == null)
            {
                continue;
            }
            insertIndex = 0;
            for (; insertIndex < _list_sorted.Count; insertIndex++)
            {
                prePPData = _list_sorted[insertIndex];
                if (prePPData == null)
                {
                    continue;
                }
                if (_judge(ppData, prePPData))
                {
                    break;
                }
            }
            _list_sorted.Insert(insertIndex, ppData);
        }

        return _list_sorted;
    }

    //循环检查PingingDelay状态，并切换房主
    IEnumerator IE_LoopCheckMasterPing()
    {
        // Starts after three seconds, polls every 0.1 s until the local player exists, then
        // repeats every 0.2 s without end. Each non-master client runs the same selection and
        // calls SetMasterClient only when it picks itself.
        yield return new WaitForSeconds(3f);
        do
        {
            yield return new WaitForSeconds(0.1f);
        }
        while (PlayerCtrl.LocalPlayerInstance == null);
        while (true)
        {
            if (!PhotonNetwork.IsMasterClient)
            {
                //遍历AllPlayerDic，如果BaseCtrl存在，记录ping最低玩家ID，Ping低于200的存在房主，记录ID,当前房主被记录则取消所有标记重新记录最低值
                bool needChangeMaster = false;
                // "999999999" means no pick yet. tmpID_lowestPing takes the candidate whose ID
                // sorts lowest in string comparison, and tmpID_lowestPing2 takes the candidate
                // with the lowest ping.
                string tmpID_lowestPing = "999999999";
                string tmpID_lowestPing2 = "999999999";
                int tmpPing = 9999;
                // Stays false when no human entry with a live PlayerCtrl is owned by the master
                // client, and that forces a hand-over.
                bool masterExists = false; //用来判断周围是否有真人玩家
                for (int i = 0; i < _list.Count; i++)
                {
                    if (_list[i].isRobot)
                    {
                        continue; //不是机器人时开始进行后续检查
                    }

                    // A newly seen human ID starts with a last ping of 1 and a counter of zero.
                    if (!playerLastPing_Dic.ContainsKey(_list[i].PlayerID))
                    {
                        playerLastPing_Dic.Add(_list[i].PlayerID, 1);
                    }

                    if (!playerSamePingCounter_Dic.ContainsKey(_list[i].PlayerID))
                    {
                        playerSamePingCounter_Dic.Add(_list[i].PlayerID, 0);
                    }
                    PlayerCtrl playerPlayerCtrl = _list[i].BaseCtrl as PlayerCtrl;
                    if (playerPlayerCtrl != null)//检查Dic里玩家是否有真的玩家控制体 
                    {//已开始检查
                        
                        //先缓存上一时刻的ping值
                        if (playerLastPing_Dic[_list[i].PlayerID] == playerPlayerCtrl.PlayerPing)
                        {//ping 已开始增大，
                            // The counter rises on each check where the ping equals the previous
                            // reading and resets on any change. With readings 80, 80, 80, 80 it
                            // goes 0, 1, 2, 3, and at 3 the player counts as stalled.
                            playerSamePingCounter_Dic[_list[i].PlayerID]++;
                        }
                        else
                        {
                            playerSamePingCounter_Dic[_list[i].PlayerID] = 0;
                        }
                        //在允许切换房主前，先更新最近的ping值，如果有变动则取消本次切换权
                        playerLastPing_Dic[_list[i].PlayerID] = playerPlayerCtrl.PlayerPing;
                        if (playerPlayerCtrl.photonView != null && playerPlayerCtrl.photonView.Owner != null)
                        {
                            if (playerPlayerCtrl.photonView.Owner.IsMasterClient)
                            {//房主玩家是ping超过150或连续3次增加了则切换，否则不切换
                                masterExists = true;
                                // The current master is flagged when its ping is above 150 or its
                                // stall count has reached 3.
                                if (playerPlayerCtrl.PlayerPing > ChangeMasterPing || playerSamePingCounter_Dic[_list[i].PlayerID]>=ChangeMasterDelayCount)
                                {
                                    needChangeMaster = true;
                                }
                            }
                            else
                            {//记录最低值
                                // A non-master candidate needs a ping of at most 150 and fewer
                                // than 3 stalled checks. Among those, the ID that sorts lowest
                                // wins, not the lowest ping.
                                if(playerPlayerCtrl.PlayerPing <= ChangeMasterPing &&  playerSamePingCounter_Dic[_list[i].PlayerID]<ChangeMasterDelayCount && _list[i].PlayerID.CompareTo(tmpID_lowestPing) < 0)
                                {
                                    tmpID_lowestPing = _list[i].PlayerID;
                                }
                                
                                // The second pick ignores the 150 limit and keeps the lowest ping;
                                // on a tie, the earlier entry in _list stays.
                                if (playerPlayerCtrl.PlayerPing < tmpPing && playerSamePingCounter_Dic[_list[i].PlayerID] < ChangeMasterDelayCount)
                                {
                                    tmpPing = playerPlayerCtrl.PlayerPing;
                                    tmpID_lowestPing2 = _list[i].PlayerID;
                                }  
                            }
                        }
                    }
                }

                if (!masterExists)//不存在房主时，设置决定切换
                {
                    needChangeMaster = true;
                }

                if (needChangeMaster)
                {
                    // Fallback order: the lowest ID under the limit, then the lowest ping, then
                    // the lowest owner ID among all humans that have a controller.
                    if (tmpID_lowestPing != "999999999")
                    {//如果有小于150ping的最小ID玩家，则页面上显示这个玩家ping为房主玩家显示ping
                        DebugGame.Log("[延迟检测]决定切换房主给ID：" + GetPlayerDataByPlayerId(tmpID_lowestPing).NickName, DebugColor.Green);
                        DebugGame.Log("[延迟检测]本地玩家ID：" + PlayerCtrl.LocalPlayerInstance.OwnerID, DebugColor.Green);
                        if (tmpID_lowestPing == PlayerCtrl.LocalPlayerInstance.OwnerID)
                        {//如果新房主是本地玩家，则向服务器请求
                            DebugGame.Log("[延迟检测]本地主动切换为新房主！", DebugColor.Cyan);
                            PhotonNetwork.SetMasterClient(PlayerCtrl.LocalPlayerInstance.photonView.Owner);
                        }
                    }
                    else if (tmpID_lowestPing2 != "999999999")
                    {
                        DebugGame.Log("[延迟检测]没选到Ping小于150的房主，本地选到Ping最低房主ID为" + tmpID_lowestPing2, DebugColor.Green);
                        if (tmpID_lowestPing2 == PlayerCtrl.LocalPlayerInstance.OwnerID)
                        {//如果新房主是本地玩家，则向服务器请求
                            DebugGame.Log("[延迟检测]本地主动切换为新房主！", DebugColor.Cyan);
                            PhotonNetwork.SetMasterClient(PlayerCtrl.LocalPlayerInstance.photonView.Owner);
                        }
                    }
                    else
                    {//都没选中，则选房间ID最小值
                        DebugGame.Log("[延迟检测]不满足所有选房主条件！切换房主为房间内ID最小玩家",DebugColor.Green);
                        bool isLowestID = true;
                        // The local client steps up only if no human with a controller has an
                        // owner ID that sorts below its own. Robots are ignored.
                        for (int i = 0; i < _list.Count; i++)
                        {
                            if (!_list[i].isRobot && _list[i].BaseCtrl!=null&& _list[i].BaseCtrl.OwnerID.CompareTo(PlayerCtrl.LocalPlayerInstance.OwnerID) < 0)
                            {
                                isLowestID = false;
                                break;
                            }
                        }
                        if (isLowestID)
                        {//本地玩家在所有玩家中ID最小值时，向服务器请求修改房主
                            DebugGame.Log("[延迟检测]本地主动切换为新房主！", DebugColor.Cyan);
                            PhotonNetwork.SetMasterClient(PlayerCtrl.LocalPlayerInstance.photonView.Owner);
                        }
                    }
                }
            }

            // Runs on the master client too. It looks up the master's data using its Photon
            // NickName as the player ID, and builds masterName such as "Nick  Ping：80 PingDelay:
            // 2".
            if (PhotonNetwork.MasterClient != null)
            {
                string strMaster = PhotonNetwork.MasterClient.NickName;
                PlayerPrivateData pp = GetPlayerDataByPlayerId(strMaster);
                
                if (pp != null)
                {
                    masterName = pp.NickName;
                    if (pp.BaseCtrl != null)
                    {
                        // The cast assumes the master's controller is a PlayerCtrl.
                        masterName = masterName + "  Ping：" + (pp.BaseCtrl as PlayerCtrl).PlayerPing;
                    }

                    if (playerSamePingCounter_Dic.ContainsKey(pp.PlayerID))
                    {
                        masterName = masterName + " PingDelay: " + playerSamePingCounter_Dic[pp.PlayerID];
                    }
                    
                }

            }
            yield return new WaitForSeconds(0.2f);
        }

    }

    /// <summary>
    /// Copies every allPlayer_Dic entry, including players whose controller is null, and sorts by
    /// SortNum from high to low. List.Sort is not stable, so entries with equal SortNum may come
    /// out in any order.
    /// </summary>
    public List<PlayerPrivateData> getSortedPlayPrivateDataList()
    {
        List<PlayerPrivateData> returnList = new List<PlayerPrivateData>();
        foreach (string key in allPlayer_Dic.Keys)
        {
            PlayerPrivateData ppData = allPlayer_Dic[key];
            returnList.Add(ppData);
        }
        returnList.Sort(delegate (PlayerPrivateData first, PlayerPrivateData second)
        {
            return second.SortNum().CompareTo(first.SortNum());
        });
        return returnList;
    }
    #region 单机外部调用
    public Transform GetPlayerTransform(string playerID)
    {
        Transform returnTransform = null;
        // IDs of one character or fewer return null before any lookup. This is how the "0" that
        // GetLowBloodPlayerID returns for no target resolves to nothing.
        if (playerID.Length <= 1)
        {
            return null;
        }
        if (allPlayer_Dic.ContainsKey(playerID) && allPlayer_Dic[playerID].BaseCtrl != null)
            returnTransform = allPlayer_Dic[playerID].BaseCtrl.transform;

        return returnTransform;
    }

    public CharacterBaseCtrl GetPlayerCtrl(string playerID)
    {
        CharacterBaseCtrl returnPlayer = null;
        // Returns null for short IDs, unknown IDs, and players whose controller is gone.
        if (playerID.Length <= 1)
        {
            return null;
        }
        if (allPlayer_Dic.ContainsKey(playerID) && allPlayer_Dic[playerID].BaseCtrl != null)
            returnPlayer = allPlayer_Dic[playerID].BaseCtrl;
        return returnPlayer;
    }

    /// <summary>
    /// Team -1 is rebuilt on each call from allPlayer_Dic by SideID. Every entry needs a non-null
    /// BaseCtrl, and a controller that is not a PlayerCtrl is added as null by the as cast. Any
    /// other team returns the list AddPlayer keeps, so changes made by the caller alter it. An
    /// unknown team logs an error and returns an empty list.
    /// </summary>
    public List<PlayerCtrl> GetTeamPlayerCtrl(int teamId)
    {
        List<PlayerCtrl> returnList = new List<PlayerCtrl>();
        if (teamId == -1)
        {
            foreach (KeyValuePair<string, PlayerPrivateData> one in allPlayer_Dic)
            {
                if (one.Value.BaseCtrl.SideID == teamId)
                {
                    returnList.Add(one.Value.BaseCtrl as PlayerCtrl);
                }
            }
        }
        else if (OneTeamPlayer_Dic.ContainsKey(teamId))
        {
            returnList = OneTeamPlayer_Dic[teamId];
        }
        else
        {
            DebugGame.LogError("不该出现，检查初始化！");
        }
        return returnList;
    }
    #endregion

    public void RefreshPPDataSkillID()
    {

    }

    public List<PlayerPrivateData> GetAllPlayerData()
    {
        // Returns _list itself, not a copy.
        return _list;
    }
    /// <summary>
    /// Counts the non-robot entries of allPlayer_Dic on the first read and caches the result. Once
    /// it is non-zero it is never recounted, so humans registered later are not included. With no
    /// humans the count stays 0 and is redone on every read.
    /// </summary>
    public int TrulyPlayerCount
    {
        get
        {
            if (RoomTrulyPlayerCount == 0)
            {
                foreach (string s in allPlayer_Dic.Keys)
                {
                    if (!allPlayer_Dic[s].isRobot)
                    {
                        RoomTrulyPlayerCount++;
                    }
                }

            }

            return RoomTrulyPlayerCount;
        }
    }
    /// <summary>
    /// Registered humans minus those whose controller is gone, never below 1. For example, 4 humans
    /// with one controller missing give 3, and all missing give 1. Entries with a null or empty ID
    /// are not subtracted.
    /// </summary>
    public int TrulyPlayerOnLineCount
    {
        get
        {
            int returnCount = TrulyPlayerCount;
            string[] leftArray = allPlayer_Dic.Values.Where(p => !p.isRobot && p.BaseCtrl == null).Select(p => p.PlayerID).ToArray();
            for (int i = 0; i < leftArray.Length; i++)
            {
                if (leftArray[i] != null && leftArray[i] != string.Empty)
                {
                    returnCount--;
                }
            }
            if (returnCount <= 0)
            {
                returnCount = 1;
            }

            return returnCount;
        }
    }
    /// <summary>
    /// Backup runs only when GuideLevel is above 3. It writes to the same ID_ keys that Start and
    /// CreateRobot read.
    /// </summary>
    public void BackupAllPlayerDataInRoom()
    {
         
        //如果不是新手 保存数据
        if (GameDataManager.GuideLevel > 3)
        {
            StartCoroutine(IE_BackupPlayerData());
        }
    }

    /// <summary>
    /// Writes each entry whose controller is a PlayerCtrl as JSON to the room property ID_ plus
    /// PlayerID, one entry every 0.2 s. It also waits after skipped entries, so ten entries take
    /// about two seconds. Count is read on every pass, so entries added to _list during the run are
    /// picked up.
    /// </summary>
    IEnumerator IE_BackupPlayerData()
    {
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] != null && _list[i].BaseCtrl is PlayerCtrl)
            {
                string dataJsonString = JsonUtilityPlus.ToStringForJS(_list[i].ToJson());
                RoomDataExtensions.SetJson(PhotonNetwork.CurrentRoom, ID_Tick + _list[i].PlayerID, dataJsonString);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Picks targets from _list by team. Self looks up selfId through GetGamePlayer, which must
    /// find it. Teammate takes the same TeamID without selfId, SeldAndTeammate includes selfId, and
    /// Enemy takes any other TeamID. Other target types return an empty list.
    /// </summary>
    public List<PlayerPrivateData> GetPlayersBySkillTarget(int teamId, string selfId, SkillTargetEnum targetType)
    {
        List<PlayerPrivateData> list = new List<PlayerPrivateData>();
        int count = _list.Count;
        if (targetType == SkillTargetEnum.Self)
        {
            list.Add(GetGamePlayer(selfId).ppData);
        }
        else if (targetType == SkillTargetEnum.Teammate)//友方 不包括自己的阵营
        {
            for (int i = 0; i < count; i++)
            {
                PlayerPrivateData ppData = _list[i];
                if (ppData != null && ppData.TeamID == teamId && ppData.PlayerID != selfId)
                {
                    list.Add(ppData);
                }
            }
        }
        else if (targetType == SkillTargetEnum.SeldAndTeammate)//自己和队友
        {
            for (int i = 0; i < count; i++)
            {
                PlayerPrivateData ppData = _list[i];
                if (ppData != null && ppData.TeamID == teamId)
                {
                    list.Add(ppData);
                }
            }
        }
        else if (targetType == SkillTargetEnum.Enemy)
        {
            for (int i = 0; i < count; i++)
            {
                PlayerPrivateData ppData = _list[i];
                if (ppData != null && ppData.TeamID != teamId)
                {
                    list.Add(ppData);
                }
            }
        }

        return list;
    }


    //获取某个玩家的信息包
    public PlayerPrivateData GetPlayerDataByPlayerId(string playerId, bool useInitDic = false)
    {
        // Searches allPlayer_Dic first, then the start data when useInitDic is set. Returns null
        // when neither has the ID.
        foreach (string s in allPlayer_Dic.Keys)
        {
            if (s == playerId)
            {
                return allPlayer_Dic[s];
            }
        }
        if (useInitDic)
        {
            foreach (string dicId in allInitPlayer_Dic.Keys)
            {
                if (dicId == playerId)
                {
                    DebugGame.Log("常用字典未查到数据，返回初始化的房间数据");
                    return allInitPlayer_Dic[dicId];
                }
            }
        }

        return null;
    }
    //获取血最少的队友ID
    public string GetLowBloodPlayerID()
    {
        // Picks the local player's living teammate, not the local player, within 10 units and with
        // the lowest positive Health. Returns "0" when none qualifies, which GetPlayerCtrl treats
        // as no player. Every non-null entry must have a controller.
        string returnString = "0";
        int tmpHHealth = 9999999;
        for (int i = _list.Count, j = 0; j < i; j++)
        {
            if (_list[j] != null)
            {
                CharacterBaseCtrl playerCtrl = _list[j].BaseCtrl;
                if (playerCtrl.SideID == PlayerCtrl.LocalPlayerInstance.SideID &&
                    !playerCtrl.HasDead &&
                    playerCtrl.OwnerID != PlayerCtrl.LocalPlayerInstance.OwnerID &&
                    Vector3.Distance(playerCtrl.transform.position, PlayerCtrl.LocalPlayerInstance.transform.position) <= 10f &&
                    tmpHHealth > playerCtrl.Health && playerCtrl.Health > 0)
                {
                    tmpHHealth = playerCtrl.Health;
                    returnString = playerCtrl.OwnerID;
                }
            }
        }

        return returnString;
    }
    /// <summary>
    /// Finds the nearest living controller on another side. dis holds a squared distance, so the
    /// start value of 10000 limits the search to 100 units. Returns null when nothing is closer.
    /// </summary>
    public Transform GetNearOtherTeamPlayerTrans(PlayerCtrl self)
    {
        Transform trans = null;
        float dis = 10000f;
        for (int i = _list.Count, j = 0; j < i; j++)
        {
            if (_list[j] != null)
            {
                CharacterBaseCtrl ctrl = _list[j].BaseCtrl;
                if (ctrl != null && !ctrl.HasDead && ctrl.SideID != self.SideID)
                {
                    float tmpFloat = Vector3.SqrMagnitude(ctrl.transform.position - self.transform.position);
                    if (tmpFloat < dis)
                    {
                        trans = ctrl.transform;
                        dis = tmpFloat;
                    }
                }
            }
        }
        return trans;
    }


    //获取距离内玩家
    public List<CharacterBaseCtrl> GetNearPosPlayers( Vector3 targetPos, float distance, bool includeBoss=false, string safeNames= "name|name|name")
    {
        // Returns players, and bosses when includeBoss is set, closer than distance to targetPos
        // in the horizontal plane. targetPos.y is set to each character's height before measuring,
        // and targetPos is a copy, so the caller's vector is unchanged. Owner IDs listed in
        // safeNames, separated by |, are left out; with the default value, only an owner ID of
        // "name" is.
        var tmpList = new List<CharacterBaseCtrl>();
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].BaseCtrl == null)
            {
                continue;
            }
            targetPos.y = _list[i].BaseCtrl.transform.position.y;
            if (_list[i].BaseCtrl.characterType == CharacterType.Player)
            {
                if (Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position) < distance &&
                    !safeNames.Split('|').Contains(_list[i].BaseCtrl.OwnerID))
                {
                    DebugGame.Log("确认添加 + " + Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position));
                    tmpList.Add(_list[i].BaseCtrl);
                }
            }
            else if (_list[i].BaseCtrl.characterType == CharacterType.Boss && includeBoss)
            {
                if (Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position) < distance &&
                    !safeNames.Split('|').Contains(_list[i].BaseCtrl.OwnerID))
                {
                    DebugGame.Log("确认添加 + " + Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position));
                    tmpList.Add(_list[i].BaseCtrl);
                }
            }

        }
        return tmpList;
    }

    /// <summary>
    /// Resolves a player ID to the Photon Player that owns its controller's view. Returns null and
    /// logs the missing link when the controller or view is absent. The ID must be registered in
    /// allPlayer_Dic.
    /// </summary>
    public Player GetPhotonPlayerByPlayerID(string playerid)
    {
        PlayerPrivateData ppdata = GetPlayerDataByPlayerId(playerid);
        if (ppdata.BaseCtrl != null && ppdata.BaseCtrl.photonView != null)
        {
            return ppdata.BaseCtrl.photonView.Owner;
        }

        if (ppdata.BaseCtrl == null)
        {
            DebugGame.Log("GetPhoton.Realtime.PlayerByPlayerID   ppdata.playerCtrl == null", DebugColor.Custom_PurplePlus);
        }

        else if (ppdata.BaseCtrl.photonView == null)
        {
            DebugGame.Log("GetPhoton.Realtime.PlayerByPlayerID   ppdata.playerCtrl.photonView == null", DebugColor.Custom_PurplePlus);
        }


        return null;
    }


    /// <summary>
    /// Player data in registration order from AddPlayer and AddGamePlayer. RemoveGamePlayer takes
    /// entries out, while allPlayer_Dic keeps them.
    /// </summary>
    private List<PlayerPrivateData> _list = new List<PlayerPrivateData>();

    /// <summary>
    /// Counts robot entries in _list, so robots taken out by RemoveGamePlayer are not counted.
    /// </summary>
    public int GetRobotCount()
    {
        int num = 0;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].isRobot)
                num++;
        }
        return num;
    }

    /// <summary>
    /// Compares TeamID from the room start data only, so it also works for players without a
    /// registered controller. If either ID is missing, it logs an error and returns false.
    /// </summary>
    public bool IsTeamMate(string id1, string id2)
    {
        if (allInitPlayer_Dic.ContainsKey(id1) && allInitPlayer_Dic.ContainsKey(id2))
        {
            return allInitPlayer_Dic[id1].TeamID == allInitPlayer_Dic[id2].TeamID;
        }
        else
        {
            Debug.LogError("判断是否为队友时，初始化数据里没有目标玩家！！");
            return false;
        }
    }
}
