using DG.Tweening;
using UnityEngine;

/// <summary>
/// A bean on the ground (a BuildingPool object). The bean collector of a player touching it asks, from
/// the player's owning client, for the bean (MyGameManager.BeanWannaFly); every client then flies it to
/// that player (BeginFly), and on arrival the owning client eats it (PlayerCtrl.EatBean; the local player
/// gets the exp popup) and the bean goes back to its pool.
/// </summary>
public class BeanSystem : MonoBehaviour
{
    private const float FlySpeed = 20f;
    private const float LandTime = 0.5f;

    [HideInInspector]
    public string beanID;
    /// <summary>
    /// The BuildingPoolType number of the bean.
    /// </summary>
    [HideInInspector]
    public int beanType;

    private bool _canEat;
    private bool _flying;
    private PlayerCtrl _flyTarget;
    private Tweener _landTween;

    private void OnEnable()
    {
        _canEat = true;
        _flying = false;
        _flyTarget = null;
    }

    /// <summary>
    /// Lays the bean at pos. A dropped one (isDeathOrDelay) springs out from deathPos and can be
    /// taken once it has landed.
    /// </summary>
    public void UpdatePosition(Vector3 pos, Vector3 deathPos, bool isDeathOrDelay)
    {
        _landTween.Kill();
        if (isDeathOrDelay)
        {
            _canEat = false;
            transform.position = new Vector3(deathPos.x, pos.y, deathPos.z);
            _landTween = transform.DOMove(pos, LandTime).OnComplete(() => _canEat = true);
        }
        else
        {
            transform.position = pos;
            _canEat = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (!_canEat || _flying)
        {
            return;
        }
        PlayerCtrl pc = other.gameObject.GetComponentInParent<PlayerCtrl>();
        if (pc == null || other != pc.beanCollector || pc.HasDead || !pc.photonView.IsMine)
        {
            return;
        }
        // Asked once; the BeanFly RPC answers on every client.
        _flying = true;
        MyGameManager.Instance.BeanWannaFly(beanID, pc.OwnerID);
    }

    public void BeginFly(string playerID)
    {
        _landTween.Kill();
        _flying = true;
        _flyTarget = RoomDataManager.instance.GetPlayerCtrl(playerID) as PlayerCtrl;
        if (_flyTarget == null)
        {
            Recycle();
        }
    }

    private void Update()
    {
        if (!_flying || _flyTarget == null)
        {
            return;
        }
        Vector3 dir = _flyTarget.transform.position - transform.position;
        float step = FlySpeed * Time.deltaTime;
        if (dir.magnitude > step)
        {
            transform.position += dir.normalized * step;
            return;
        }
        if (_flyTarget.photonView.IsMine)
        {
            _flyTarget.EatBean(beanID, GetExp(), beanType, 0);
            // The local player sees the exp it got rise over its head.
            if (_flyTarget == PlayerCtrl.LocalPlayerInstance && GetExp() > 0)
            {
                MyGameManager.Instance.CreateExpsObj(GetExp());
            }
        }
        Recycle();
    }

    /// <summary>
    /// Exp of a bean: the death drops pay a score of 1, 4 and 16 in beans 1, 2 and 3.
    /// </summary>
    private int GetExp()
    {
        switch ((BuildingPoolType)beanType)
        {
            case BuildingPoolType.BEAN_1:
                return 1;
            case BuildingPoolType.BEAN_2:
                return 4;
            case BuildingPoolType.BEAN_3:
                return 16;
            default:
                return 0;
        }
    }

    private void Recycle()
    {
        _flying = false;
        _flyTarget = null;
        GetComponent<PoolTick>().DestorySelf(0f);
    }
}
