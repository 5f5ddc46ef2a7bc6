using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Root of the offline income window (WndNewOffline).
/// </summary>
public class WndNewOfflineMono : BaseMono
{
    public GameObject btnGet;
    public GameObject btnDoubleGet;

    public Text txtTime;
    public Text txtGold;
    public Text txtGet_Language;
    public Text txtDoubleGet_Language;
}
