/*
 * Configuration of one buff: target type, effect type, tick interval, duration, damage type,
 * value, effect name and stacking cap. The constructor sets it once, and only read-only properties
 * expose it, so an instance never changes after construction.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// Buff信息
    /// </summary>
    public class BuffInfo
    {
        /// <summary>
        /// Buff目标类型
        /// </summary>
        private SkillEffect.BuffTargetType _buffTarget;
        /// <summary>
        /// 持续时间伤害跳动的时间间隔
        /// </summary>
        private float _intervalTime;
        /// <summary>
        /// buff伤害类型
        /// </summary>
        private DamageType _buffDamageType;

        /// <summary>
        /// Buff类型
        /// </summary>
        private SkillEffectType _buffType;
        /// <summary>
        /// 持续时间
        /// </summary>
        private float _buffTime;
        /// <summary>
        /// Buff数值
        /// </summary>
        private float _buffValue;

        /// <summary>
        /// 叠加上限
        /// </summary>
        private int _superpositionMax;


        /// <summary>
        /// 表现
        /// </summary>
        private string _fxName;

        /// <summary>
        /// Arguments are stored as given with no checks. Zero or negative times and caps are kept
        /// as they are, and superpositionCount becomes the stacking cap.
        /// </summary>
        public BuffInfo(SkillEffect.BuffTargetType buffTarget,
            SkillEffectType buffType,
            float intervalTime,
            float buffTime,
            DamageType buffDamageType,
            float buffValue,
            string fxName,
            int superpositionCount)
        {
            _buffTarget = buffTarget;
            _buffType = buffType;
            _intervalTime = intervalTime;
            _buffTime = buffTime;
            _buffDamageType = buffDamageType;
            _buffValue = buffValue;
            _fxName = fxName;
            _superpositionMax = superpositionCount;
        }

        public SkillEffect.BuffTargetType BuffTarget
        {
            get { return _buffTarget; }
        }

        public SkillEffectType BuffType
        {
            get { return _buffType; }
        }

        /// <summary>
        /// The duration, taken as passed to the constructor.
        /// </summary>
        public float BuffTime
        {
            get { return _buffTime; }
        }

        public float BuffValue
        {
            get { return _buffValue; }
        }

        public string FxName
        {
            get { return _fxName; }
        }

        #region 叠加

        /// <summary>
        /// The stacking cap, taken from the constructor's superpositionCount argument.
        /// </summary>
        public int SuperpositionMax
        {
            get { return _superpositionMax; }
        }

        #endregion
        #region 伤害类BuffInfo

        /// <summary>
        /// The damage type, for buffs that deal damage.
        /// </summary>
        public DamageType BuffDamageType
        {
            get { return _buffDamageType; }
        }

        /// <summary>
        /// The time between ticks of a damage-over-time buff.
        /// </summary>
        public float IntervalTime
        {
            get { return _intervalTime; }
        }

        #endregion
    }
}
