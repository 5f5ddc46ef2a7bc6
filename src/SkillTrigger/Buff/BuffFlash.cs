/*
 * Blinks the owner forward by _buffValue along its facing. Only the owning client moves, and the
 * buff finishes at once. FxInit places the effect at the owner's feet position, at the height of
 * its effect bone.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 闪现
    /// </summary>
    public class BuffFlash : BuffBase
    {
        public BuffFlash() {
        }

        public override void StartLogic()
        {
            base.StartLogic();
            if (_owner.photonView.IsMine)
            {
                _owner.transform.position = GetFlashPoint();
                Finish();
            }
        }

        protected override void FxInit()
        {
            _fx = GamePool.instance.GetGO(Info.FxName, true);
            if (_fx != null)
            {
                _fx.transform.localScale = UnityEngine.Vector3.one * _fxBaseScale;
                _fx.transform.position = new UnityEngine.Vector3(_owner.transform.position.x, _owner.effectObjInPlayerBone.transform.position.y, _owner.transform.position.z);

                _fx.transform.rotation = _owner.characterAni.transform.rotation;
            }

        }

        protected override void FxOver()
        {

        }

        private Vector3 GetFlashPoint()
        {
            float dis = _buffValue;
            Vector3 shootDir = _owner.effectObjInPlayerAni.transform.forward;
            // Flattening forward without renormalising shortens the jump when the facing is
            // tilted.
            shootDir.y = 0;
            Vector3 flashPoint = _owner.transform.position + shootDir * dis;
            // Casts a 0.4-radius sphere straight down from 30 units above the point, against
            // layers 10 and 16. A hit means the spot is blocked.
            bool cast = Physics.SphereCast(new Ray(flashPoint + new Vector3(0f, 30f, 0f), Vector3.down), 0.4f, 30f, (1 << 10) + (1 << 16));
            if (!cast)
                return flashPoint;
            bool wall = true;
            do
            {
                // Steps back toward the owner 0.4 units at a time until the cast is clear. With
                // distance 5, if casts hit at 5 and at 4.6, the owner lands 4.2 units ahead.
                flashPoint += -shootDir * 0.4f;
                wall = Physics.SphereCast(new Ray(flashPoint + new Vector3(0f, 30f, 0f), Vector3.down), 0.4f, 30f, (1 << 10) + (1 << 16));
            } while (wall == true);
            flashPoint = new Vector3(flashPoint.x, _owner.transform.position.y, flashPoint.z);
            return flashPoint;
        }
    }
}
