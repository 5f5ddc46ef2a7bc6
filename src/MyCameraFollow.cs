/*
 * Keeps the camera at the offset it had from target_T at Start by adding that offset to the
 * target's position every frame. The camera's rotation is never changed.
 */
using DG.Tweening;
using UnityEngine;

public class MyCameraFollow : MonoBehaviour
{
    [SerializeField] Transform target_T;

    Vector3 distanceV3;

    void Start()
    {
        distanceV3 = transform.position - target_T.position;
    }

    void Update()
    {
        transform.position = distanceV3 + target_T.position;
    }
}
