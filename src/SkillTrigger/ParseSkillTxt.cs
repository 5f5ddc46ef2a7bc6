using System.Collections.Generic;

namespace SkillTrigger
{
    /// <summary>
    /// Reads rune skills: a rune skill id gives its RuneSkillData (the row of RefRuneSkillDataList
    /// with its action row and effect row attached) and the SkillMain its parser builds from it.
    /// </summary>
    public class ParseSkillTxt
    {
        private static ParseSkillTxt _instance;

        private Dictionary<string, RuneSkillData> _dataDic = new Dictionary<string, RuneSkillData>();
        private ParseRune_Special _parseSpecial = new ParseRune_Special();

        public static ParseSkillTxt Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ParseSkillTxt();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The skill's data with its action (SpecialRuneData for a special skill) and RuneFxData
        /// attached, read once; null (logged) when the id has no row.
        /// </summary>
        public RuneSkillData AddRuneSkillData(string skillId)
        {
            RuneSkillData dt;
            if (skillId != null && _dataDic.TryGetValue(skillId, out dt))
            {
                return dt;
            }
            dt = Loaded(BaseRefDataSingleton<RefRuneSkillDataList>.Instance).GetDataByID(skillId);
            if (dt == null)
            {
                DebugGame.LogError("符文技能不存在: " + skillId);
                return null;
            }
            dt.RuneFxData = Loaded(BaseRefDataSingleton<RefRuneFxDataList>.Instance).GetDataByID(dt.FxId);
            if (dt.SkillType == RuneSkillType.Special)
            {
                dt.ActionData = Loaded(BaseRefDataSingleton<RefSpecialRuneDataList>.Instance).GetDataByID(dt.ActionId);
            }
            _dataDic[skillId] = dt;
            return dt;
        }

        /// <summary>
        /// The data of a skill already read by AddRuneSkillData, or null.
        /// </summary>
        public RuneSkillData GetRuneSkillData(string skillId)
        {
            RuneSkillData dt;
            if (skillId == null || !_dataDic.TryGetValue(skillId, out dt))
            {
                return null;
            }
            return dt;
        }

        /// <summary>
        /// A new SkillMain of the skill for its caster; null (logged) when the skill is unknown or of
        /// a kind no parser builds.
        /// </summary>
        public SkillMain GetSkillMain(string ownerId, string skillId)
        {
            RuneSkillData dt = AddRuneSkillData(skillId);
            if (dt == null)
            {
                return null;
            }
            if (dt.SkillType != RuneSkillType.Special)
            {
                DebugGame.LogError("符文技能类型没有解析: " + skillId + " " + dt.SkillType);
                return null;
            }
            return _parseSpecial.GetSkillMain(ownerId, dt);
        }

        /// <summary>
        /// The table, read first when MgrRefData has not loaded it yet.
        /// </summary>
        private static T Loaded<T>(T table) where T : RefBase
        {
            if (!table.IsLoaded)
            {
                table.Init();
            }
            return table;
        }
    }
}
