using UnityEngine;

/// <summary>
/// Draw order of an object: its own canvas (a UI element) and every renderer under it (effects,
/// wings) are sorted at order. Callers change order and call OnRefresh.
/// </summary>
public class CustomDepth : MonoBehaviour
{
    public int order;

    void Start()
    {
        OnRefresh();
    }

    public void OnRefresh()
    {
        Canvas _canvas = GetComponent<Canvas>();
        if (_canvas != null)
        {
            _canvas.overrideSorting = true;
            _canvas.sortingOrder = order;
        }
        foreach (Renderer _renderer in GetComponentsInChildren<Renderer>(true))
        {
            _renderer.sortingOrder = order;
        }
    }
}
