using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the short hint toast (WndNewHint).
/// </summary>
public class WneNewHintMono : BaseMono
{
    public Text txtMessage;
}
