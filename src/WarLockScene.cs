/*
 * Holds the lava arena's drop areas, lava and bubble transforms. It swings a 0–1 value back and
 * forth each frame and shows a random set of bubbles near a target.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarLockScene : MonoBehaviour
{
    /// <summary>
    /// 放置地块
    /// </summary>
    [Tooltip("地块预制件")]
    public List<LavaGround> DropAreaList;

    /// <summary>
    /// 岩浆预制件
    /// </summary>
    [Tooltip("岩浆")]
    public LavaSystem Lava;

    /// <summary>
    /// 气泡
    /// </summary>
    public List<Transform> Bubbles;

    public MeshRenderer ReflectionRender;
    private float _colorH;
    private int _add;
    private float _time;

    List<GameObject> ShowList = new List<GameObject>();

    public void AddBubble(int areaIndex)
    {
        return;
    }

    private void Update()
    {
        // _add starts at 0, so the first frame leaves _colorH at 0 and sets _add to 1. At 0.022222
        // per second, one sweep from 0 to 1 takes about 45 seconds.
        _colorH += (Time.deltaTime * 0.022222f * _add);
        _colorH = Mathf.Clamp(_colorH, 0, 1);
        if (_colorH == 1)
        {
            _add = -1;
        }
        else if (_colorH == 0)
        {
            _add = 1;
        }
    }

    /// <summary>
    /// 显示周围泡泡
    /// </summary>
    /// <param name="target"></param>
    /// <param name="count"></param>
    public void ShowBubbleNear(Transform target, int count)
    {
        // Bubbles shown by the previous call are hidden first.
        for (int i = 0; i < ShowList.Count; i++)
        {
            ShowList[i].SetActive(false);
        }
        ShowList.Clear();

        List<int> indexLst = new List<int>();
        for (int i = 0; i < Bubbles.Count; i++)
        {
            // The squared distance is compared with 10 * 10, so only bubbles within 10 units
            // become candidates.
            if (Vector3.SqrMagnitude(Bubbles[i].position - target.position) < 10 * 10)
            {
                indexLst.Add(i);
            }
        }
        if (indexLst.Count > 0)
        {
            int index = 0;
            for (int i = 0; i < count; i++)
            {
                index = Random.Range(0, indexLst.Count);
                var obj = Bubbles[indexLst[index]].gameObject;
                ShowList.Add(obj);
                obj.SetActive(true);
                // Removing the chosen index means no bubble is picked twice; fewer than count are
                // shown when the candidates run out.
                indexLst.RemoveAt(index);
                if (indexLst.Count == 0)
                {
                    break;
                }
            }
        }
    }
}
