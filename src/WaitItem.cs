/*
 * Shows a nickname with a localized waiting label, slides from y -677 up to -444 over 0.3 s while
 * the label fades to transparent, then destroys itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WaitItem : MonoBehaviour
{
    public Text WaitTxt;
    public Text NickName;
    public void Init(string nickName)
    {
        NickName.text = nickName;
        WaitTxt.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100903);
        transform.localPosition = new Vector3(0f,-677f,0f);
        transform.DOLocalMoveY(-444f, 0.3f).OnComplete(() =>
        {
            Destroy(gameObject);
        }).SetEase(Ease.OutExpo);
        WaitTxt.DOColor(new Color(1,1,1,0),0.3f).SetEase(Ease.OutExpo);
    }
    
}
