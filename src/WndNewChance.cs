/*
 * Shows six chance rows under a title. OnInit wraps each of the six row components from
 * WndNewChanceMono in a WndNewChanceItem. Each OnOpen refills the title and all rows, and closing
 * plays a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewChance : BaseWndSingleton<WndNewChance, WndNewChanceMono>
{
    WndNewChanceItem _item_1;
    WndNewChanceItem _item_2;
    WndNewChanceItem _item_3;
    WndNewChanceItem _item_4;
    WndNewChanceItem _item_5;
    WndNewChanceItem _item_6;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, delegate (GameObject obj) {
            // Closing goes through OnClose, so the click sound also plays for the close button.
            OnClose();
        });

        _item_1 = new WndNewChanceItem();
        _item_1.Init(mono.item_1.gameObject);

        _item_2 = new WndNewChanceItem();
        _item_2.Init(mono.item_2.gameObject);

        _item_3 = new WndNewChanceItem();
        _item_3.Init(mono.item_3.gameObject);

        _item_4 = new WndNewChanceItem();
        _item_4.Init(mono.item_4.gameObject);

        _item_5 = new WndNewChanceItem();
        _item_5.Init(mono.item_5.gameObject);

        _item_6 = new WndNewChanceItem();
        _item_6.Init(mono.item_6.gameObject);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // Rows are rebuilt on every open, so they show the row component values as they are at
        // that moment.
        OnData();
    }

    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
        base.OnClose();
    }

    void OnData()
    {
        //设置标题
        CommonFunction.SetText(mono.txtTitle, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1080));
        // The items are created in OnInit, so OnData relies on OnInit having run before OnOpen.
        _item_1.SetData();
        _item_2.SetData();
        _item_3.SetData();
        _item_4.SetData();
        _item_5.SetData();
        _item_6.SetData();
    }
}
