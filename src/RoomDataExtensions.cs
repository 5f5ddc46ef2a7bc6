/*
 * Gives Photon rooms typed access to shared match state. Each constant names a key in
 * Room.CustomProperties, and each getter reads that key and casts the value straight to the
 * expected type. Each setter sends a one-entry Hashtable through SetCustomProperties without
 * expected values. Callers must store each key with the exact type its getter casts to, since a
 * mismatch fails at the cast instead of returning a default.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class RoomDataExtensions
{
    public const byte TeamMax = 5;
    public const byte TeamRoomMaxPlayer = 15;

    public const string RoomType = "RoomType";
    public const string RoomLevel = "RoomLevel";
    public const string RoomMap = "RoomMap";
    public const string BossCreatedTimes = "BossCreatedTimes";

    public const string NeedCreateRoomRobotNum = "NeedCreateRoomRobotNum";
    public const string RoomLavaPlan = "RoomLavaPlan";
    public const string StartCountDown = "StartCountDown";
    public const string WaitingTimeCount = "WaitingTimeCount";
    public const string DeadCount = "DeadCount";
    public const string CurAreaIndex = "CurAreaIndex";
    public const string RoomStartTime = "RoomStartTime";

    public const string RoomMasterStep = "RoomMasterStep";

    public const string TeamID_Dic = "TeamID_Dic";
    public const string TeamPosID_Dic = "TeamPosID_Dic";

    // 正在占领队伍的点位信息 数据 （点位id，倒叙时间）  队伍id: 占领队伍
    public const string CaptureFlagTime_Dic_1 = "CaptureFlagTime_Dic_1";

    public const string CaptureFlagTime_Dic_2 = "CaptureFlagTime_Dic_2";
    public const string CaptureFlagTime_Dic_3 = "CaptureFlagTime_Dic_3";

    // 点位被哪个队伍占领 数据 （点位id队伍id）
    public const string CaptureFlagBelongTo_Dic = "CaptureFlagBelongTo_Dic";

    // 队伍被动信息 数据ID 存储：（队伍ID，被动技能信息）
    public const string TeamPassive_Dic = "TeamPassive_Dic";

    public const string TeamFlagTimesCount_Dic = "TeamFlagTimesCount_Dic";

    public const string VacantSeatTwo = "VacantSeatTwo";
    public const string VacantSeatThree = "VacantSeatThree";

    /// <summary>
    /// Dictionary getters return the stored object itself, not a copy. Editing it changes only this
    /// client's cached properties; to share the change, pass the dictionary to its setter, which
    /// replaces the whole value under the key.
    /// </summary>
    public static Dictionary<string, int> GetTeamID_Dic(this Room room) { return (Dictionary<string, int>)room.CustomProperties[TeamID_Dic]; }

    public static Dictionary<int, int> GetTeamPosID_Dic(this Room room) { return (Dictionary<int, int>)room.CustomProperties[TeamPosID_Dic]; }
    /// <summary>
    /// The key is built from the team id and matches the three CaptureFlagTime_Dic constants for
    /// ids 1 to 3, so team 2 reads CaptureFlagTime_Dic_2. Other ids produce keys with no constant,
    /// and SetCaptureFlagTime builds keys the same way.
    /// </summary>
    public static Dictionary<int, int> GetCaptureFlagTime_Dic(this Room room, int teamid) { return (Dictionary<int, int>)room.CustomProperties[$"CaptureFlagTime_Dic_{teamid}"]; }

    public static Dictionary<int, int> GetCaptureFlagBelongTo_Dic(this Room room) { return (Dictionary<int, int>)room.CustomProperties[CaptureFlagBelongTo_Dic]; }

    public static Dictionary<int, int> GetTeamFlagTimesCount_Dic(this Room room) { return (Dictionary<int, int>)room.CustomProperties[TeamFlagTimesCount_Dic]; }

    public static Dictionary<int, string> GetTeamPassive_Dic(this Room room) { return (Dictionary<int, string>)room.CustomProperties[TeamPassive_Dic]; }

    /// <summary>
    /// Int values are unboxed by a direct (int) cast, so a value stored as another numeric type,
    /// such as a long, throws InvalidCastException here instead of converting.
    /// </summary>
    public static int GetRoomRobotNum(this Room room) { return (int)room.CustomProperties[NeedCreateRoomRobotNum]; }
    public static void SetRoomRobotNum(this Room room, int robotNum)
    {
        // The null second argument sends no expected properties, so the write is applied without
        // being compared to the current value.
        room.SetCustomProperties(new Hashtable { { NeedCreateRoomRobotNum, robotNum } }, null);
    }

    public static int GetRoomLavaPlan(this Room room) { return (int)room.CustomProperties[RoomLavaPlan]; }
    public static void SetRoomLavaPlan(this Room room, int planIndex)
    {
        room.SetCustomProperties(new Hashtable { { RoomLavaPlan, planIndex } }, null);
    }

    public static int GetCurAreaIndex(this Room room) { return (int)room.CustomProperties[CurAreaIndex]; }
    public static void SetCurAreaIndex(this Room room, int index)
    {
        room.SetCustomProperties(new Hashtable { { CurAreaIndex, index } }, null);
    }

    public static void SetStartCountDown(this Room room, int second)
    {
        room.SetCustomProperties(new Hashtable { { StartCountDown, second } }, null);
    }
    public static int GetStartCountDown(this Room room) { return (int)room.CustomProperties[StartCountDown]; }

    public static void SetWaitingTime(this Room room, int second)
    {
        room.SetCustomProperties(new Hashtable { { WaitingTimeCount, second } }, null);
    }
    public static int GetWaitingTime(this Room room) { return (int)room.CustomProperties[WaitingTimeCount]; }

    /// <summary>
    /// Dead counts are keyed by string, unlike the int-keyed capture dictionaries, and
    /// GetModeDeadCount casts back to that same Dictionary&lt;string, int&gt;.
    /// </summary>
    public static void SetModeDeadCount(this Room room, Dictionary<string, int> deadIdList)
    {
        room.SetCustomProperties(new Hashtable { { DeadCount, deadIdList } }, null);
    }
    public static Dictionary<string, int> GetModeDeadCount(this Room room) { return (Dictionary<string, int>)room.CustomProperties[DeadCount]; }

    public static string GetRoomMapName(this Room room) { return (string)room.CustomProperties[RoomMap]; }
    public static void SetRoomMapName(this Room room, string mapName)
    {
        room.SetCustomProperties(new Hashtable { { RoomMap, mapName } }, null);
    }

    public static int GetRoomStartTime(this Room room) { return (int)room.CustomProperties[RoomStartTime]; }
    public static void SetRoomStartTime(this Room room, int _startTime)
    {
        room.SetCustomProperties(new Hashtable { { RoomStartTime, _startTime } }, null);
    }

    public static int GetRoomMasterStep(this Room room) { return (int)room.CustomProperties[RoomMasterStep]; }
    public static void SetRoomMasterStep(this Room room, int step)
    {
        room.SetCustomProperties(new Hashtable { { RoomMasterStep, step } }, null);
    }

    // 池子
    public static string GetJson(this Room room, string v_id) { return (string)room.CustomProperties[v_id]; }
    /// <summary>
    /// Stores a string under any caller-chosen key in the same property table as the named keys
    /// above. A v_id equal to one of those names overwrites that entry, and GetJson reads it back
    /// with a string cast.
    /// </summary>
    public static void SetJson(this Room room, string v_id, string str)
    {
        room.SetCustomProperties(new Hashtable { { v_id, str } }, null);
    }

    public static void SetCaptureFlagTime(this Room room, int teamid, Dictionary<int, int> dic)
    {
        room.SetCustomProperties(new Hashtable { { $"CaptureFlagTime_Dic_{teamid}", dic } }, null);
    }

    public static void SetCaptureFlagBelongTo(this Room room, Dictionary<int, int> dic)
    {
        room.SetCustomProperties(new Hashtable { { CaptureFlagBelongTo_Dic, dic } }, null);
    }

    /// <summary>
    /// The dictionary object is sent as given, mapping team id to a passive-skill string;
    /// GetTeamPassive_Dic casts it back to Dictionary&lt;int, string&gt;.
    /// </summary>
    public static void SetTeamPassiveDic(this Room room, Dictionary<int, string> dic)
    {
        room.SetCustomProperties(new Hashtable { { TeamPassive_Dic, dic } }, null);
    }

    public static void SetTeamFlagTimesCount_Dic(this Room room, Dictionary<int, int> dic)
    {
        room.SetCustomProperties(new Hashtable { { TeamFlagTimesCount_Dic, dic } }, null);
    }

    public static int GetRoomBossCreatedTimes(this Room room) { return (int)room.CustomProperties[BossCreatedTimes]; }
    public static void SetRoomBossCreatedTimes(this Room room, int times)
    {
        room.SetCustomProperties(new Hashtable { { BossCreatedTimes, (int)room.CustomProperties[BossCreatedTimes] + 1 } }, null);
    }
}
