using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// A flag point of the team modes. While the players standing on it are all of one team, that team
/// takes it: each second the master moves its tower by 10 points (first down to nobody when another
/// team holds it, then up to 100 for the team) and tells every client (MyGameManager RPC
/// RefreshFlagShow → myTower.SetPoint).
/// </summary>
public class CaptureFlagSystem : MonoBehaviour
{
    private const int PointStep = 10;

    public int flagNum;
    public CaptureFlagTower myTower;

    private List<PlayerCtrl> _inside = new List<PlayerCtrl>();
    private float _tickTime;

    private void Start()
    {
        MyGameManager.Instance.AddFlag(this);
    }

    private void OnTriggerEnter(Collider other)
    {
        PlayerCtrl pc = other.CompareTag("Player") ? other.GetComponent<PlayerCtrl>() : null;
        if (pc != null && !_inside.Contains(pc))
        {
            _inside.Add(pc);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
        if (pc != null)
        {
            _inside.Remove(pc);
        }
    }

    private void Update()
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        _tickTime += Time.deltaTime;
        if (_tickTime < 1f)
        {
            return;
        }
        _tickTime = 0f;
        int team = 0;
        for (int i = _inside.Count - 1; i >= 0; i--)
        {
            PlayerCtrl pc = _inside[i];
            if (pc == null)
            {
                _inside.RemoveAt(i);
                continue;
            }
            if (pc.HasDead)
            {
                continue;
            }
            if (team != 0 && team != pc.ppData.TeamID)
            {
                // Contested: nothing moves.
                return;
            }
            team = pc.ppData.TeamID;
        }
        if (team == 0)
        {
            return;
        }
        if (myTower.TeamId != team && myTower.Point > 0)
        {
            int point = Mathf.Max(0, myTower.Point - PointStep);
            SendPoint(myTower.TeamId, point, point == 0);
        }
        else if (myTower.Point < CaptureFlagTower.MaxPoint)
        {
            SendPoint(team, Mathf.Min(CaptureFlagTower.MaxPoint, myTower.Point + PointStep), false);
        }
    }

    private void SendPoint(int team, int point, bool returnToNobody)
    {
        MyGameManager.Instance.photonView.RPC(MyGameManager.Method_RPC_RefreshFlagShow, RpcTarget.All, flagNum, team, point, returnToNobody);
    }
}
