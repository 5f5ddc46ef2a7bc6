using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player slot of the matchmaking wait window (a row of WndNewWaitMono._infoList). index is the
/// slot number (1..10); objCover hides the slot until a player fills it.
/// </summary>
[Serializable]
public class BattlePersonInfo
{
    public int index;
    public Image imgItemIcon;
    public GameObject objCover;
    public Text txtItemName;
    public Image flagIcon;
}
