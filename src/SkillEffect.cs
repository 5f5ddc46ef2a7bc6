using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One effect a skill puts on whom it reaches (a buff, a state, a heal), sent as JSON in
/// RPC_BuffAdd and turned into a buff there.
/// </summary>
public class SkillEffect
{
    /// <summary>
    /// Who the effect is for: the attacker itself or the one it hits.
    /// </summary>
    public enum BuffTargetType
    {
        Atker,
        Beatker,
    }

    public string skillId;
    public string shoterID;
    public string FxName;
    public SkillEffectType effectType;
    public BuffTargetType buffTarget;
    public DamageType damageType;
    /// <summary>
    /// Chance in percent (0..100) that the effect lands.
    /// </summary>
    public int buffProbability;
    /// <summary>
    /// Stack cap; 0 does not stack.
    /// </summary>
    public int SuperpositionMax;
    public float effectValue;
    /// <summary>
    /// Seconds between ticks; -1 ticks never.
    /// </summary>
    public float effectInterval;
    /// <summary>
    /// Seconds the effect lasts; -1 lasts until removed.
    /// </summary>
    public float effectTime;
    /// <summary>
    /// Reach of an effect around its owner (group damage).
    /// </summary>
    public float effectDis;
    /// <summary>
    /// Where a haul pulls to.
    /// </summary>
    public Vector3 targetPos;

    public SkillEffect()
    {
    }

    public SkillEffect(JsonValue json)
    {
        skillId = json.Get("skillId").GetString();
        shoterID = json.Get("shoterID").GetString();
        FxName = json.Get("FxName").GetString();
        effectType = (SkillEffectType)json.Get("effectType").GetInt();
        buffTarget = (BuffTargetType)json.Get("buffTarget").GetInt();
        damageType = (DamageType)json.Get("damageType").GetInt();
        buffProbability = json.Get("buffProbability").GetInt();
        SuperpositionMax = json.Get("SuperpositionMax").GetInt();
        effectValue = json.Get("effectValue").GetFloat();
        effectInterval = json.Get("effectInterval").GetFloat();
        effectTime = json.Get("effectTime").GetFloat();
        effectDis = json.Get("effectDis").GetFloat();
        JsonValue pos = json.Get("targetPos");
        if (pos.Count == 3)
        {
            targetPos = new Vector3(pos[0].GetFloat(), pos[1].GetFloat(), pos[2].GetFloat());
        }
    }

    public JsonValue ToJson()
    {
        JsonValue json = JsonValue.Object();
        json.Add("skillId", skillId);
        json.Add("shoterID", shoterID);
        json.Add("FxName", FxName);
        json.Add("effectType", effectType);
        json.Add("buffTarget", buffTarget);
        json.Add("damageType", damageType);
        json.Add("buffProbability", buffProbability);
        json.Add("SuperpositionMax", SuperpositionMax);
        json.Add("effectValue", effectValue);
        json.Add("effectInterval", effectInterval);
        json.Add("effectTime", effectTime);
        json.Add("effectDis", effectDis);
        json.Add("targetPos", new List<float> { targetPos.x, targetPos.y, targetPos.z });
        return json;
    }
}
