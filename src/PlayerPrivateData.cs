using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's (or robot's) data in a battle room. The profile part travels as JSON in the room
/// property "ID_&lt;PlayerID&gt;": the constructor reads it and ToJson writes it back with the keys
/// PlayerID, NickName, IsRobot, IsCreated, ModelId, TeamID, Level, PlayerExp, PlayerScore,
/// ScoreArray (kills, deaths, assists), SkillIDList (ints) and RuneSkillIDList (strings). Other keys
/// of that JSON (the robot's "AIConfig") are read by their own code and not kept here. The rest are
/// battle values that the player's controller computes and keeps here for the others to read.
/// </summary>
public class PlayerPrivateData
{
    public CharacterBaseCtrl BaseCtrl;
    public bool isConnected;
    public bool isRobot;
    /// <summary>
    /// Set on a robot's room JSON once the master has spawned it, so it is not spawned again.
    /// </summary>
    public bool isCreated;

    public string PlayerID;
    public string NickName;
    public int ModelId;
    public int WeaponId;
    /// <summary>
    /// Team number: 1–3 in team modes; in free-for-all modes 10001.. (TeamID % 10000 - 1 is the
    /// seat).
    /// </summary>
    public int TeamID;
    public int Level;
    public int Stars;
    public int PlayerExp;
    public int PlayerScore;
    /// <summary>
    /// Final place (1 = winner), set by the game mode when the player dies or the match ends.
    /// </summary>
    public int Rank;
    /// <summary>
    /// [0] kills, [1] deaths, [2] assists.
    /// </summary>
    public int[] ScoreArray = new int[3];

    public List<int> SkillIDList = new List<int>();
    public List<string> RuneSkillIDList = new List<string>();
    /// <summary>
    /// Ids of the passive skills picked up in this battle (one entry per pick, so repeats count as
    /// levels).
    /// </summary>
    public List<string> PassiveSkillList = new List<string>();
    public int PassivePoint;
    public int heroPassiveSkillID;

    public Color NameColor;

    /// <summary>
    /// Damage taken per attacker id; the attackers other than the killer get an assist.
    /// </summary>
    public Dictionary<string, int> DamageList = new Dictionary<string, int>();
    public string lastHitPlayerID = string.Empty;
    public string wasKilledby_ID = string.Empty;
    /// <summary>
    /// GameDataManager.LocalServerTime (seconds) of the last hit by another player.
    /// </summary>
    public long wasKilledTime;

    /// <summary>
    /// Base health until the controller computes it from the room type and its buffs.
    /// </summary>
    public int playerMaxHealth = 200;
    public int playerMaxAp;
    public float playerScaleRate = 1f;
    public float playerExpRate;
    public float playerVampireRate;
    public float playerReduceRate;
    public float playerSpeedRate;
    public float playerApRate;
    public float playerCoolCDRate;
    public float playerDoubleRate;
    public float playerBloodRate;
    public float player_5011_Rate;
    public float player_5012_Rate;
    public float player_5013_Rate;
    public int playerRegionValue;
    public int player_5014_Value;
    public int player_5015_Value;

    private int _continuousKill;

    public PlayerPrivateData(JsonValue _json)
    {
        PlayerID = _json.Get("PlayerID").GetString();
        NickName = _json.Get("NickName").GetString();
        isRobot = _json.Get("IsRobot").GetBool();
        isCreated = _json.Get("IsCreated").GetBool();
        ModelId = _json.Get("ModelId").GetInt();
        TeamID = _json.Get("TeamID").GetInt();
        Level = _json.Get("Level").GetInt();
        PlayerExp = _json.Get("PlayerExp").GetInt();
        PlayerScore = _json.Get("PlayerScore").GetInt();
        JsonValue scores = _json.Get("ScoreArray");
        for (int i = 0; i < ScoreArray.Length; i++)
        {
            ScoreArray[i] = scores[i].GetInt();
        }
        foreach (JsonValue id in _json.Get("SkillIDList"))
        {
            SkillIDList.Add(id.GetInt());
        }
        foreach (JsonValue id in _json.Get("RuneSkillIDList"))
        {
            RuneSkillIDList.Add(id.GetString());
        }
    }

    public JsonValue ToJson()
    {
        JsonValue json = JsonValue.Object();
        json.Add("PlayerID", PlayerID);
        json.Add("NickName", NickName);
        json.Add("IsRobot", isRobot);
        json.Add("IsCreated", isCreated);
        json.Add("ModelId", ModelId);
        json.Add("TeamID", TeamID);
        json.Add("Level", Level);
        json.Add("PlayerExp", PlayerExp);
        json.Add("PlayerScore", PlayerScore);
        json.Add("ScoreArray", ScoreArray);
        json.Add("SkillIDList", SkillIDList);
        json.Add("RuneSkillIDList", RuneSkillIDList);
        return json;
    }

    /// <summary>
    /// Experience that fills the current level: the RefLevelUpList row of Level.
    /// </summary>
    public float playerMaxExp
    {
        get { return BaseRefDataSingleton<RefLevelUpList>.Instance.GetDataByID(Level).LvlUpExp; }
    }

    /// <summary>
    /// The passive picks as numbers, for comparing with skill ids.
    /// </summary>
    public List<int> passiveSkillIdList
    {
        get { return PassiveSkillList.ConvertAll(int.Parse); }
    }

    /// <summary>
    /// Counts one more kill of the current life and returns the streak (1 for the first kill).
    /// </summary>
    public int AddContinuousKill()
    {
        _continuousKill++;
        return _continuousKill;
    }

    /// <summary>
    /// A new life: the kill streak, the damage taken and the last attackers start over.
    /// </summary>
    public void OnReborn()
    {
        _continuousKill = 0;
        DamageList.Clear();
        lastHitPlayerID = string.Empty;
        wasKilledby_ID = string.Empty;
    }

    /// <summary>
    /// Scoreboard order, highest first: the score.
    /// </summary>
    public int SortNum()
    {
        return PlayerScore;
    }
}
