using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the wait window WndNewWait4.
/// </summary>
public class WndNewWaitMono4 : BaseMono
{
    public Text txtWait_Language;
}
