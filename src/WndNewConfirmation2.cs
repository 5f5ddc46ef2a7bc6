/*
 * Same confirmation layout as WndNewConfirmation, but with a different OK text id and the sound
 * played in OnOpen rather than on close. OK runs _clickOK without clearing it or closing the
 * window. Callers close it and reset the public field themselves, as WndNewCommon.AddBattleBuff
 * does.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Events;

public class WndNewConfirmation2 : BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>
{
    /// <summary>
    /// Public so callers can clear it after their callback runs; replaced on each Show.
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

        CommonFunction.SetButtonClick(mono.btnClose, OnClickClose);
        CommonFunction.SetButtonClick(mono.objCloseBg, OnClickClose);
        CommonFunction.SetButtonClick(mono.btnOK, OnClickOK);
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
        // Closing plays no sound here; the sound comes from OnOpen instead.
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

        _clickOK();
    }

    /// <summary>
    /// 展示信息
    /// </summary>
    /// <param name="content">信息</param>
    public void Show(string content, Callback ClickOk)
    {
        CommonFunction.SetText(mono.txtOK_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(200202));
        CommonFunction.SetText(mono.txtMessage, content);
        this._clickOK = ClickOk;
        
        this.OnOpen();
    }
    #endregion

}
