using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the matchmaking wait window (WndNewWait). ItemPrefab is the joined-player
/// toast (it carries WaitItem); _infoList holds the ten player slots.
/// </summary>
public class WndNewWaitMono : BaseMono
{
    public GameObject objList;
    public GameObject ItemPrefab;
    public GameObject Root;

    public Text txtWait_Language;
    public Text ReadyTxt;
    public Text CheckNum;
    public Text txtWaitTime;

    public Image FillImage;

    public List<BattlePersonInfo> _infoList;
}
