using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// Keeps the battle scene's items (SceneItemSystemBase) in step on every client: their cooldowns, and
/// the RPCs by which they go off and come back. It belongs to the battle scene and is made there on
/// first use, with its PhotonView.
/// </summary>
public class GameMaster : MonoBehaviourPun
{
    private static GameMaster _instance;

    /// <summary>
    /// Seconds until each item (by SceneItemKey) is ready again; 0 or less is ready.
    /// </summary>
    public Dictionary<int, float> SceneItemCD_Dict = new Dictionary<int, float>();

    private Dictionary<int, SceneItemSystemBase> _sceneItems = new Dictionary<int, SceneItemSystemBase>();
    private List<int> _keys = new List<int>();

    public static GameMaster instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("GameMaster");
                go.AddComponent<PhotonView>();
                go.AddComponent<GameMaster>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Called by each item as it wakes. Items start ready, except in the newbie guide, where they
    /// stay shut until the guide opens them (OpenAllUnReadySceneItem); the fire trap starts its cooldown.
    /// </summary>
    public void AddSceneItem(SceneItemSystemBase item)
    {
        int key = item.sceneItemData.SceneItemKey;
        if (!_sceneItems.ContainsKey(key))
        {
            _keys.Add(key);
        }
        _sceneItems[key] = item;
        SceneItemCD_Dict[key] = GameDataManager.GuideLevel < 2 ? float.MaxValue : item is SceneItem_FireAuto ? item.sceneItemData.sceneItemCD : 0f;
    }

    private void Update()
    {
        for (int i = 0; i < _keys.Count; i++)
        {
            int key = _keys[i];
            float cd = SceneItemCD_Dict[key];
            if (cd <= 0)
            {
                continue;
            }
            cd -= Time.deltaTime;
            SceneItemCD_Dict[key] = cd;
            // The fire trap is not captured: it goes off by itself, for no one, at the end of each
            // cooldown.
            if (cd <= 0 && _sceneItems[key] is SceneItem_FireAuto)
            {
                SceneItemCD_Dict[key] = _sceneItems[key].sceneItemData.sceneItemCD;
                if (PhotonNetwork.IsMasterClient)
                {
                    photonView.RPC(SceneItemSystemBase.Method_RPC_SceneItemEvent, RpcTarget.All, key, (int)SceneItemActionEnum.CapturedByPlayer, "0");
                }
            }
            // The master tells everyone when a cooldown is over.
            else if (cd <= 0 && PhotonNetwork.IsMasterClient)
            {
                photonView.RPC(SceneItemSystemBase.Method_RPC_SceneItemEvent, RpcTarget.All, key, (int)SceneItemActionEnum.Ready, string.Empty);
            }
        }
    }

    /// <summary>
    /// Newbie guide: every item that is not ready is ready now.
    /// </summary>
    public void OpenAllUnReadySceneItem()
    {
        foreach (KeyValuePair<int, SceneItemSystemBase> pair in _sceneItems)
        {
            if (!pair.Value.sceneItemReady)
            {
                SceneItemCD_Dict[pair.Key] = 0f;
                pair.Value.SceneItemReady();
            }
        }
    }

    /// <summary>
    /// Init: playerID paid to set the item off; the master, where the item is still ready, sets it
    /// off on every client (the first payer takes it). Normal: a breakable item was hit and has
    /// value health left.
    /// </summary>
    [PunRPC]
    private void RPC_SceneItemCapture(int key, int captureType, string playerID, int value)
    {
        SceneItemSystemBase item;
        if (!_sceneItems.TryGetValue(key, out item))
        {
            return;
        }
        switch ((SceneItemCaptureType)captureType)
        {
            case SceneItemCaptureType.Init:
                if (PhotonNetwork.IsMasterClient && item.sceneItemReady)
                {
                    photonView.RPC(SceneItemSystemBase.Method_RPC_SceneItemEvent, RpcTarget.All, key, (int)SceneItemActionEnum.CapturedByPlayer, playerID);
                }
                break;
            case SceneItemCaptureType.Normal:
                SceneItem_HitBox box = item as SceneItem_HitBox;
                if (box != null)
                {
                    box.OnHitShow(value);
                }
                break;
        }
    }

    [PunRPC]
    private void RPC_SceneItemEvent(int key, int actionType, string playerID)
    {
        SceneItemSystemBase item;
        if (!_sceneItems.TryGetValue(key, out item))
        {
            return;
        }
        switch ((SceneItemActionEnum)actionType)
        {
            case SceneItemActionEnum.CapturedByPlayer:
                item.SceneItemAction(playerID);
                break;
            case SceneItemActionEnum.Ready:
                item.SceneItemReady();
                break;
        }
    }
}
