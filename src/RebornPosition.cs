using System;
using UnityEngine;

/// <summary>
/// A spawn point of a team on a team map (MyGameMgr_Extensions_Team).
/// </summary>
[Serializable]
public class RebornPosition
{
    public int teamId;
    public Transform transformPos;
}
