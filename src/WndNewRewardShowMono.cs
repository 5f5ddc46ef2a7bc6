using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the reward show window (WndNewRewardShow). showImageList and showTextList
/// are in slot order.
/// </summary>
public class WndNewRewardShowMono : BaseMono
{
    public GameObject returnObj;

    public Text titleText;
    public Text returnText;

    public List<Image> showImageList;
    public List<Text> showTextList;
}
