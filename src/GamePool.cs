/*
 * Reuses effect objects by name. RecycleGO hides an object, parents it under the pool and pushes
 * it onto that name's stack. GetGO pops from that stack, skipping destroyed entries, or
 * instantiates the prefab found in the first folder that has it. It then detaches the object and
 * sets whether it is active. An object must be recycled under the same name it was fetched with,
 * or it goes to another stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of effect objects by prefab name: GetGO reuses a returned object of that name or makes one
/// from its prefab; RecycleGO hides an object and keeps it for the next GetGO.
/// </summary>
public class GamePool : MonoBehaviour
{
    public static bool LoadFinish;

    private static GamePool _instance;
    /// <summary>
    /// Folders are tried in this order; the empty prefix, tried last, looks at the top of
    /// Resources.
    /// </summary>
    private static readonly string[] _folders = { "ZX_Skill/NewEffect/", "ZX_Skill/", "" };
    private Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();

    public static GamePool instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GamePool");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<GamePool>();
                // LoadFinish becomes true when the singleton is first created.
                LoadFinish = true;
            }
            return _instance;
        }
    }

    public GameObject GetGO(string _name, bool _active)
    {
        Stack<GameObject> stack;
        GameObject go = null;
        if (_pool.TryGetValue(_name, out stack))
        {
            while (go == null && stack.Count > 0) go = stack.Pop();
        }
        if (go == null)
        {
            go = Instantiate(LoadPrefab(_name));
            go.name = _name;
        }
        // Detaches the object from the pool's transform, so a reused object is no longer a child
        // of the pool.
        go.transform.SetParent(null);
        go.SetActive(_active);
        return go;
    }

    public void RecycleGO(string _name, Transform _trans)
    {
        Stack<GameObject> stack;
        if (!_pool.TryGetValue(_name, out stack))
        {
            stack = new Stack<GameObject>();
            _pool[_name] = stack;
        }
        _trans.gameObject.SetActive(false);
        // Parenting under the pool object, which is DontDestroyOnLoad, keeps pooled objects alive
        // across scene loads.
        _trans.SetParent(transform);
        stack.Push(_trans.gameObject);
    }

    private GameObject LoadPrefab(string _name)
    {
        foreach (string folder in _folders)
        {
            GameObject prefab = Resources.Load<GameObject>(folder + _name);
            if (prefab != null) return prefab;
        }
        return null;
    }
}
