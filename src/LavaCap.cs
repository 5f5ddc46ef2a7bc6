/*
 * Pushes players off a floor cap while its ground is floating.
 */
using UnityEngine;

/// <summary>
/// 地块
/// </summary>
public class LavaCap : MonoBehaviour
{
    public LavaGround Ground;
    private void OnCollisionStay(Collision collision)
    {
        //只有浮空对敌人造成伤害
        if (Ground.State == LavaState.Up)
        {
            PlayerCtrl pctrl = collision.transform.GetComponent<PlayerCtrl>();
            if (pctrl != null)
            {
                // Applies an explosion force of 300 from the cap's position, with radius 5 and an
                // upward modifier of 5.
                pctrl.GetComponent<Rigidbody>().AddExplosionForce(300, transform.position, 5, 5.0f);
            }
        }
    }
}
