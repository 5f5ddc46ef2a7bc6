/*
 * Turns the owner into a sheep for the buff's duration. StartLogic builds a speed addition from
 * _buffValue and raises both skill-ban counters. It takes a pooled "Sheep" object, parents it
 * under the owner and swaps the owner's animator for the sheep's. Finish undoes the counters,
 * returns the sheep to the pool and lets PlayerCtrl restore the character. Both methods refresh
 * the owner's state last, so the refresh sees every change made before it.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    /// <summary>
    /// 变成羊
    /// </summary>
    public class BuffBecomeSheep : BuffPropertyBase
    {

        private SheepLogic Sheep; // 羊效果

        public BuffBecomeSheep()
        {
        }

        public override void StartLogic()
        {
            // Both additions must exist before base.StartLogic, which registers _addition with the
            // owner's TotalAddition.
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            // _addition is the live total and _additionOnce is the amount each extra stack adds to
            // it.
            _addition.PlayerSpeedPer = _buffValue;//减速_buffValue%
            _additionOnce.PlayerSpeedPer= _buffValue;//减速_buffValue%

            // These are counters, not flags. Another buff holding the same ban keeps it active
            // after this one ends.
            this._owner.playerStateNum[(int)PlayerState.Type.FunctionSkillCanNotUse]++;
            this._owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse]++;
            //表现
            GameObject newSheep = GamePool.instance.GetGO("Sheep", true);
            Sheep = newSheep.GetComponent<SheepLogic>();

            Sheep.transform.SetParent(this._owner.transform);
            // Uses the inverse of the owner's scale rate: a rate of 2 gives a local scale of 0.5.
            Sheep.transform.localScale = Vector3.one * (1 / _owner.ppData.playerScaleRate);
            Sheep.transform.localPosition = new Vector3(0, -1.18f, 0);
            Sheep.transform.SetAsFirstSibling(); //将Object移动到同一级别层次结构中的第一个子项。
            // Reads the old characterAni's rotation, so it must run before characterAni is
            // replaced two lines below.
            Sheep.transform.rotation = _owner.characterAni.transform.rotation;

            _owner.characterAni.gameObject.SetActive(false);
            // From here on, code that drives characterAni animates the sheep instead of the hidden
            // model.
            _owner.characterAni = Sheep.Animator;
            base.StartLogic();
            _owner.Base_RefreshState();
        }

        public override void Finish()
        {
            base.Finish();
            // The guards stop a counter from dropping below zero if something else has already
            // cleared it.
            if (this._owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse] > 0)
            {
                this._owner.playerStateNum[(int)PlayerState.Type.NormalSkillCanNotUse]--;
            }
            if (this._owner.playerStateNum[(int)PlayerState.Type.FunctionSkillCanNotUse] > 0)
            {
                this._owner.playerStateNum[(int)PlayerState.Type.FunctionSkillCanNotUse]--;
            }
            //表现
            GamePool.instance.RecycleGO(Sheep.name, Sheep.transform);
            (_owner as PlayerCtrl).ResumeCharacter();
            _owner.Base_RefreshState();
        }
    }
}
