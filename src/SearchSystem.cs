using UnityEngine;

/// <summary>
/// Auto-aim of the local player (on its search object): every searchInterval seconds it picks the nearest
/// living enemy within searchRange as Target and turns the search object toward it.
/// </summary>
public class SearchSystem : MonoBehaviour
{
    public float searchRange = 12f;
    public float searchInterval = 0.2f;

    private PlayerCtrl _pc;
    private Transform _searchT;
    private float _nextTime;

    /// <summary>
    /// The enemy the local player's skills aim at, or null when none is in range.
    /// </summary>
    public CharacterBaseCtrl Target { get; private set; }

    public void BeginSearch(PlayerCtrl pc, Transform searchT)
    {
        _pc = pc;
        _searchT = searchT;
        _nextTime = 0;
    }

    private void Update()
    {
        if (_pc == null || Time.time < _nextTime)
        {
            return;
        }
        _nextTime = Time.time + searchInterval;
        Target = null;
        float nearest = float.MaxValue;
        foreach (CharacterBaseCtrl ctrl in RoomDataManager.instance.GetNearPosPlayers(_pc.transform.position, searchRange, true, _pc.OwnerID))
        {
            float dis = Vector3.Distance(ctrl.transform.position, _pc.transform.position);
            if (!ctrl.HasDead && ctrl.SideID != _pc.SideID && dis < nearest)
            {
                nearest = dis;
                Target = ctrl;
            }
        }
        if (Target != null)
        {
            Vector3 pos = Target.transform.position;
            pos.y = _searchT.position.y;
            _searchT.LookAt(pos);
        }
    }
}
