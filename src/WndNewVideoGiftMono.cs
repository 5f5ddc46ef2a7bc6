using UnityEngine;

/// <summary>
/// Inspector references of the video gift window (WndNewVideoGift).
/// </summary>
public class WndNewVideoGiftMono : BaseMono
{
    public GameObject showVideoObj;
    public GameObject closeObj;
}
