using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tower of a flag point (CaptureFlagSystem.myTower): which team holds it and how far (0..100).
/// A tower at 100 counts for its team in the three tower counters
/// (MyGameManager.RefreshTowerCount).
/// </summary>
public class CaptureFlagTower : MonoBehaviour
{
    public const int MaxPoint = 100;

    private static List<CaptureFlagTower> _towers = new List<CaptureFlagTower>();

    public int TeamId { get; private set; }
    public int Point { get; private set; }

    private void OnEnable()
    {
        _towers.Add(this);
    }

    private void OnDisable()
    {
        _towers.Remove(this);
    }

    public void SetPoint(int teamId, int point, bool returnToNobody)
    {
        TeamId = returnToNobody ? 0 : teamId;
        Point = returnToNobody ? 0 : point;
        byte[] counts = new byte[3];
        for (int i = 0; i < _towers.Count; i++)
        {
            CaptureFlagTower tower = _towers[i];
            if (tower.Point >= MaxPoint && tower.TeamId >= 1 && tower.TeamId <= 3)
            {
                counts[tower.TeamId - 1]++;
            }
        }
        MyGameManager.Instance.RefreshTowerCount(counts);
    }
}
