/*
 * Inspector references for the hat-trick window. Its Update calls WndHatTrick.OnRefreshCount every
 * frame, which keeps the day rollover, buttons and texts current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndHatTrickMono : BaseMono
{
    public GameObject btns;
    public GameObject btnClose;
    public GameObject btnAds;
    public GameObject btnDisable;
    public GameObject btnPlay;

    public Text text_Title;
    public Text text_Desc;
    public Text text_TodayTimes;
    public Text text_RecoverTime;

    [Space]
    public List<WndItemHat> wndItems;

    private void Update()
    {
        WndHatTrick.Instance.OnRefreshCount();
    }
}
