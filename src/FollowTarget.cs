using UnityEngine;

/// <summary>
/// The battle camera: it looks down on its target from a fixed offset and shakes on hits. It sits on the main
/// camera (one is made, tagged MainCamera, when the scene has none).
/// </summary>
public class FollowTarget : MonoBehaviour
{
    public enum SkillShakeType
    {
        Hit,
    }

    private static FollowTarget _instance;

    public Vector3 offset = new Vector3(0f, 16f, -10f);

    private Transform _target;
    private float _shakeTime;
    private float _shakePower;

    public static FollowTarget instance
    {
        get
        {
            if (_instance == null)
            {
                Camera cam = Camera.main;
                if (cam == null)
                {
                    cam = new GameObject("Main Camera").AddComponent<Camera>();
                    cam.tag = "MainCamera";
                }
                cam.gameObject.AddComponent<FollowTarget>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void SetTarget(Transform target)
    {
        _target = target;
        transform.rotation = Quaternion.LookRotation(-offset);
        transform.position = target.position + offset;
    }

    /// <summary>
    /// The local player was hit.
    /// </summary>
    public void ShakeCamera_BeAtk()
    {
        Shake(0.3f, 0.25f);
    }

    /// <summary>
    /// A skill of the local player hit something.
    /// </summary>
    public void AtkShake(int skillId, SkillShakeType shakeType)
    {
        Shake(0.15f, 0.1f);
    }

    private void Shake(float time, float power)
    {
        if (_shakeTime <= 0)
        {
            _shakePower = 0;
        }
        _shakeTime = Mathf.Max(_shakeTime, time);
        _shakePower = Mathf.Max(_shakePower, power);
    }

    private void LateUpdate()
    {
        if (_target == null)
        {
            return;
        }
        Vector3 pos = _target.position + offset;
        if (_shakeTime > 0)
        {
            _shakeTime -= Time.deltaTime;
            pos += Random.insideUnitSphere * _shakePower;
        }
        transform.position = pos;
    }
}
