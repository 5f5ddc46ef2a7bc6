using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Merge animation, moved onto the cell of the merged pet: two icons of the old level slide
/// together, then the callback shows the new level. A merge started while another one plays
/// finishes the earlier one at once.
/// </summary>
public class UpAniMono : MonoBehaviour
{
    public Image imgLeft;
    public Image imgRight;

    private const float _offset = 40f;
    private const float _time = 0.3f;
    private Tweener _tweenLeft;
    private Tweener _tweenRight;
    private Action _onDone;

    public void OnData(int _oldLvl, Action _ac)
    {
        Finish();
        _onDone = _ac;
        ModelData _data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_oldLvl);
        if (_data != null)
        {
            CommonFunction.SetIcon(imgLeft, _data.IconName);
            CommonFunction.SetIcon(imgRight, _data.IconName);
        }
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        CommonFunction.SetObjActive(gameObject, true);
        imgLeft.transform.localPosition = new Vector3(-_offset, 0f, 0f);
        imgRight.transform.localPosition = new Vector3(_offset, 0f, 0f);
        _tweenLeft = imgLeft.transform.DOMove(transform.position, _time).SetEase(Ease.OutQuad);
        _tweenRight = imgRight.transform.DOMove(transform.position, _time).SetEase(Ease.OutQuad).OnComplete(Finish);
    }

    private void Finish()
    {
        _tweenLeft.Kill();
        _tweenRight.Kill();
        CommonFunction.SetObjActive(gameObject, false);
        if (_onDone != null)
        {
            Action _ac = _onDone;
            _onDone = null;
            _ac();
        }
    }
}
