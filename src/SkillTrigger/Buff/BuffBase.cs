using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// buff基类: one effect of a skill (a SkillEffect) running on one character. BuffFactory creates
    /// it and BuffManager.AddBuff starts it; the owner's BuffManager.OnUpdate ticks it each frame.
    /// </summary>
    public class BuffBase
    {
        protected CharacterBaseCtrl _owner;
        protected CharacterBaseCtrl _atker;
        protected SkillEffect _info;
        protected float _buffValue;
        protected int _curSuperpositionCount;
        protected GameObject _fx;
        /// <summary>
        /// The owner's scale, for effects placed in the world rather than under the owner.
        /// </summary>
        protected float _fxBaseScale = 1f;

        private string _id;
        private float _leftTime;
        private float _intervalTime;
        private bool _isOver;

        public BuffBase()
        {
        }

        /// <summary>
        /// "skillId_effectType": a second buff with the same Id stacks on the first.
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        public SkillEffect Info
        {
            get { return _info; }
        }

        /// <summary>
        /// An effect without a stack cap (SuperpositionMax 0) does not stack: each one runs as a
        /// buff of its own.
        /// </summary>
        public bool IgnoreSuperposition
        {
            get { return _info.SuperpositionMax <= 0; }
        }

        public void Init(CharacterBaseCtrl owner, CharacterBaseCtrl atker, SkillEffect info, string id)
        {
            _owner = owner;
            _atker = atker;
            _info = info;
            _id = id;
            _buffValue = info.effectValue;
            _fxBaseScale = owner.transform.localScale.x;
        }

        public virtual void StartLogic()
        {
            _curSuperpositionCount = 1;
            RefreshTime();
            FxInit();
        }

        /// <summary>
        /// Runs IntervalTrigger every effectInterval seconds (every frame at 0, never at -1) and
        /// finishes the buff when effectTime runs out (-1 lasts until removed).
        /// </summary>
        public void UpdateLogic()
        {
            if (_info.effectInterval >= 0)
            {
                _intervalTime += Time.deltaTime;
                if (_intervalTime >= _info.effectInterval)
                {
                    _intervalTime -= _info.effectInterval;
                    IntervalTrigger();
                    // The tick may have ended the buff (a pull arriving, a poison killing).
                    if (_isOver)
                    {
                        return;
                    }
                }
            }
            if (_info.effectTime != -1)
            {
                _leftTime -= Time.deltaTime;
                if (_leftTime <= 0)
                {
                    Finish();
                }
            }
        }

        public virtual void IntervalTrigger()
        {
        }

        public void RefreshTime()
        {
            _leftTime = _info.effectTime;
        }

        /// <summary>
        /// The same buff again: one more stack up to SuperpositionMax, and the time starts over.
        /// </summary>
        public virtual void RefreshSuperposition()
        {
            if (_curSuperpositionCount < _info.SuperpositionMax)
            {
                _curSuperpositionCount++;
            }
            RefreshTime();
        }

        public virtual void Finish()
        {
            if (_isOver)
            {
                return;
            }
            _isOver = true;
            FxOver();
            _owner.BuffManager.RemoveBuff(this);
        }

        /// <summary>
        /// Cut short from outside (cleansed, reset); ends like a normal finish.
        /// </summary>
        public virtual void Interrupt()
        {
            Finish();
        }

        /// <summary>
        /// The buff's effect (Info.FxName) on the owner's bone point, following the owner.
        /// </summary>
        protected virtual void FxInit()
        {
            if (string.IsNullOrEmpty(_info.FxName))
            {
                return;
            }
            _fx = GamePool.instance.GetGO(_info.FxName, true);
            _fx.transform.SetParent(_owner.effectObjInPlayerBone.transform);
            _fx.transform.localPosition = Vector3.zero;
            _fx.transform.localRotation = Quaternion.identity;
            _fx.transform.localScale = Vector3.one;
        }

        protected virtual void FxOver()
        {
            if (_fx != null)
            {
                GamePool.instance.RecycleGO(_info.FxName, _fx.transform);
                _fx = null;
            }
        }
    }
}
