/*
 * Shows a press indicator at a touch position. While pressed, the foreground grows from its
 * initial size to the background's size over 0.35 seconds. After that, the whole icon pulses
 * between scale 1 and 1.3. End hides the icon and stops the pulse.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PressIconLogic : MonoBehaviour
{
    public Image PressIconBg;
    public Image PressIconFg;

    Transform _trans;


    Vector3 _offset;
    bool _press;
    Vector2 _initVec2;

    private float _pressTime;
    private bool _openAnim;
    private Tweener _tweener;

    private void Awake()
    {
        _trans = transform;
        _initVec2 = PressIconFg.rectTransform.sizeDelta;
        _trans.gameObject.SetActive(false);
    }
    /// <summary>
    /// 摇杆方法，只调用一次
    /// </summary>
    /// <param name="vec"></param>
    public void MoveStart(Vector2 vec)
    {
        _trans.gameObject.SetActive(true);
        _trans.position = vec;
        _trans.localScale = Vector3.one;
        _press = true;
        _pressTime = 0;
    }
    private void Update()
    {
        if (_press)
        {
            _pressTime += Time.deltaTime;
            // Lerp clamps its factor: at 0.175 s the size is halfway, and from 0.35 s on it holds
            // the full size.
            PressIconFg.rectTransform.sizeDelta = Vector2.Lerp(_initVec2, PressIconBg.rectTransform.sizeDelta, _pressTime / 0.35f);
            if (_pressTime >= 0.35f && !_openAnim)
            {
                // _openAnim keeps the pulse tween from being started more than once per press.
                _openAnim = true;
                _tweener = _trans.DOScale(1.3f, 0.3f).SetLoops(999999, LoopType.Yoyo);
            }
        }
    }
    public void Move(Vector2 direction)
    {
        _trans.position = direction;
    }

    public void End(bool isFire)
    {
        _trans.gameObject.SetActive(false);
        _press = false;
        _pressTime = 0;
        _openAnim = false;
        _tweener.Kill();
    }
}
