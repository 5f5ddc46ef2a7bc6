using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bars shown on screen over scene objects, one per key and bar type: a progress bar with a label
/// (UpdateSlider), or a bar the player taps to open a scene item (RegisterSlider). Each bar is an
/// object "SliderBar_" + type + "_" + key on the manager's canvas. It belongs to the battle scene and
/// is made there on first use.
/// </summary>
public class SliderBarManager : MonoBehaviour
{
    private class SliderBar
    {
        public GameObject obj;
        public Transform target;
        public Image fill;
        public Text text;
    }

    private static SliderBarManager _instance;

    private Dictionary<string, SliderBar> _bars = new Dictionary<string, SliderBar>();

    public static SliderBarManager instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("SliderBarManager");
                go.AddComponent<Canvas>();
                _instance = go.AddComponent<SliderBarManager>();
            }
            return _instance;
        }
    }

    public bool IsSliderExist(int key, SliderBarType barType)
    {
        return _bars.ContainsKey(GetName(key, barType));
    }

    /// <summary>
    /// A full bar over target; tapping it runs onClick. The bar stays until it is recycled.
    /// </summary>
    public void RegisterSlider(int key, Transform target, SliderBarType barType, Action onClick)
    {
        SliderBar bar = GetSlider(key, target, barType);
        bar.fill.fillAmount = 1f;
        Button button = bar.obj.GetComponent<Button>();
        if (button == null)
        {
            button = bar.obj.AddComponent<Button>();
        }
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => onClick());
    }

    /// <summary>
    /// Shows (making it when needed) the bar over target filled to progress (0..1), with text.
    /// </summary>
    public void UpdateSlider(int key, Transform target, float progress, string text, SliderBarType barType)
    {
        SliderBar bar = GetSlider(key, target, barType);
        bar.fill.fillAmount = Mathf.Clamp01(progress);
        bar.text.text = text ?? string.Empty;
    }

    public void RecycleSlider(int key, SliderBarType barType)
    {
        string name = GetName(key, barType);
        SliderBar bar;
        if (_bars.TryGetValue(name, out bar))
        {
            _bars.Remove(name);
            Destroy(bar.obj);
        }
    }

    private SliderBar GetSlider(int key, Transform target, SliderBarType barType)
    {
        string name = GetName(key, barType);
        SliderBar bar;
        if (!_bars.TryGetValue(name, out bar))
        {
            bar = new SliderBar();
            bar.obj = new GameObject(name);
            bar.obj.transform.SetParent(transform, false);
            bar.fill = bar.obj.AddComponent<Image>();
            GameObject label = new GameObject("Text");
            label.transform.SetParent(bar.obj.transform, false);
            bar.text = label.AddComponent<Text>();
            _bars.Add(name, bar);
        }
        bar.target = target;
        return bar;
    }

    private string GetName(int key, SliderBarType barType)
    {
        return "SliderBar_" + barType + "_" + key;
    }

    /// <summary>
    /// Keeps each bar on screen just above its object.
    /// </summary>
    private void LateUpdate()
    {
        Camera cam = Camera.main;
        if (cam == null)
        {
            return;
        }
        foreach (SliderBar bar in _bars.Values)
        {
            if (bar.target != null)
            {
                bar.obj.transform.position = cam.WorldToScreenPoint(bar.target.position + Vector3.up * 2f);
            }
        }
    }
}
