using UnityEngine;

/// <summary>
/// Root of the daily quest window (WndNewQuest).
/// </summary>
public class WndNewQuestMono : BaseMono
{
}
