/*
 * Caches prefabs loaded from Resources in three name-keyed dictionaries, one per asset folder:
 * top-level models, "Motion/" expressions and "Hero_Weapon/" weapons. Each Get method hands back
 * the cached UiModelItem when the name is present, and otherwise calls the matching Start method.
 * That method loads the prefab, stores it and passes it to the callback before returning. A failed
 * load only logs a warning, so the callback is never invoked in that case. InitLogout empties all
 * three caches, so later requests load from Resources again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MgrModel : BaseMgrSingleton<MgrModel>
{
    /// <summary>
    /// Keys are the names passed by callers, without the "Motion/" or "Hero_Weapon/" prefix that
    /// the expression and weapon loaders put in front of them.
    /// </summary>
    private Dictionary<string, UiModelItem> list = new Dictionary<string, UiModelItem>();
    private Dictionary<string, UiModelItem> expressionList = new Dictionary<string, UiModelItem>();
    private Dictionary<string, UiModelItem> armsList = new Dictionary<string, UiModelItem>();


    public void InitLogout()
    {
        list.Clear();
        expressionList.Clear();
        armsList.Clear();
    }
    public void GetModelObj(string Name, Action<UiModelItem> _callback)
    {
        if (list.ContainsKey(Name))
        {
            _callback(list[Name]);
            return;
        }
        else
        {
            StartLoadObj(Name, _callback);
            return;
        }
    }

    public void GetExpressionModelObj(string Name, Action<UiModelItem> _callback)
    {
        if (expressionList.ContainsKey(Name))
        {
            _callback(expressionList[Name]);
            return;
        }
        else
        {
            StartExpressionLoadObj(Name, _callback);
            return;
        }
    }

    public void GetArmsModelObj(string name, Action<UiModelItem> _callback)
    {
        if (armsList.ContainsKey(name))
        {
            _callback(armsList[name]);
            return;
        }
        else
        {
            StartArmsLoadObj(name, _callback);
            return;
        }
    }


    public void StartLoadObj(string Name, Action<UiModelItem> _callback)
    {
        GameObject obj = Resources.Load<GameObject>(Name);
        if (obj != null)
        {
            UiModelItem it = new UiModelItem();
            it.obj = obj; 
            // The guard keeps Add from throwing when the name is already stored, since the Start
            // methods are public and can be called directly. In that case the fresh item still
            // reaches the callback, but the item cached earlier stays in the dictionary.
            if (!list.ContainsKey(Name))
            {
                list.Add(Name, it);
            }
            _callback(it);
        }
        else
        {
            DebugGame.LogWarning("ModelUi/"+ Name + " 没有obj预制  ");
        }
    }

    public void StartExpressionLoadObj(string Name, Action<UiModelItem> _callback)
    {
        GameObject obj = Resources.Load<GameObject>("Motion/" + Name);
        if (obj != null)
        {
            UiModelItem it = new UiModelItem();
            it.obj = obj; 
            if (!expressionList.ContainsKey(Name))
            {
                expressionList.Add(Name, it);
            }
            _callback(it);
        }
        else
        {
            DebugGame.LogWarning("Motion/" + Name + " 没有obj预制  ");
        }
    }



    public void StartArmsLoadObj(string name, Action<UiModelItem> _callback)
    {
        GameObject obj = Resources.Load<GameObject>("Hero_Weapon/" + name);
        if (obj != null)
        {
            UiModelItem it = new UiModelItem();
            it.obj = obj; 
            if (!armsList.ContainsKey(name))
            {
                armsList.Add(name, it);
            }
            _callback(it);
        }
        else
        {
            DebugGame.LogWarning("Hero_Weapon/" + name + " 没有obj预制  ");
        }
    }

}

/// <summary>
/// Pairs a loaded prefab with a ModelMono; the loaders in MgrModel set only obj and leave mono
/// null.
/// </summary>
public class UiModelItem
{
    public GameObject obj;
    public ModelMono mono;
}
