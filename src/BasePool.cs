using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the typed object pools: objects are made from the prefab of that Resources path, carry a
/// PoolTick of the pool's kind (added when the prefab has none) and go back, hidden, under the pool when
/// their tick ends.
/// </summary>
public abstract class BasePool : MonoBehaviour
{
    private Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();

    protected GameObject GetPoolGO<T>(string path, Transform parent) where T : PoolTick
    {
        Stack<GameObject> stack;
        if (!_pool.TryGetValue(path, out stack))
        {
            stack = new Stack<GameObject>();
            _pool[path] = stack;
        }
        GameObject go = null;
        while (go == null && stack.Count > 0)
        {
            go = stack.Pop();
        }
        if (go == null)
        {
            go = Instantiate(Resources.Load<GameObject>(path));
            go.name = path.Substring(path.LastIndexOf('/') + 1);
            T tick = go.GetComponent<T>();
            if (tick == null)
            {
                tick = go.AddComponent<T>();
            }
            tick.SetHome(stack, transform);
        }
        go.transform.SetParent(parent, false);
        go.SetActive(true);
        return go;
    }
}
