/*
 * Gives MyGameManager extension getters that never read the manager passed in. Each one reads a
 * field from the static instance of one of three components: MyGameMgr_Extensions_Normal for
 * reborn positions and rank items, MyGameMgr_Extensions_Team for team reborn positions and tower
 * counters, and MyGameMgr_Extensions_Hud for HUD objects and texts. The lists returned are the
 * components' own List objects, so changes made by callers are seen by every other reader.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MyGameManager's getters of the scene references kept on the MyGameMgr_Extensions_* components
/// (Normal or its LavaGuide subclass, Team on team maps, Hud).
/// </summary>
public static class MyGameMgr_Extensions
{
    public static List<Transform> GetRebornPositionList(this MyGameManager _mgr)
    {
        // If no MyGameMgr_Extensions_Normal instance exists, this getter throws
        // NullReferenceException. The same holds for every getter without a null check.
        return MyGameMgr_Extensions_Normal.instance.rebornPosTransList;
    }

    public static List<WndPlayerRankMono> GetrankItemList(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Normal.instance.rankItemList;
    }

    public static WndPlayerRankMono GetRankItemSelf(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Normal.instance.rankItemSelf;
    }

    public static List<RebornPosition> GetTeamRebornPositionList(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Team.instance.teamRebornPositionList;
    }

    /// <summary>
    /// The three team tower counters; none on a map without teams.
    /// </summary>
    public static List<Text> GetTowerCountTextList(this MyGameManager _mgr)
    {
        if (MyGameMgr_Extensions_Team.instance == null)
        {
            // A new empty list is made on each call, so callers can loop over it without a null
            // check, but anything they add to it is lost.
            return new List<Text>();
        }
        return MyGameMgr_Extensions_Team.instance.towerCountTextList;
    }

    public static GameObject GetNewModeTimeText(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Hud.instance.NewModeTimeObj;
    }

    public static Text GetAliveCountText(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Hud.instance.AliveCountText;
    }

    public static Text GetWarlockTimeText(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Hud.instance.WarlockTimeText;
    }

    public static Text GetGuideText(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Hud.instance.GuideText;
    }

    public static GameObject GetGuideEndObj(this MyGameManager _mgr)
    {
        return MyGameMgr_Extensions_Hud.instance.GuideEndObj;
    }
}
