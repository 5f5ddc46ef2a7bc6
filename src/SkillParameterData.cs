using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parameters of one cast of an event skill (BaseSkillEvent), sent as JSON in RPC_SkillAction:
/// which skill, which shot, who casts, where it is born and where it heads.
/// </summary>
public class SkillParameterData
{
    public int skillID;
    /// <summary>
    /// A reflected or split copy of a shot (it is not reflected again).
    /// </summary>
    public bool isReflect;
    /// <summary>
    /// The shot's bullet id (PlayerCtrl.GetBulletID).
    /// </summary>
    public long instanceID;
    /// <summary>
    /// The caster; empty means the player whose view runs the RPC.
    /// </summary>
    public string playerID;
    public Vector3 bornV3;
    /// <summary>
    /// Euler angles of the shot.
    /// </summary>
    public Vector3 skillAngle;
    /// <summary>
    /// Seconds the skill object lives; 0 takes the skill's own time.
    /// </summary>
    public float stayTime;
    public Vector3 targetPos;
    /// <summary>
    /// Stage of a multi-step skill (the split generation of 7002, the leg of 2103).
    /// </summary>
    public int step;
    /// <summary>
    /// A cone: its length, the radius of its shots, its centre yaw and its width in degrees.
    /// </summary>
    public float distance;
    public float radius;
    public int center;
    public float width;

    public SkillParameterData()
    {
    }

    public SkillParameterData(JsonValue json)
    {
        skillID = json.Get("skillID").GetInt();
        isReflect = json.Get("isReflect").GetBool();
        instanceID = json.Get("instanceID").GetLong();
        playerID = json.Get("playerID").GetString();
        bornV3 = ReadV3(json.Get("bornV3"));
        skillAngle = ReadV3(json.Get("skillAngle"));
        stayTime = json.Get("stayTime").GetFloat();
        targetPos = ReadV3(json.Get("targetPos"));
        step = json.Get("step").GetInt();
        distance = json.Get("distance").GetFloat();
        radius = json.Get("radius").GetFloat();
        center = json.Get("center").GetInt();
        width = json.Get("width").GetFloat();
    }

    public JsonValue ToJson()
    {
        JsonValue json = JsonValue.Object();
        json.Add("skillID", skillID);
        json.Add("isReflect", isReflect);
        json.Add("instanceID", instanceID);
        json.Add("playerID", playerID);
        json.Add("bornV3", new List<float> { bornV3.x, bornV3.y, bornV3.z });
        json.Add("skillAngle", new List<float> { skillAngle.x, skillAngle.y, skillAngle.z });
        json.Add("stayTime", stayTime);
        json.Add("targetPos", new List<float> { targetPos.x, targetPos.y, targetPos.z });
        json.Add("step", step);
        json.Add("distance", distance);
        json.Add("radius", radius);
        json.Add("center", center);
        json.Add("width", width);
        return json;
    }

    private static Vector3 ReadV3(JsonValue v)
    {
        if (v.Count != 3)
        {
            return Vector3.zero;
        }
        return new Vector3(v[0].GetFloat(), v[1].GetFloat(), v[2].GetFloat());
    }
}
