/*
 * Swaps the horizontal positions of the attacker and the owner, and each keeps its own height.
 * Each client moves only the object its photonView owns.
 */
namespace SkillTrigger.Buff
{
    /// <summary>
    /// 位置交换
    /// </summary>
    public class BuffExchangePosition : BuffBase
    {
        public BuffExchangePosition() {
        }

        public override void StartLogic()
        {
            // Both positions are read before either is written, so each move uses the other's
            // original spot.
            var atkerPos = _atker.transform.position;
            var ownerPos = _owner.transform.position;
            if (_atker.photonView.IsMine)
            {
                _atker.transform.position = new UnityEngine.Vector3(ownerPos.x, atkerPos.y, ownerPos.z);
            }
            if (_owner.photonView.IsMine)
            {
                _owner.transform.position = new UnityEngine.Vector3(atkerPos.x, ownerPos.y, atkerPos.z);
            }
        }
    }
}
