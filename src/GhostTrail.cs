using UnityEngine;

/// <summary>
/// A soul leaving a dead player (pooled "Ghost_trail"): it drifts out to a point near the body, then flies
/// into its killer and goes back to the pool. It goes back at once when the killer is gone or dead.
/// </summary>
public class GhostTrail : MonoBehaviour
{
    public float speed = 10f;

    private Vector3 _outPos;
    private bool _reachedOut;
    private CharacterBaseCtrl _target;

    public void Init(Vector3 from, Vector3 to, CharacterBaseCtrl target)
    {
        transform.position = from;
        _outPos = to;
        _reachedOut = false;
        _target = target;
    }

    private void Update()
    {
        if (!_reachedOut)
        {
            _reachedOut = FlyTo(_outPos, speed * Time.deltaTime);
            return;
        }
        if (_target == null || _target.HasDead || FlyTo(_target.transform.position, speed * 1.5f * Time.deltaTime))
        {
            GamePool.instance.RecycleGO(gameObject.name, transform);
        }
    }

    /// <summary>
    /// One step toward the goal; true once there.
    /// </summary>
    private bool FlyTo(Vector3 goal, float step)
    {
        Vector3 delta = goal - transform.position;
        if (delta.magnitude <= step)
        {
            transform.position = goal;
            return true;
        }
        transform.position += delta.normalized * step;
        return false;
    }
}
