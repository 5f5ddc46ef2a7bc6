/*
 * Yes/cancel confirmation: Show sets both button labels and the message, stores the callback and
 * opens the window with a sound. Yes acts only when a callback is stored: it runs it, clears it
 * and closes. Cancel just closes and keeps the stored callback until the next Show replaces it.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

public class WndNewConfirmation3 : BaseWndSingleton<WndNewConfirmation3, WndNewConfirmation3Mono>
{
    /// <summary>
    /// Public field, replaced on each Show and cleared after a successful Yes.
    /// </summary>
    public Callback _clickOK;


    #region 初始化
    /// <summary>
    /// ui初始化
    /// </summary>
    /// <param name="_wnd"></param>
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnYes, OnClickOK);
        CommonFunction.SetButtonClick(mono.btnCancel, OnClickClose);
    }


    public override void OnOpen()
    {
        //播放音效
        MgrMusic.Instance.SoundPlayShot((int)MusicEffectIndex.Main_Screen_Close, 1.0f);
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
    #endregion

    #region 操作
    /// <summary>
    /// 关闭
    /// </summary>
    private void OnClickClose(GameObject obj)
    {
        this.OnClose();
    }

    /// <summary>
    /// 确定点击事件
    /// </summary>
    /// <param name="obj"></param>
    private void OnClickOK(GameObject obj)
    {
        //播放音效
        MgrMusic.Instance.SoundPlayShot((int)MusicEffectIndex.Main_Screen_Close, 1.0f);

        // With no stored callback a Yes tap does nothing, not even close the window.
        if (_clickOK != null)
        {
            _clickOK();
            _clickOK = null;
            this.OnClose();
        }

    }

    /// <summary>
    /// 展示信息
    /// </summary>
    /// <param name="content">信息</param>
    public void Show(string content, Callback ClickOk)
    {
        CommonFunction.SetText(mono.txtYes_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101301));
        CommonFunction.SetText(mono.txtCancel_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101302));
        CommonFunction.SetText(mono.txtMessage, content);
        this._clickOK = ClickOk;
        
        this.OnOpen();
    }
    #endregion

}
