/*
 * Builds a runnable special skill from a rune's data by writing small text scripts of commands
 * such as PlayStartFx, PlayFly, CheckCollider and HitTarget, and wrapping each script in a
 * SubSkillBase with a target and a performer object. GetSkillMain stores the owner id in _ownerId,
 * which many builders put in front of sub-skill ids, and then calls GetSubSkillString. That
 * method's switch on SpecialId runs one Special_ builder, which appends the top-level sub-skills
 * to a shared list. Builders that need follow-ups create them outside the list and attach them to
 * a listed sub-skill through SetNextSkill. Second and third stages come from the same dispatch
 * when MaxSkillStep allows, and all of it runs while the current culture is the invariant one.
 */
using System;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
/// <summary>
/// 奥术解析
/// </summary>
public class ParseRune_Special : ParseRuneBase
{
    /// <summary>
    /// Does no setup. The one field the builders read, _ownerId, is assigned in GetSkillMain on
    /// each call, so a builder called before GetSkillMain sees whatever value the field already
    /// holds.
    /// </summary>
    public ParseRune_Special()
    {

    }
    /// <summary>
    /// Returns a SkillMain whose first stage holds the sub-skills listed by GetSubSkillString. A
    /// second stage is added when MaxSkillStep is 2 or more, and a third when it is 3 or more. For
    /// example, MaxSkillStep 1 gives only the first stage, 2 gives stages one and two, and 3 gives
    /// all three.
    /// </summary>
    public override SkillMain GetSkillMain(string ownerId, RuneSkillData runeSkillData)
    {
        // Must be set before any builder runs, because the builders read it while forming
        // sub-skill ids. Each call overwrites it, so the ids of one build always carry the owner
        // passed to that call.
        _ownerId = ownerId;
        // The recipes join floats into the scripts as text, so they are built under the invariant
        // culture: a decimal comma would split one argument into two.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        // The as-cast gives null when ActionData holds another type, and the MaxSkillStep checks
        // below then throw. Only actions of type SpecialRuneData can go through this method.
        SpecialRuneData specialRuneData = runeSkillData.ActionData as SpecialRuneData;
        // Fills skillList through the SpecialId switch. An id that has no case leaves the list
        // empty, so Init then receives an empty array.
        GetSubSkillString(runeSkillData, skillList);
        SkillMain skill = new SkillMain();
        // Stage two and stage three are built later from separate lists, and each build creates
        // new SubSkillBase objects. No sub-skill instance is therefore shared between the stages.
        skill.Init(runeSkillData.SkillId, skillList.ToArray(), false);
        // The checks run in rising order. A value of 3 passes both checks, so the second stage is
        // set before the third.
        if (specialRuneData.MaxSkillStep >= 2)
        {
            skill.SetSkillSecond(SetSecondSkill(runeSkillData));
        }
        if (specialRuneData.MaxSkillStep >= 3)
        {
            skill.SetSkillThird(SetThirdSkill(runeSkillData));
        }
        // Restored only after all three stages are built, because every builder above turns floats
        // into script text.
        CultureInfo.CurrentCulture = culture;
        return skill;
    }
    /// <summary>
    /// Builds a fresh list for the second stage through GetSubSkillString_Second. For most ids this
    /// reruns the first-stage builder, which produces new objects with the same scripts and ids,
    /// but the reactor builders draw their random yaws again.
    /// </summary>
    public SubSkillBase[] SetSecondSkill(RuneSkillData runeSkillData)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        GetSubSkillString_Second(runeSkillData, skillList);
        return skillList.ToArray();
    }
    /// <summary>
    /// The third stage always repeats the first-stage dispatch, so it matches stage one apart from
    /// anything drawn at random during the build.
    /// </summary>
    public SubSkillBase[] SetThirdSkill(RuneSkillData runeSkillData)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        GetSubSkillString_Third(runeSkillData, skillList);
        return skillList.ToArray();
    }
    /// <summary>
    /// 获取子技能
    /// </summary>
    public void GetSubSkillString(RuneSkillData runeSkillData, List<SubSkillBase> skillList)
    {
        // Each case calls one builder that appends to skillList. Ids with no case add nothing and
        // raise no error.
        switch (runeSkillData.SpecialId)
        {
            case 1:  //枫叶蒙太奇
                Special_1(runeSkillData, skillList);
                break;
            case 1001: //炼金
                Special_1001(runeSkillData, skillList);
                break;
            case 1002: //闪现
                Special_1002(runeSkillData, skillList);
                break;
            case 1003:  //闪现
                Special_1003_1(runeSkillData, skillList);
                break;
            case 1004:  //光之翔
                Special_1004(runeSkillData, skillList);
                break;
            case 1005:  //光之翔
                Special_1005(runeSkillData, skillList);
                break;
            case 2006: //少女
                Special_2006(runeSkillData, skillList);
                break;
            case 2007:
                Special_2007(runeSkillData, skillList);
                break;
            case 2008: //折枝止水
                Special_2008(runeSkillData, skillList);
                break;
            case 2009:  //丘丘冲
                Special_2009_1(runeSkillData, skillList);
                break;
            case 2010: //水上漂
                Special_2010(runeSkillData, skillList);
                break;
            case 2011: //炙轮子
                Special_2011(runeSkillData, skillList);
                break;
            case 2001: //枫盾1
                Special_2001(runeSkillData, skillList);
                break;
            case 2002: //枫盾2
                Special_2002(runeSkillData, skillList);
                break;
            case 2003: //枫盾3
                Special_2003(runeSkillData, skillList);
                break;
            case 2004: //医圣降临
                Special_2004(runeSkillData, skillList);
                break;
            case 2005: //御剑术
                Special_2005(runeSkillData, skillList);
                break;
            case 3001: //火电网
                Special_3001(runeSkillData, skillList);
                break;
            case 3002://火之控制2
                Special_3002(runeSkillData, skillList);
                break;
            case 3003://电之控制1
                Special_3003(runeSkillData, skillList);
                break;
            case 3004://光之控制
                Special_3004(runeSkillData, skillList);
                break;
            // 310004 builds the '_up' counterpart of 3004. Its effects carry an '_up' suffix, and
            // its scripts otherwise match.
            case 310004:
                Special_310004(runeSkillData, skillList);
                break;
            case 3005://小波魔导
                Special_3005(runeSkillData, skillList);
                break;
            case 4001://枫叶清风
                Special_4001(runeSkillData, skillList);
                break;
            case 4002://繁花似盛
                Special_4002(runeSkillData, skillList);
                break;
            case 4003://聚星成辉
                Special_4003(runeSkillData, skillList);
                break;
            case 4004://点石成金
                Special_4004(runeSkillData, skillList);
                break;
            case 4005://不死战神
                Special_4005(runeSkillData, skillList);
                break;
            // All five ids fall through to Special_5001. They build the same script shape, and
            // only the values in their own rune data differ.
            case 5001://冰缚
            case 5002:
            case 5003:
            case 5004:
            case 5005:
                Special_5001(runeSkillData, skillList);
                break;
            case 8001://枫叶冰锥
                Special_8001(runeSkillData, skillList);
                break;
            case 8002://枫叶飞盘
                Special_8002(runeSkillData, skillList);
                break;
            case 8003://续航
                Special_8003(runeSkillData, skillList);
                break;
            // 810003 is the '_up' counterpart of 8003, and only the follow-up burst's effect name
            // differs.
            case 810003:
                Special_810003(runeSkillData, skillList);
                break;
            // Tiers 80041 to 80045 fire three to seven shots, one more per tier.
            case 80041://扇形火焰
                Special_80041(runeSkillData, skillList);
                break;
            case 80042://扇形火焰
                Special_80042(runeSkillData, skillList);
                break;
            case 80043://扇形火焰
                Special_80043(runeSkillData, skillList);
                break;
            case 80044://扇形火焰
                Special_80044(runeSkillData, skillList);
                break;
            case 80045://扇形火焰
                Special_80045(runeSkillData, skillList);
                break;
            case 8005://拔出你的利刃
                Special_8005(runeSkillData, skillList);
                break;
            case 8006://连续转化弹
                Special_8006(runeSkillData, skillList);
                break;
            // Tiers 80071 to 80075 fire four, four, six, six and eight shots, in pairs.
            case 80071://火流星
                Special_80071(runeSkillData, skillList);
                break;
            case 80072://火流星
                Special_80072(runeSkillData, skillList);
                break;
            case 80073://火流星
                Special_80073(runeSkillData, skillList);
                break;
            case 80074://火流星
                Special_80074(runeSkillData, skillList);
                break;
            case 80075://火流星
                Special_80075(runeSkillData, skillList);
                break;
            case 8008://火球
                Special_8008(runeSkillData, skillList);
                break;
            case 810008://火球
                Special_810008(runeSkillData, skillList);
                break;
            case 8010://火焰回旋镖1
                Special_8010(runeSkillData, skillList);
                break;
            case 8011://维苏威之怒1
                Special_8011(runeSkillData, skillList);
                break;
            case 8012://小火球1
                Special_8012(runeSkillData, skillList);
                break;
            case 8013://引导火球术
                Special_8013(runeSkillData, skillList);
                break;
            case 810013://引导火球术
                Special_810013(runeSkillData, skillList);
                break;
            case 8014://闪电冲刺
                Special_8014(runeSkillData, skillList);
                break;
            // Tiers 80151 to 80155 split one parent shot into three to seven shots spread 30
            // degrees apart.
            case 80151://奥术闪电
                Special_80151(runeSkillData, skillList);
                break;
            case 80152://奥术闪电
                Special_80152(runeSkillData, skillList);
                break;
            case 80153://奥术闪电
                Special_80153(runeSkillData, skillList);
                break;
            case 80154://奥术闪电
                Special_80154(runeSkillData, skillList);
                break;
            case 80155://奥术闪电
                Special_80155(runeSkillData, skillList);
                break;
            // Tiers 80161 to 80165 spread 4, 6, 8, 10 and 12 shots evenly around a full circle.
            case 80161://武装机械
                Special_80161(runeSkillData, skillList);
                break;
            case 80162://武装机械
                Special_80162(runeSkillData, skillList);
                break;
            case 80163://武装机械
                Special_80163(runeSkillData, skillList);
                break;
            case 80164://武装机械
                Special_80164(runeSkillData, skillList);
                break;
            case 80165://武装机械
                Special_80165(runeSkillData, skillList);
                break;
            // Ids 8100161 to 8100165 use the same rings as 80161 to 80165, with the '_up' ring
            // effect.
            case 8100161://高频部件1
                Special_8100161(runeSkillData, skillList);
                break;
            case 8100162://高频部件2
                Special_8100162(runeSkillData, skillList);
                break;
            case 8100163://高频部件2
                Special_8100163(runeSkillData, skillList);
                break;
            case 8100164://高频部件2
                Special_8100164(runeSkillData, skillList);
                break;
            case 8100165://高频部件2
                Special_8100165(runeSkillData, skillList);
                break;
            case 8017://黄雷之球
                Special_8017(runeSkillData, skillList);
                break;
            case 8018://蓝雷之球
                Special_8018(runeSkillData, skillList);
                break;
            case 8019://碎甲弹1
                Special_8019(runeSkillData, skillList);
                break;
            case 810019://碎甲弹2
                Special_810019(runeSkillData, skillList);
                break;
            case 8020://四象火遁1
                Special_8020(runeSkillData, skillList);
                break;
            // Tiers 80211 to 80215 fire three to seven shots with random yaw. Ids 8100211 to
            // 8100215 build the same shots with a different effect name.
            case 80211://反应炉过载1
                Special_80211(runeSkillData, skillList);
                break;
            case 80212://反应炉过载1
                Special_80212(runeSkillData, skillList);
                break;
            case 80213://反应炉过载1
                Special_80213(runeSkillData, skillList);
                break;
            case 80214://反应炉过载1
                Special_80214(runeSkillData, skillList);
                break;
            case 80215://反应炉过载1
                Special_80215(runeSkillData, skillList);
                break;
            case 8100211://白色反应炉过载1
                Special_8100211(runeSkillData, skillList);
                break;
            case 8100212://白色反应炉过载2
                Special_8100212(runeSkillData, skillList);
                break;
            case 8100213://白色反应炉过载3
                Special_8100213(runeSkillData, skillList);
                break;
            case 8100214://白色反应炉过载4
                Special_8100214(runeSkillData, skillList);
                break;
            case 8100215://白色反应炉过载5
                Special_8100215(runeSkillData, skillList);
                break;
            case 8022://海浪炸弹
                Special_8022(runeSkillData, skillList);
                break;
            case 810022://海浪炸弹-2
                Special_810022(runeSkillData, skillList);
                break;
            case 8023://水炮术
                Special_8023(runeSkillData, skillList);
                break;
            case 810023://水炮术-2
                Special_810023(runeSkillData, skillList);
                break;
        }
    }
    /// <summary>
    /// 获取二段技能
    /// </summary>
    public void GetSubSkillString_Second(RuneSkillData runeSkillData, List<SubSkillBase> skillList)
    {
        // Only 2009 has a second stage of its own. Every other id, including ids with no
        // first-stage case, goes back through GetSubSkillString.
        switch (runeSkillData.SpecialId)
        {
            case 2009://丘丘冲
                Special_2009_2(runeSkillData, skillList);
                break;
            default:
                GetSubSkillString(runeSkillData, skillList);
                break;
        }
    }
    /// <summary>
    /// 获取三段技能
    /// </summary>
    public void GetSubSkillString_Third(RuneSkillData runeSkillData, List<SubSkillBase> skillList)
    {
        // No id has a third-stage builder of its own, so this simply repeats the first-stage
        // dispatch.
        GetSubSkillString(runeSkillData, skillList);
    }
    /// <summary>
    /// The empty override emits nothing through ParseStartFx. The builders below write their
    /// PlayStartFx lines directly instead.
    /// </summary>
    protected override void ParseStartFx(StringBuilder strBuilder, RuneSkillData dt)
    {
    }
    /// <summary>
    /// 炼金
    /// </summary>
    protected void Special_1001(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two parts. The first plays the projectile effect and hits through CheckCollider
        // and HitTarget, and it is given SkillPerfSpecial_NextSkill as its performer and the jump
        // as its next skill. Only the first part enters skillList.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        // Both vectors are zero here, while the fan builders below put their yaw into the first
        // vector. The target kind is the rune's configured SkillTarget cast to SkillTargetEnum.
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        // Only sub-skills added to skillList become elements of the stage array. The jump built
        // below is reached only through SetNextSkill.
        skillList.Add(subSkill1);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseSound(stringBuilder1, dt.RuneFxData);
        // FxDelay, Position and FxScale are joined into the text as strings. The empty slots
        // between the commas are positional arguments that are left blank.
        stringBuilder1.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0.1, 0, " + dt.FxScale + ");\n");
        stringBuilder1.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        // The damage type is cast to int, so its number goes into the text rather than its enum
        // name. The tail reads damage type, damage, 999, hit effect, thrust.
        stringBuilder1.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + "," + dt.Thrust + ");\n");
        // The id is SkillId followed by "0", with no owner prefix. A SkillId of 1001 gives
        // "10010".
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        // The performer is created after Init and receives the sub-skill itself. Every sub-skill
        // in this file is paired with one performer in this way.
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        // The second part holds only a Jump over dt.Distance. It gets no SkillTarget of its own
        // and no sound.
        stringBuilder2.Append("Jump(100, 0, , , , 0|0|1, " + dt.Distance + ", 0.4);\n");
        // The "_1" suffix keeps this id apart from the first part's. For SkillId 1001 the ids are
        // "10010" and "1001_1".
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);

        // Links the jump to the first part. The jump is not in skillList, so without this link it
        // would be built but never reached.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 闪现
    /// </summary>
    protected void Special_1002(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // The order is the reverse of Special_1001. The first part jumps, with
        // SkillPerfSpecial_Flash as its performer, and the follow-up plays the effect and hits.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseSound(stringBuilder1, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder1.Append("Jump(100, 0, , , , 0|0|1, " + dt.Distance + ", 0.4);\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Flash(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        // The effect uses 1 in the slot where Special_1001 uses 0.1, and the other slots match.
        stringBuilder2.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 1, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The follow-up id ends in "_1", while the jump's ends in "0". For SkillId 1002 these are
        // "1002_1" and "10020".
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);

        // Without this link the hit part would never run, because only the jump was added to
        // skillList.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 闪现
    /// </summary>
    protected void Special_1003_1(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single part: an effect at the attack position, then a Flash over dt.Distance
        // 0.05 later, then a closing effect at 0.1. Both effect names are fixed in the text
        // instead of coming from Projectile.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseSound(stringBuilder1, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder1.Append("PlayFxAtAtkPos(100, 0, , , , 1005_1_Start, " + dt.RuneFxData.Position + ", 0, 1, 0);\n");
        stringBuilder1.Append("Flash(100, 0.05, , , , " + dt.Distance + ");\n");
        stringBuilder1.Append("PlayFxAtAtkPos(100, 0.1, , , , 1005_2_End, " + dt.RuneFxData.Position + ", 1, 1, 0);\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial(subSkill1);
    }
    /// <summary>
    /// 光之翔
    /// </summary>
    protected void Special_1004(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // The first part sends two trail effects along curves with opposite x directions (1|0|0
        // and -1|0|0) over dt.Distance, then issues ActiveSelf with 0.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseSound(stringBuilder1, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder1.Append("DoubleFxFlyCurve(100, 0, , , , 1001_1_Trail, 1|0|0, 1001_2_Trail, -1|0|0, " + dt.Distance + ");\n");
        stringBuilder1.Append("ActiveSelf(100, 0, , , , 0);\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        // SkillPerfSpecial_LightJump drives the first part, and the hit is attached below as its
        // next skill.
        subSkill1.SkillPerf = new SkillPerfSpecial_LightJump(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        // Pairs with the ActiveSelf 0 in the first part. It runs before the effect and the hit, so
        // those commands follow the switch back to 1.
        stringBuilder2.Append("ActiveSelf(100, 0, , , , 1);\n");
        stringBuilder2.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);

        // The hit part is reachable only through this link, because skillList holds just the trail
        // part.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    ///  光之翔
    /// </summary>
    protected void Special_1005(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same two-part shape as Special_1004. The first part here plays a fixed effect at the
        // attack position, issues ActiveSelf 0 and then a Flash after 0.6 over dt.Distance, with
        // SkillPerfSpecial_Flash as its performer.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseSound(stringBuilder1, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder1.Append("PlayFxAtAtkPos(100, 0, , , , 1002, 0|0|0, 0, 0.7);\n");
        stringBuilder1.Append("ActiveSelf(100, 0, , , , 0);\n");
        stringBuilder1.Append("Flash(100, 0.6, , , , " + dt.Distance + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Flash(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        // Reverses the ActiveSelf 0 issued in the first part before the effect and the hit of this
        // follow-up.
        stringBuilder2.Append("ActiveSelf(100, 0, , , , 1);\n");
        stringBuilder2.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);

        // Only the first part sits in skillList, so the follow-up runs through this link alone.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 少女
    /// </summary>
    protected void Special_2006(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single sprint part. The effect lasts for specialRuneData.Duration, where the
        // shield builders use dt.Duration. HitTarget_FireSprint receives a fixed damage type of 0
        // and a damage of 20 instead of the rune's values.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        // The cast result is read on the next line, so ActionData must be a SpecialRuneData here
        // or building throws.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + specialRuneData.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        stringBuilder.Append("HitTarget_FireSprint(103, , , , , 0, 20, 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// Plays the projectile effect for specialRuneData.Duration with no collider and no hit, under
    /// a plain SkillPerfBase. It reads Duration from the cast result, so the ActionData type
    /// matters here too.
    /// </summary>
    protected void Special_2007(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + specialRuneData.Duration + ", 0, " + dt.FxScale + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 折枝止水
    /// </summary>
    protected void Special_2008(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds the same script as Special_2007: one effect that lasts specialRuneData.Duration
        // and no hit commands.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + specialRuneData.Duration + ", 0, " + dt.FxScale + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 丘丘冲
    /// </summary>
    protected void Special_2009_1(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // First stage of the two-stage skill 2009. GetSubSkillString_Second sends id 2009 to
        // Special_2009_2, so this script does not repeat in stage two.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayFxAtAtkPos(100, 0, , , , , 0|0|0, 0, 1);\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 丘丘冲
    /// </summary>
    protected void Special_2009_2(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Second stage of 2009: a fixed effect followed by ReturnToBeforeState. Its id equals the
        // first stage's, because both end in "0".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, 0, , , , 0003_1, 0|0|0, 1, 1, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("ReturnToBeforeState(100, 0, , , , );\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 水上漂
    /// </summary>
    protected void Special_2010(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 炙轮子
    /// </summary>
    protected void Special_2011(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }

    /// <summary>
    /// 枫盾1
    /// </summary>
    protected void Special_2001(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Shield tiers 2001 to 2003 share one layout: animation, sound, an effect lasting
        // dt.Duration, a collider check and a sprint hit, all under SkillPerfSpecial_Sprint. The
        // tiers differ in the HitTarget variant.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        // Animation and sound come first, so their commands start the script.
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        // This is the fire variant of the sprint hit. Tier 2 uses the normal variant and tier 3
        // the lightning one.
        stringBuilder.Append("HitTarget_FireSprint(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// 枫盾2
    /// </summary>
    protected void Special_2002(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_2001 except that it uses HitTarget_NormalSprint.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        stringBuilder.Append("HitTarget_NormalSprint(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// 枫盾3
    /// </summary>
    protected void Special_2003(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_2001, but with HitTarget_LightningSprint and a JumpToBegin command added
        // at the end.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1," + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        stringBuilder.Append("HitTarget_LightningSprint(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The two appends together give "JumpToBegin(103, , , , ,);" with every argument blank.
        stringBuilder.Append("JumpToBegin(103, , , , ,");
        stringBuilder.Append(");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// 医圣降临
    /// </summary>
    protected void Special_2004(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // The script is identical to Special_2002, and only the dispatch id differs.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        stringBuilder.Append("HitTarget_NormalSprint(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// 御剑术 移动
    /// </summary>
    protected void Special_2005(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Also identical to Special_2002 and Special_2004.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        stringBuilder.Append("HitTarget_NormalSprint(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// 火电网
    /// </summary>
    protected void Special_3001(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single part: the effect, a collider check and HitTarget_FireControl, using the
        // rune's damage type, damage, hit effect and thrust.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0.7, 1);\n");
        stringBuilder.Append("HitTarget_FireControl(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        // SkillPerfSpecial_NextSkill is assigned, and no SetNextSkill call follows in this
        // builder.
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);
    }
    /// <summary>
    /// 火之控制2
    /// </summary>
    protected void Special_3002(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Like Special_3001, but with a PlayFly inserted before the collider. Its values are fixed
        // at 1, 10 and 12 rather than taken from dt.Speed and dt.Distance.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 3, 0, " + dt.FxScale + ");\n");
        // The separate appends join into "PlayFly(103, , , , , 1,10,12, , , );".
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append("10").Append(",").Append("12").Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 0);\n");
        // HitTarget receives 1 after the damage, where Special_3001 passes 999.
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);
    }
    /// <summary>
    /// 电之控制1
    /// </summary>
    protected void Special_3003(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same shape as Special_3002, with 20 in place of 10 in PlayFly, 10 added to the
        // collider's 12|13 list, and HitTarget_LightningControl as the hit.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append("20").Append(",").Append("12").Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget_LightningControl(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);
    }
    /// <summary>
    /// 光之控制
    /// </summary>
    protected void Special_3004(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two parts: a flying effect with PlayFly values 2.5 and 8, and an area burst
        // attached through SetNextSkill. The first part writes its own PlaySound at FxDelay
        // instead of calling ParseSound.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder1, dt.RuneFxData);
        stringBuilder1.Append("PlaySound(100, " + dt.RuneFxData.FxDelay + ", , , ," + dt.RuneFxData.FxSound + ", 1, 1);\n");
        // The effect name is the number 3001 turned into text, not RuneFxData.Projectile.
        stringBuilder1.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + 3001 + ", " + dt.RuneFxData.Position + ", 0, 4, 0, " + dt.FxScale + ");\n");
        stringBuilder1.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append("2.5").Append(",").Append("8").Append(", , , );\n");
        stringBuilder1.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.2, 0.1, 0);\n");
        stringBuilder1.Append("HitTarget_LightControl(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        // The follow-up is a SubSkill_Area built with false and driven by SkillPerfAreaBase.
        // Unlike the first part, it gets no SkillTarget.
        SubSkill_Area subSkill2 = new SubSkill_Area(false);
        stringBuilder2.Append("PlayStartFx(100, 0, , , , 3001_1_Explo, 0|0|0, 0, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        // The damage is multiplied by 5, so a rune damage of 12 gives 60 in the burst.
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage * 5).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfAreaBase(subSkill2);

        // The burst is not in skillList. It runs only as the first part's next skill.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 光之控制向上
    /// </summary>
    protected void Special_310004(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_3004, except that both effect names carry an "_up" suffix: "3001_up" for
        // the flight and "3001_1_Explo_up" for the burst.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder1, dt.RuneFxData);
        stringBuilder1.Append("PlaySound(100, " + dt.RuneFxData.FxDelay + ", , , ," + dt.RuneFxData.FxSound + ", 1, 1);\n");
        stringBuilder1.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + 3001 + "_up, " + dt.RuneFxData.Position + ", 0, 4, 0, " + dt.FxScale + ");\n");
        stringBuilder1.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append("2.5").Append(",").Append("8").Append(", , , );\n");
        stringBuilder1.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.2, 0.1, 0);\n");
        stringBuilder1.Append("HitTarget_LightControl(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkill_Area subSkill2 = new SubSkill_Area(false);
        stringBuilder2.Append("PlayStartFx(100, 0, , , , 3001_1_Explo_up, 0|0|0, 0, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        // The burst again deals five times the rune damage, matching Special_3004.
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage * 5).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfAreaBase(subSkill2);

        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 小波魔导
    /// </summary>
    protected void Special_3005(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two parts as in Special_3004. The first part uses the rune's projectile, calls
        // ParseSound and has no PlayFly. The burst uses HitTarget_NullBuff at five times the
        // damage.
        StringBuilder stringBuilder1 = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder1, dt.RuneFxData);
        ParseSound(stringBuilder1, dt.RuneFxData);
        stringBuilder1.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder1.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.3, 0.1, 0);\n");
        stringBuilder1.Append("HitTarget_LightControl(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder1.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkill_Area subSkill2 = new SubSkill_Area(false);
        stringBuilder2.Append("PlayStartFx(100, 0, , , , 3002_1, 0|0|0, 0, 3, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 999, 0, 1);\n");
        // HitTarget_NullBuff replaces the plain HitTarget of the other bursts. A rune damage of 8
        // reaches it as 40.
        stringBuilder2.Append("HitTarget_NullBuff(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage * 5).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, dt.SkillId + "_1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfAreaBase(subSkill2);

        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 枫叶清风
    /// </summary>
    protected void Special_4001(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single part: an effect lasting dt.Duration, a collider check and a plain hit,
        // under SkillPerfSpecial.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0.1, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial(subSkill1);
    }
    /// <summary>
    /// 繁花似盛
    /// </summary>
    protected void Special_4002(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Has no animation and no sound. It plays the main effect for dt.Duration and schedules
        // the fixed 4003_1 effect 0.3 before that duration ends.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        // The delay is dt.Duration - 0.3, so a Duration of 2 gives 1.7. A Duration below 0.3 gives
        // a negative delay.
        stringBuilder.Append("PlayFxAtAtkPos(100, " + (dt.Duration - 0.3f) + ", , , , 4003_1, " + dt.RuneFxData.Position + ", 0, 1.5, 0);\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial(subSkill1);
    }
    /// <summary>
    /// 聚星成辉
    /// </summary>
    protected void Special_4003(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds an effect-only part with animation and sound under SkillPerfSpecial. It has no
        // collider and no hit commands.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial(subSkill1);
    }
    /// <summary>
    /// 点石成金
    /// </summary>
    protected void Special_4004(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds the same script as Special_4003.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial(subSkill1);
    }
    /// <summary>
    /// 不死战神
    /// </summary>
    protected void Special_4005(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds the same script as Special_4003 and Special_4004.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");

        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial(subSkill1);
    }
    /// <summary>
    /// 冰缚
    /// </summary>
    protected void Special_5001(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Uses SubSkill_Special_Landmine as the sub-skill type and SkillPerfSpecial_Landmine as
        // the performer. It is the one builder in this file that creates its sub-skill from a
        // SubSkillBase subtype rather than SubSkillBase itself, and ids 5001 to 5005 all reach it.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkill_Special_Landmine();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 12, 0, " + dt.FxScale + ");\n");
        // HideFx runs 1.5 after the effect delay, so an FxDelay of 0.2 gives 1.7. The sum is
        // formatted under the invariant culture set in GetSkillMain.
        stringBuilder.Append("HideFx(100,  " + (dt.RuneFxData.FxDelay + 1.5f) + ", , , " + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 1, 1.5, 0);\n");
        // The landmine variant of HitTarget receives 1 after the damage.
        stringBuilder.Append("HitTarget_Landmine(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Landmine(subSkill1);
    }
    /// <summary>
    /// Charge attack for SpecialId 1. It uses PlayFxByChargeAtk instead of PlayStartFx, and its
    /// HitTarget has a fixed damage type 0, damage 10 and thrust 12 that do not come from the rune.
    /// The id carries the owner prefix: owner "A" with SkillId 1 gives "A10".
    /// </summary>
    protected void Special_1(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        stringBuilder.Append("PlayFxByChargeAtk(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12, 0, 0.5, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append(0).Append(",").Append(10).Append(", 999, " + dt.RuneFxData.Hit + ", " + 12 + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        // SkillPerfSpecial_Charge is the performer for this single part.
        subSkill1.SkillPerf = new SkillPerfSpecial_Charge(subSkill1);
    }
    /// <summary>
    /// 枫叶冰锥
    /// </summary>
    protected void Special_8001(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single part: an effect at delay 0 instead of FxDelay, then a collider check and
        // a hit, under a plain SkillPerfBase.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + 0 + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 1);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The owner prefix is included, so owner "A" with SkillId 8001 gives "A80010".
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 枫叶飞盘
    /// </summary>
    protected void Special_8002(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two independent parts, both added to skillList. They differ in GoBackCurveDart's
        // curve value (-20, then 20) and its last argument (0, then 1), and only the first part
        // plays sound.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + 0 + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        // The curve value and the last argument are the only values that change between the two
        // darts.
        stringBuilder.Append("GoBackCurveDart(103, 0, , , , 7, -20, " + dt.Distance + ", 0);\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 0.3, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);

        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        SkillTarget skillTarget2 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill2.SetSkillTarget(skillTarget2);
        skillList.Add(subSkill2);

        ParseAnimation(stringBuilder2, dt.RuneFxData);
        stringBuilder2.Append("PlayStartFx(100, " + 0 + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("GoBackCurveDart(103, 0, , , , 7, 20, " + dt.Distance + ", 1);\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 1, 12|13, 0, 0.3, 0, 0);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The "1" suffix keeps the second dart's id apart from the first dart's "0".
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "1", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);
    }
    /// <summary>
    /// 续航
    /// </summary>
    protected void Special_8003(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two parts: a flying shot using dt.Speed and dt.Distance, then an explosion
        // attached through SetNextSkill. The first part's id has no owner prefix and ends in "1",
        // while the explosion's id has the prefix and ends in "2".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 0);\n");
        // HitTarget receives 1 after the damage here, and the explosion below receives 999.
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        SubSkillBase subSkill2 = new SubSkillBase();
        // The explosion reuses the first part's SkillTarget object rather than a new one, so both
        // parts hold the same instance.
        subSkill2.SetSkillTarget(skillTarget);
        StringBuilder stringBuilder2 = new StringBuilder();
        stringBuilder2.Append("PlayStartFx(100, 0, , , , NukeExplosionFire, " + dt.RuneFxData.Position + ", 0, 2, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "2", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);
        // The explosion is reached only through this link, because skillList holds the shot alone.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 续航
    /// </summary>
    protected void Special_810003(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_8003, except that the explosion effect is "NukeExplosionFire_up".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        SubSkillBase subSkill2 = new SubSkillBase();
        // Shares the shot's SkillTarget instance, as in Special_8003.
        subSkill2.SetSkillTarget(skillTarget);
        StringBuilder stringBuilder2 = new StringBuilder();
        stringBuilder2.Append("PlayStartFx(100, 0, , , , NukeExplosionFire_up, " + dt.RuneFxData.Position + ", 0, 2, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "2", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 扇形火焰1
    /// </summary>
    protected void Special_80041(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a fan of three shots with yaws 0, -15 and 15, started after 0, 1 and 2
        // MutipleInterval steps. An interval of 0.2 gives delays of 0, 0.2 and 0.4.
        // MutipleInterval is read from the cast, so ActionData must be a SpecialRuneData.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8004_1(dt, skillList, 0, 0, 1);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 1, 2);
        Special_8004_1(dt, skillList, 15, specialRuneData.MutipleInterval * 2, 3);
    }
    /// <summary>
    /// 扇形火焰2
    /// </summary>
    protected void Special_80042(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds four shots with yaws 0, -15, 0 and 15 at 0 to 3 intervals. The shot numbers 1 to
        // 4 feed the animation index and the ids.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8004_1(dt, skillList, 0, 0, 1);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 1, 2);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 2, 3);
        Special_8004_1(dt, skillList, 15, specialRuneData.MutipleInterval * 3, 4);
    }
    /// <summary>
    /// 扇形火焰3
    /// </summary>
    protected void Special_80043(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds five shots: the four of tier 2 plus a centre shot at four intervals.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8004_1(dt, skillList, 0, 0, 1);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 1, 2);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 2, 3);
        Special_8004_1(dt, skillList, 15, specialRuneData.MutipleInterval * 3, 4);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 4, 5);
    }
    /// <summary>
    /// 扇形火焰4
    /// </summary>
    protected void Special_80044(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds six shots. The sixth returns to -15 at five intervals, so the yaws cycle 0, -15,
        // 0, 15.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8004_1(dt, skillList, 0, 0, 1);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 1, 2);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 2, 3);
        Special_8004_1(dt, skillList, 15, specialRuneData.MutipleInterval * 3, 4);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 4, 5);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 5, 6);
    }
    /// <summary>
    /// 扇形火焰5
    /// </summary>
    protected void Special_80045(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds seven shots, ending with a centre shot at six intervals. An interval of 0.1 makes
        // the last shot start at 0.6.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8004_1(dt, skillList, 0, 0, 1);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 1, 2);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 2, 3);
        Special_8004_1(dt, skillList, 15, specialRuneData.MutipleInterval * 3, 4);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 4, 5);
        Special_8004_1(dt, skillList, -15, specialRuneData.MutipleInterval * 5, 6);
        Special_8004_1(dt, skillList, 0, specialRuneData.MutipleInterval * 6, 7);
    }
    /// <summary>
    /// 扇形火焰
    /// </summary>
    protected void Special_8004_1(RuneSkillData dt, List<SubSkillBase> skillList, float angleY, float delayTime, int shotCount)
    {
        // Builds one shot of the fan and adds it to skillList directly, so every shot is a
        // top-level sub-skill. angleY goes into the target's first vector, delayTime into
        // SetStartParam, and shotCount into ParseAnimation and the id.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, angleY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        // shotCount is passed to ParseAnimation, so each shot of the fan gets its own animation
        // number.
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The id is owner + SkillId + "_" + shotCount, so owner "A", SkillId 80041 and shot 3 give
        // "A80041_3". The distinct shot numbers keep ids apart even when two shots share a yaw of
        // 0.
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        // The delay is set on the sub-skill and is not written into the script, where PlayStartFx
        // still uses FxDelay.
        subSkill1.SetStartParam(delayTime);
    }
    /// <summary>
    /// 拔出你的利刃
    /// </summary>
    protected void Special_8005(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Places eight blades around a full circle. A yaw of 45 * i gives 0, 45, ..., 315, every
        // blade has delay 0, and the shot numbers run from 1 to 8.
        for (int i = 0; i < 8; i++)
        {
            Special_8005_1(dt, skillList, 45 * i, 0, i + 1);
        }
    }
    /// <summary>
    /// 拔出你的利刃
    /// </summary>
    protected void Special_8005_1(RuneSkillData dt, List<SubSkillBase> skillList, float angleY, float delayTime, int shotCount)
    {
        // Same layout as Special_8004_1, but with PlayStartFx_CustomDir as the start command. Each
        // blade plays sound, and with delay 0 all eight start together.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, angleY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx_CustomDir(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        subSkill1.SetStartParam(delayTime);
    }
    /// <summary>
    /// 连续转化弹
    /// </summary>
    protected void Special_8006(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single flying shot under SkillPerfFlyBase. Its HitTarget receives 999 after the
        // damage, where the fan shots receive 1.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
    }
    /// <summary>
    /// 火流星
    /// </summary>
    protected void Special_80071(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Shots come in left/right pairs: the x offsets -0.5 and 0.5 share one delay, and each
        // later pair widens the yaw by 8. Pair delays step by two intervals, so with an interval
        // of 0.1 the pairs start at 0 and 0.2.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "-0.5|0|0", 1);
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0.5|0|0", 2);
        Special_8007_1(dt, skillList, -8, specialRuneData.MutipleInterval * 2, "-0.5|0|0", 3);
        Special_8007_1(dt, skillList, 8, specialRuneData.MutipleInterval * 2, "0.5|0|0", 4);
    }
    /// <summary>
    /// 火流星
    /// </summary>
    protected void Special_80072(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds exactly the same four shots as Special_80071.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "-0.5|0|0", 1);
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0.5|0|0", 2);
        Special_8007_1(dt, skillList, -8, specialRuneData.MutipleInterval * 2, "-0.5|0|0", 3);
        Special_8007_1(dt, skillList, 8, specialRuneData.MutipleInterval * 2, "0.5|0|0", 4);
    }
    /// <summary>
    /// 火流星
    /// </summary>
    protected void Special_80073(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds six shots: the four of Special_80071 plus a pair at yaws -16 and 16 after four
        // intervals.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "-0.5|0|0", 1);
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0.5|0|0", 2);
        Special_8007_1(dt, skillList, -8, specialRuneData.MutipleInterval * 2, "-0.5|0|0", 3);
        Special_8007_1(dt, skillList, 8, specialRuneData.MutipleInterval * 2, "0.5|0|0", 4);
        Special_8007_1(dt, skillList, -16, specialRuneData.MutipleInterval * 4, "-0.5|0|0", 5);
        Special_8007_1(dt, skillList, 16, specialRuneData.MutipleInterval * 4, "0.5|0|0", 6);
    }
    /// <summary>
    /// 火流星
    /// </summary>
    protected void Special_80074(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds the same six shots as Special_80073.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "-0.5|0|0", 1);
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0.5|0|0", 2);
        Special_8007_1(dt, skillList, -8, specialRuneData.MutipleInterval * 2, "-0.5|0|0", 3);
        Special_8007_1(dt, skillList, 8, specialRuneData.MutipleInterval * 2, "0.5|0|0", 4);
        Special_8007_1(dt, skillList, -16, specialRuneData.MutipleInterval * 4, "-0.5|0|0", 5);
        Special_8007_1(dt, skillList, 16, specialRuneData.MutipleInterval * 4, "0.5|0|0", 6);
    }
    /// <summary>
    /// 火流星
    /// </summary>
    protected void Special_80075(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds eight shots by adding a pair at yaws -24 and 24 after six intervals. With an
        // interval of 0.1 that pair starts at 0.6.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "-0.5|0|0", 1);
        Special_8007_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0.5|0|0", 2);
        Special_8007_1(dt, skillList, -8, specialRuneData.MutipleInterval * 2, "-0.5|0|0", 3);
        Special_8007_1(dt, skillList, 8, specialRuneData.MutipleInterval * 2, "0.5|0|0", 4);
        Special_8007_1(dt, skillList, -16, specialRuneData.MutipleInterval * 4, "-0.5|0|0", 5);
        Special_8007_1(dt, skillList, 16, specialRuneData.MutipleInterval * 4, "0.5|0|0", 6);
        Special_8007_1(dt, skillList, -24, specialRuneData.MutipleInterval * 6, "-0.5|0|0", 7);
        Special_8007_1(dt, skillList, 24, specialRuneData.MutipleInterval * 6, "0.5|0|0", 8);
    }
    /// <summary>
    /// 火流星
    /// </summary>
    protected void Special_8007_1(RuneSkillData dt, List<SubSkillBase> skillList, float angleY, float delayTime, string offset, int shotCount)
    {
        // Builds one shot. The offset string replaces RuneFxData.Position as the effect position,
        // and the shot enters skillList directly.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, angleY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        // Sound is added only for even shot numbers, which is the second shot of each pair. A pair
        // therefore plays one sound, and the eight-shot tier plays sounds on shots 2, 4, 6 and 8.
        if (shotCount % 2 == 0)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }

        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + offset + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The id uses shotCount, as the offset string is shared by every shot on one side.
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        // The pair's shared delay is applied here, so both shots of a pair start together.
        subSkill1.SetStartParam(delayTime);
    }
    /// <summary>
    /// 火球
    /// </summary>
    protected void Special_8008(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds three fireballs straight ahead at z offsets 2, 4 and 6, with delays of 0, 1 and 2
        // intervals. Index 0 to 2 drives the animation numbers 1 to 3 and the ids.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        // "0|0|" + 2 forms the text "0|0|2", and the later calls form "0|0|4" and "0|0|6".
        Special_8008_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0|0|" + 2);
        Special_8008_1(dt, skillList, 1, specialRuneData.MutipleInterval * 1, "0|0|" + 4);
        Special_8008_1(dt, skillList, 2, specialRuneData.MutipleInterval * 2, "0|0|" + 6);
    }
    /// <summary>
    /// 火球
    /// </summary>
    protected void Special_8008_1(RuneSkillData dt, List<SubSkillBase> skillList, int index, float delayTime, string offset)
    {
        // Unlike the fan builders, this writes the delay into the PlayStartFx text instead of
        // calling SetStartParam. The effect is the fixed "ExplosionFireballPink".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, index + 1);
        // Only index 0 plays sound, so the three balls share a single sound.
        if (index == 0)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "ExplosionFireballPink" + ", " + offset + ", 0, 0, " + delayTime + ", " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 1);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The id has no separator, so owner "A", SkillId 8008 and index 2 give "A80082".
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + index, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 火球
    /// </summary>
    protected void Special_810008(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds the same three-ball pattern as Special_8008 through the "_up" builder.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_810008_1(dt, skillList, 0, specialRuneData.MutipleInterval * 0, "0|0|" + 2);
        Special_810008_1(dt, skillList, 1, specialRuneData.MutipleInterval * 1, "0|0|" + 4);
        Special_810008_1(dt, skillList, 2, specialRuneData.MutipleInterval * 2, "0|0|" + 6);
    }
    /// <summary>
    /// 火球
    /// </summary>
    protected void Special_810008_1(RuneSkillData dt, List<SubSkillBase> skillList, int index, float delayTime, string offset)
    {
        // Identical to Special_8008_1 except that the effect is "ExplosionFireballPink_up".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, index + 1);
        if (index == 0)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "ExplosionFireballPink_up" + ", " + offset + ", 0, 0, " + delayTime + ", " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 1);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + index, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 火焰回旋镖
    /// </summary>
    protected void Special_8010(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds three boomerangs at yaws -45, 0 and 45 with shot numbers 1 to 3. None of them is
        // delayed.
        Special_8010_1(dt, skillList, -45, 1);
        Special_8010_1(dt, skillList, 0, 2);
        Special_8010_1(dt, skillList, 45, 3);
    }
    /// <summary>
    /// 火焰回旋镖
    /// </summary>
    protected void Special_8010_1(RuneSkillData dt, List<SubSkillBase> skillList, float angleY, int shotCount)
    {
        // Every boomerang plays sound and uses SkillPerfBase with no PlayFly command. The effect
        // scale depends on the yaw.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, angleY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        ParseSound(stringBuilder, dt.RuneFxData);
        // The centre shot keeps FxScale and the side shots get 70 percent, so an FxScale of 2
        // gives 2 at yaw 0 and 1.4 at ±45. Only a yaw of exactly 0 counts as the centre.
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale * (angleY == 0 ? 1 : 0.7f) + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 1);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 维苏威之怒
    /// </summary>
    protected void Special_8011(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single flying shot with PlayFly over dt.Speed and dt.Distance. It passes 999 to
        // HitTarget, where the multi-shot builders pass 1.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
    }
    /// <summary>
    /// 小火球
    /// </summary>
    protected void Special_8012(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds three small fireballs on the same heading, started 0.3 apart (0, 0.3 and 0.6)
        // with fixed delays rather than MutipleInterval.
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        Special_8012_1(dt, skillList, 0, 1);
        Special_8012_1(dt, skillList, 0.3f, 2);
        Special_8012_1(dt, skillList, 0.6f, 3);
    }
    /// <summary>
    /// 小火球
    /// </summary>
    protected void Special_8012_1(RuneSkillData dt, List<SubSkillBase> skillList, float delayTime, int shotCount)
    {
        // Each shot plays sound and goes through SetStartParam with its delay. The shot numbers 1
        // to 3 give ids ending "_1" to "_3".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        subSkill1.SetStartParam(delayTime);
    }
    /// <summary>
    /// 引导火球术
    /// </summary>
    protected void Special_8013(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a guided fireball. The first part flies under SkillPerfFlyCurveFollow and sets a
        // UI tab, and four missiles are attached as its next skills instead of entering skillList.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        // ParseCastFx writes its commands after the animation and sound and before the projectile
        // effect.
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        // This part's script has no HitTarget. Each of the four attached missiles carries one.
        stringBuilder.Append("SetUITab(103, , , , , Rune_7001_004_0);\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyCurveFollow(subSkill1);

        // The missiles use yaws -2 and -3 on the left and 2 and 3 on the right, x offsets of ±0.25
        // and ±0.5, and delays of 0, 0.3, 0.6 and 0.9.
        SubSkillBase subSkill2 = Special_8013_sub(dt, -2, 0, 1, "-0.25|0|0");
        SubSkillBase subSkill3 = Special_8013_sub(dt, 2, 0.3f, 3, "0.25|0|0");
        SubSkillBase subSkill4 = Special_8013_sub(dt, -3, 0.6f, 2, "-0.5|0|0");
        SubSkillBase subSkill5 = Special_8013_sub(dt, 3, 0.9f, 4, "0.5|0|0");
        // The array order is 2, 4, 3, 5, so the next skills are shot 1 (delay 0), shot 2 (0.6),
        // shot 3 (0.3) and shot 4 (0.9). The ids and delays follow shotCount, not array position.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2, subSkill4, subSkill3, subSkill5 });
    }
    /// <summary>
    /// 引导火球术
    /// </summary>
    protected SubSkillBase Special_8013_sub(RuneSkillData dt, float angle, float delayTime, int shotCount, string offset)
    {
        // Builds one missile and returns it without adding it to any list, so the caller decides
        // where it goes.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, angle, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        // The sound uses delayTime as its delay, so each missile's sound lines up with its launch.
        stringBuilder.Append("PlaySound(100, " + delayTime + ", , , ," + dt.RuneFxData.FxSound + ", 1, 2);\n");

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        // The effect's scale is FxScale * 1.5, so 2 gives 3, and delayTime fills the slot after
        // "0, 0".
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "RocketMissilePink" + ", " + offset + ", 0, 0, " + delayTime + ", " + dt.FxScale * 1.5f + ");\n");
        // The missile follows a curve at twice the rune speed, so a dt.Speed of 10 becomes 20,
        // over dt.Distance.
        stringBuilder.Append("PlayCurveFollow(103, , , , , ").Append(6).Append(",").Append(dt.Speed * 2).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + "FireBall_new01_explision" + ", " + dt.Thrust + ");\n");
        // The id suffix is "_0" + shotCount, so shot 3 gives owner + SkillId + "_03". This stays
        // distinct from the parent's "_0".
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        return subSkill1;
    }
    /// <summary>
    ///  火球术
    /// </summary>
    protected void Special_810013(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_8013, but the missiles come from Special_810013_sub, which uses the
        // "_up" effects.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("SetUITab(103, , , , , Rune_7001_004_0);\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyCurveFollow(subSkill1);

        SubSkillBase subSkill2 = Special_810013_sub(dt, -2, 0, 1, "-0.25|0|0");
        SubSkillBase subSkill3 = Special_810013_sub(dt, 2, 0.3f, 3, "0.25|0|0");
        SubSkillBase subSkill4 = Special_810013_sub(dt, -3, 0.6f, 2, "-0.5|0|0");
        SubSkillBase subSkill5 = Special_810013_sub(dt, 3, 0.9f, 4, "0.5|0|0");
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2, subSkill4, subSkill3, subSkill5 });
    }
    /// <summary>
    /// 火球术
    /// </summary>
    protected SubSkillBase Special_810013_sub(RuneSkillData dt, float angle, float delayTime, int shotCount, string offset)
    {
        // Identical to Special_8013_sub except for "RocketMissilePink_up" and
        // "FireBall_new01_explision_up".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, angle, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        stringBuilder.Append("PlaySound(100, " + delayTime + ", , , ," + dt.RuneFxData.FxSound + ", 1, 2);\n");

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "RocketMissilePink_up" + ", " + offset + ", 0, 0, " + delayTime + ", " + dt.FxScale * 1.5f + ");\n");
        stringBuilder.Append("PlayCurveFollow(103, , , , , ").Append(6).Append(",").Append(dt.Speed * 2).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + "FireBall_new01_explision_up" + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        return subSkill1;
    }
    /// <summary>
    /// 闪电冲刺
    /// </summary>
    protected void Special_8014(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // The sprint script is the same as Special_2001's, and only the dispatch id differs.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 1, " + dt.Duration + ", 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 10|12|13|16, 0, 0.3, 0.1, 0);\n");
        stringBuilder.Append("HitTarget_FireSprint(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_Sprint(subSkill1);
    }
    /// <summary>
    /// 奥术闪电
    /// </summary>
    protected SubSkillBase Special_8015_Parent(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Shared first part for tiers 80151 to 80155: a flying shot that enters skillList under
        // SkillPerfSpecialInverseDivision. The caller attaches the split shots to it.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        // The sub-skill is added before its target is set. The list holds the reference, so the
        // later SetSkillTarget still applies to the listed object.
        skillList.Add(subSkill1);
        subSkill1.SetSkillTarget(skillTarget);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecialInverseDivision(subSkill1);

        return subSkill1;
    }
    /// <summary>
    /// Builds one split shot with yaw eulerY, half the effect scale and four times the distance, so
    /// a Distance of 5 gives 20. It goes into nextSkillList rather than skillList, and only the
    /// caller's first split passes playSound.
    /// </summary>
    protected void Special_8015_Sub(RuneSkillData dt, List<SubSkillBase> nextSkillList, float eulerY, bool playSound = false)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, eulerY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        if (playSound)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale * 0.5f + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance * 4).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // Every split in a tier gets the same id, owner + SkillId + "_1", because no index is
        // appended.
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);

        nextSkillList.Add(subSkill1);
    }
    /// <summary>
    /// 奥术闪电
    /// </summary>
    protected void Special_80151(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Three splits at -30, 0 and 30 degrees. The -30 split carries the sound.
        SubSkillBase subSkill1 = Special_8015_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        Special_8015_Sub(dt, nextSkillList, -30, true);
        Special_8015_Sub(dt, nextSkillList, 0);
        Special_8015_Sub(dt, nextSkillList, 30);
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 奥术闪电
    /// </summary>
    protected void Special_80152(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Four splits 30 degrees apart, from -45 to 45.
        SubSkillBase subSkill1 = Special_8015_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        Special_8015_Sub(dt, nextSkillList, -45, true);
        Special_8015_Sub(dt, nextSkillList, -15);
        Special_8015_Sub(dt, nextSkillList, 15);
        Special_8015_Sub(dt, nextSkillList, 45);
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 奥术闪电
    /// </summary>
    protected void Special_80153(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Five splits 30 degrees apart, from -60 to 60.
        SubSkillBase subSkill1 = Special_8015_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        Special_8015_Sub(dt, nextSkillList, -60, true);
        Special_8015_Sub(dt, nextSkillList, -30);
        Special_8015_Sub(dt, nextSkillList, 0);
        Special_8015_Sub(dt, nextSkillList, 30);
        Special_8015_Sub(dt, nextSkillList, 60);
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 奥术闪电
    /// </summary>
    protected void Special_80154(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Six splits from -75 to 75 in steps of 30 degrees.
        SubSkillBase subSkill1 = Special_8015_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        Special_8015_Sub(dt, nextSkillList, -75, true);
        Special_8015_Sub(dt, nextSkillList, -45);
        Special_8015_Sub(dt, nextSkillList, -15);
        Special_8015_Sub(dt, nextSkillList, 15);
        Special_8015_Sub(dt, nextSkillList, 45);
        Special_8015_Sub(dt, nextSkillList, 75);
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 奥术闪电
    /// </summary>
    protected void Special_80155(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Seven splits from -90 to 90 in steps of 30 degrees, spanning a half circle. Each tier
        // widens the span by 15 degrees on each side.
        SubSkillBase subSkill1 = Special_8015_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        Special_8015_Sub(dt, nextSkillList, -90, true);
        Special_8015_Sub(dt, nextSkillList, -60);
        Special_8015_Sub(dt, nextSkillList, -30);
        Special_8015_Sub(dt, nextSkillList, 0);
        Special_8015_Sub(dt, nextSkillList, 30);
        Special_8015_Sub(dt, nextSkillList, 60);
        Special_8015_Sub(dt, nextSkillList, 90);
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }

    /// <summary>
    /// Shared first part for 80161 to 80165 and 8100161 to 8100165: a flying shot with the cast
    /// effect, under SkillPerfSpecialDivision. The returned sub-skill receives the ring of shots
    /// from the caller.
    /// </summary>
    protected SubSkillBase Special_8016_Parent(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecialDivision(subSkill1);

        return subSkill1;
    }
    /// <summary>
    /// Builds one ring shot with the fixed "NovaMissileSmallBlue" effect at 70 percent scale, using
    /// the rune's speed and distance. It passes 999 to HitTarget where the parent passes 1, and it
    /// is added to nextSkillList only.
    /// </summary>
    protected void Special_8016_Sub(RuneSkillData dt, List<SubSkillBase> nextSkillList, float eulerY, bool playSound = false)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, eulerY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        if (playSound)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "NovaMissileSmallBlue" + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale * 0.7f + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);

        nextSkillList.Add(subSkill1);
    }
    /// <summary>
    /// 武装机械
    /// </summary>
    protected void Special_80161(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a ring of four shots at 45 + 90 * i, which gives 45, 135, 225 and 315. They are
        // evenly spaced and start half a step from 0.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 4; i++)
        {
            // Only i == 0 passes playSound, so the whole ring plays a single sound.
            if (i == 0)
            {
                Special_8016_Sub(dt, nextSkillList, 45 + 90 * i, true);
            }
            else
            {
                Special_8016_Sub(dt, nextSkillList, 45 + 90 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 武装机械
    /// </summary>
    protected void Special_80162(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds six shots at 30 + 60 * i, giving 30, 90, ..., 330.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 6; i++)
        {
            if (i == 0)
            {
                Special_8016_Sub(dt, nextSkillList, 30 + 60 * i, true);
            }
            else
            {
                Special_8016_Sub(dt, nextSkillList, 30 + 60 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 武装机械
    /// </summary>
    protected void Special_80163(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds eight shots at 22.5 + 45 * i, giving 22.5, 67.5, ..., 337.5.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 8; i++)
        {
            if (i == 0)
            {
                Special_8016_Sub(dt, nextSkillList, 22.5f + 45 * i, true);
            }
            else
            {
                Special_8016_Sub(dt, nextSkillList, 22.5f + 45 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 武装机械
    /// </summary>
    protected void Special_80164(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds ten shots at 18 + 36 * i, giving 18, 54, ..., 342.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 10; i++)
        {
            if (i == 0)
            {
                Special_8016_Sub(dt, nextSkillList, 18 + 36 * i, true);
            }
            else
            {
                Special_8016_Sub(dt, nextSkillList, 18 + 36 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 武装机械
    /// </summary>
    protected void Special_80165(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds twelve shots at 15 + 30 * i, giving 15, 45, ..., 345. In every ring tier the step
        // is 360 divided by the count, and the first angle is half a step.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 12; i++)
        {
            if (i == 0)
            {
                Special_8016_Sub(dt, nextSkillList, 15 + 30 * i, true);
            }
            else
            {
                Special_8016_Sub(dt, nextSkillList, 15 + 30 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    protected SubSkillBase Special_810016_Parent(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecialDivision(subSkill1);
        return subSkill1;
    }
    /// <summary>
    /// Same as Special_8016_Sub but with the "NovaMissileSmallBlue_up" effect. It also appends to
    /// nextSkillList only.
    /// </summary>
    protected void Special_810016_Sub(RuneSkillData dt, List<SubSkillBase> nextSkillList, float eulerY, bool playSound = false)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, eulerY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        if (playSound)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        ParseCastFx(stringBuilder, dt);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "NovaMissileSmallBlue_up" + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale * 0.7f + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);

        nextSkillList.Add(subSkill1);
    }
    /// <summary>
    /// 高频部件1
    /// </summary>
    protected void Special_8100161(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a ring of four "_up" shots at 45, 135, 225 and 315, attached to the parent built
        // by Special_8016_Parent.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                Special_810016_Sub(dt, nextSkillList, 45 + 90 * i, true);
            }
            else
            {
                Special_810016_Sub(dt, nextSkillList, 45 + 90 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 高频部件2
    /// </summary>
    protected void Special_8100162(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds six "_up" shots at 30, 90, ..., 330 on the Special_8016_Parent shot.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 6; i++)
        {
            if (i == 0)
            {
                Special_810016_Sub(dt, nextSkillList, 30 + 60 * i, true);
            }
            else
            {
                Special_810016_Sub(dt, nextSkillList, 30 + 60 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 高频部件2
    /// </summary>
    protected void Special_8100163(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds eight "_up" shots at 22.5 + 45 * i on the Special_8016_Parent shot.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 8; i++)
        {
            if (i == 0)
            {
                Special_810016_Sub(dt, nextSkillList, 22.5f + 45 * i, true);
            }
            else
            {
                Special_810016_Sub(dt, nextSkillList, 22.5f + 45 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 高频部件2
    /// </summary>
    protected void Special_8100164(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds ten "_up" shots at 18 + 36 * i, giving 18 to 342.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 10; i++)
        {
            if (i == 0)
            {
                Special_810016_Sub(dt, nextSkillList, 18 + 36 * i, true);
            }
            else
            {
                Special_810016_Sub(dt, nextSkillList, 18 + 36 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 高频部件2
    /// </summary>
    protected void Special_8100165(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds twelve "_up" shots at 15 + 30 * i, giving 15 to 345, with the sound on the first.
        SubSkillBase subSkill1 = Special_8016_Parent(dt, skillList);
        List<SubSkillBase> nextSkillList = new List<SubSkillBase>();
        for (int i = 0; i < 12; i++)
        {
            if (i == 0)
            {
                Special_810016_Sub(dt, nextSkillList, 15 + 30 * i, true);
            }
            else
            {
                Special_810016_Sub(dt, nextSkillList, 15 + 30 * i);
            }
        }
        subSkill1.SetNextSkill(nextSkillList.ToArray());
    }
    /// <summary>
    /// 黄雷之球
    /// </summary>
    protected void Special_8017(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds a single flying shot. It differs from Special_8018 in PlayFly's first value (1
        // here, 7 there) and in the performer (SkillPerfSpecial_NextSkill here, SkillPerfFlyBase
        // there).
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);
    }
    /// <summary>
    /// 蓝雷之球
    /// </summary>
    protected void Special_8018(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_8017 apart from PlayFly's first value of 7 and the SkillPerfFlyBase
        // performer.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(7).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
    }
    /// <summary>
    /// 破甲弹
    /// </summary>
    protected void Special_8019(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two parts: a BuffFly projectile under SkillPerfFly_NoSub, then the fixed
        // "Fireball_new02_2" effect attached through SetNextSkill, which hits for a fifth of the
        // damage.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        // BuffFly receives only speed and distance, with no leading value of the kind PlayFly
        // takes.
        stringBuilder.Append("BuffFly(103, , , , , ").Append(dt.Speed).Append(",").Append(dt.Distance).Append(");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFly_NoSub(subSkill1);


        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        SkillTarget skillTarget2 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        // Unlike the follow-ups of Special_8003 and Special_8023, this follow-up gets its own
        // SkillTarget instance.
        subSkill2.SetSkillTarget(skillTarget2);

        stringBuilder2.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "Fireball_new02_2" + ", " + "0|0|0" + ", " + 0 + ", 2" + ", 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0, 0);\n");
        // The follow-up deals Damage * 0.2, so a rune damage of 50 gives 10.
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage * 0.2f).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "2", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill2);
        // The follow-up is reached only through this link, because skillList holds just the
        // projectile.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 破甲弹
    /// </summary>
    protected void Special_810019(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_8019, except that the follow-up effect is "Fireball_new02_2_up".
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("BuffFly(103, , , , , ").Append(dt.Speed).Append(",").Append(dt.Distance).Append(");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "0", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFly_NoSub(subSkill1);


        StringBuilder stringBuilder2 = new StringBuilder();
        SubSkillBase subSkill2 = new SubSkillBase();
        SkillTarget skillTarget2 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill2.SetSkillTarget(skillTarget2);

        stringBuilder2.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "Fireball_new02_2_up" + ", " + "0|0|0" + ", " + 0 + ", 2" + ", 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 2, 12|13, 0, 0.5, 0, 0);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage * 0.2f).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "2", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill2);
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 四象火遁
    /// </summary>
    protected void Special_8020(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds three shots with shot numbers 1 to 3, no yaw and no delay. All of them enter
        // skillList.
        Special_8020_1(dt, skillList, 1);
        Special_8020_1(dt, skillList, 2);
        Special_8020_1(dt, skillList, 3);
    }
    /// <summary>
    /// 四象火遁
    /// </summary>
    protected void Special_8020_1(RuneSkillData dt, List<SubSkillBase> skillList, int shotCount)
    {
        // PlayFly's first value is 8 here, and only shot 1 plays sound.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        if (shotCount == 1)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(8).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
    }
    /// <summary>
    /// 反应炉过载1
    /// </summary>
    protected void Special_80211(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds three shots. Each gets its own yaw drawn by RandomTool.Range between -5 and 5 at
        // build time, so the spread is fixed once built and redrawn whenever the builder runs
        // again.
        for (int i = 0; i < 3; i++)
        {
            Special_8021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 反应炉过载
    /// </summary>
    protected void Special_80212(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Four shots with random yaws, started 0.15 apart.
        for (int i = 0; i < 4; i++)
        {
            Special_8021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 反应炉过载
    /// </summary>
    protected void Special_80213(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Five shots with random yaws, so the last one starts at 0.6.
        for (int i = 0; i < 5; i++)
        {
            Special_8021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 反应炉过载
    /// </summary>
    protected void Special_80214(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Six shots with random yaws, so the last one starts at 0.75.
        for (int i = 0; i < 6; i++)
        {
            Special_8021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 反应炉过载
    /// </summary>
    protected void Special_80215(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Seven shots with random yaws, so the last one starts at 0.9.
        for (int i = 0; i < 7; i++)
        {
            Special_8021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 反应炉过载
    /// </summary>
    protected void Special_8021_1(RuneSkillData dt, List<SubSkillBase> skillList, int shotCount, float eulerY)
    {
        // Each shot plays sound and uses the fixed "NovaMissileSmallFire" effect. The yaw comes
        // from the caller and the start delay from shotCount.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, eulerY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        ParseSound(stringBuilder, dt.RuneFxData);

        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "NovaMissileSmallFire" + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        // Start delays grow by 0.15 per shot: shot 1 starts at 0, shot 3 at 0.3 and shot 7 at 0.9.
        subSkill1.SetStartParam((shotCount - 1) * 0.15f);
    }
    /// <summary>
    /// 白色反应炉过载
    /// </summary>
    protected void Special_8100211(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Three shots through Special_810021_1, with random yaws between -5 and 5.
        for (int i = 0; i < 3; i++)
        {
            Special_810021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 白色反应炉过载
    /// </summary>
    protected void Special_8100212(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Four shots through Special_810021_1, started 0 to 0.45 apart in steps of 0.15.
        for (int i = 0; i < 4; i++)
        {
            Special_810021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 白色反应炉过载
    /// </summary>
    protected void Special_8100213(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Five shots through Special_810021_1, with random yaws.
        for (int i = 0; i < 5; i++)
        {
            Special_810021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 白色反应炉过载
    /// </summary>
    protected void Special_8100214(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Six shots through Special_810021_1, with random yaws.
        for (int i = 0; i < 6; i++)
        {
            Special_810021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 白色反应炉过载
    /// </summary>
    protected void Special_8100215(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Seven shots through Special_810021_1, with random yaws.
        for (int i = 0; i < 7; i++)
        {
            Special_810021_1(dt, skillList, i + 1, RandomTool.Range(-5f, 5f));
        }
    }
    /// <summary>
    /// 白色反应炉过载
    /// </summary>
    protected void Special_810021_1(RuneSkillData dt, List<SubSkillBase> skillList, int shotCount, float eulerY)
    {
        // Same as Special_8021_1, except that the effect name is the literal 110015.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(new Vector3(0, eulerY, 0), Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData, shotCount);
        ParseSound(stringBuilder, dt.RuneFxData);

        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + "110015" + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + "_" + shotCount, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfFlyBase(subSkill1);
        subSkill1.SetStartParam((shotCount - 1) * 0.15f);
    }
    /// <summary>
    /// 海浪炸弹
    /// </summary>
    protected void Special_8022(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds four wave shots with widths 0.5, 0.5, 1.5 and 1.5 and isLeft alternating 1 and 0,
        // so each width is used once per side. Index 0 to 3 sets the ids, and only index 0 plays
        // sound.
        Speical_8022_Skill(dt, skillList, 0.5f, 1, 0);
        Speical_8022_Skill(dt, skillList, 0.5f, 0, 1);
        Speical_8022_Skill(dt, skillList, 1.5f, 1, 2);
        Speical_8022_Skill(dt, skillList, 1.5f, 0, 3);
    }
    /// <summary>
    /// Builds one wave. PlayFly gets 9 followed by speed, distance and three extra values (220,
    /// width and isLeft) instead of the blank trailing slots other builders leave. The effect delay
    /// is 0 rather than FxDelay.
    /// </summary>
    protected void Speical_8022_Skill(RuneSkillData dt, List<SubSkillBase> skillList, float width, int isLeft, int index)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        if (index == 0)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        stringBuilder.Append("PlayStartFx(100, " + 0 + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        // With width 1.5 and isLeft 0 the command ends with "220,1.5,0)". The isLeft int is
        // written as 1 or 0.
        stringBuilder.Append("PlayFly(103, , , , , ").Append(9).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(",").Append(220).Append(",").Append(width).Append(",").Append(isLeft).Append(");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 1, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 1, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The id has no separator, so owner "A", SkillId 8022 and index 3 give "A80223".
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + index, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 海浪炸弹
    /// </summary>
    protected void Special_810022(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds the same four waves as Special_8022 through Speical_810022_Skill.
        Speical_810022_Skill(dt, skillList, 0.5f, 1, 0);
        Speical_810022_Skill(dt, skillList, 0.5f, 0, 1);
        Speical_810022_Skill(dt, skillList, 1.5f, 1, 2);
        Speical_810022_Skill(dt, skillList, 1.5f, 0, 3);
    }
    /// <summary>
    /// Same as Speical_8022_Skill, except that HitTarget receives 999 where that method passes 1.
    /// </summary>
    protected void Speical_810022_Skill(RuneSkillData dt, List<SubSkillBase> skillList, float width, int isLeft, int index)
    {
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        if (index == 0)
        {
            ParseSound(stringBuilder, dt.RuneFxData);
        }
        stringBuilder.Append("PlayStartFx(100, " + 0 + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(9).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(",").Append(220).Append(",").Append(width).Append(",").Append(isLeft).Append(");\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 1, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, _ownerId + dt.SkillId + index, stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfBase(subSkill1);
    }
    /// <summary>
    /// 水炮术
    /// </summary>
    protected void Special_8023(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Builds two parts like Special_8003: a flying shot and a "Waterpolo" burst attached
        // through SetNextSkill. The burst shares the first part's SkillTarget instance.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        // The shot's id has no owner prefix and ends in "1", while the burst's id below has the
        // prefix and ends in "2".
        subSkill1.Init(dt.SkillId, dt.SkillId + "1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        SubSkillBase subSkill2 = new SubSkillBase();
        subSkill2.SetSkillTarget(skillTarget);
        StringBuilder stringBuilder2 = new StringBuilder();
        stringBuilder2.Append("PlayStartFx(100, 0, , , , Waterpolo, " + dt.RuneFxData.Position + ", 0, 2, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "2", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);
        // The burst is not in skillList, so this link is its only path to running.
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
    /// <summary>
    /// 水炮术
    /// </summary>
    protected void Special_810023(RuneSkillData dt, List<SubSkillBase> skillList)
    {
        // Same as Special_8023, but with the "Waterpolo_up" burst.
        StringBuilder stringBuilder = new StringBuilder();
        SubSkillBase subSkill1 = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget, false);
        subSkill1.SetSkillTarget(skillTarget);
        skillList.Add(subSkill1);

        SpecialRuneData specialRuneData = dt.ActionData as SpecialRuneData;
        ParseAnimation(stringBuilder, dt.RuneFxData);
        ParseSound(stringBuilder, dt.RuneFxData);
        stringBuilder.Append("PlayStartFx(100, " + dt.RuneFxData.FxDelay + ", , , , " + dt.RuneFxData.Projectile + ", " + dt.RuneFxData.Position + ", 0, 0, 0, " + dt.FxScale + ");\n");
        stringBuilder.Append("PlayFly(103, , , , , ").Append(1).Append(",").Append(dt.Speed).Append(",").Append(dt.Distance).Append(", , , );\n");
        stringBuilder.Append("CheckCollider(103, , , , , 1, 12|13, 0, 999, 0, 0);\n");
        stringBuilder.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + dt.RuneFxData.Hit + ", " + dt.Thrust + ");\n");
        subSkill1.Init(dt.SkillId, dt.SkillId + "1", stringBuilder.ToString());
        subSkill1.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill1);

        SubSkillBase subSkill2 = new SubSkillBase();
        // Reuses the shot's SkillTarget object, as in Special_8023.
        subSkill2.SetSkillTarget(skillTarget);
        StringBuilder stringBuilder2 = new StringBuilder();
        stringBuilder2.Append("PlayStartFx(100, 0, , , , Waterpolo_up, " + dt.RuneFxData.Position + ", 0, 2, 0, " + dt.FxScale + ");\n");
        stringBuilder2.Append("CheckCollider(103, , , , , 1, 10|12|13, 0, 999, 0, 1);\n");
        stringBuilder2.Append("HitTarget(103, , , , ,").Append((int)dt.DamageType).Append(",").Append(dt.Damage).Append(", 999, " + "" + ", " + dt.Thrust + ");\n");
        subSkill2.Init(dt.SkillId, _ownerId + dt.SkillId + "2", stringBuilder2.ToString());
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);
        subSkill1.SetNextSkill(new SubSkillBase[] { subSkill2 });
    }
}
