using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's head-bar layer: one HpUIItem per player id, and the list of the local player's teammates with
/// their health (greyed when they go offline). It belongs to the battle scene and is made there on first use.
/// </summary>
public class HpUIRoot : MonoBehaviour
{
    private static HpUIRoot _instance;

    private Dictionary<string, HpUIItem> _items = new Dictionary<string, HpUIItem>();
    private Dictionary<string, Text> _teamRows = new Dictionary<string, Text>();
    private Dictionary<string, PlayerCtrl> _teamPlayers = new Dictionary<string, PlayerCtrl>();
    private Transform _teamRoot;

    public static HpUIRoot Instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("HpUIRoot").AddComponent<HpUIRoot>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
        _teamRoot = new GameObject("TeamList").transform;
        _teamRoot.SetParent(transform, false);
    }

    /// <summary>
    /// The head bar of that player, made on first call.
    /// </summary>
    public HpUIItem Get(string playerId)
    {
        HpUIItem item;
        if (!_items.TryGetValue(playerId, out item) || item == null)
        {
            item = Instantiate(Resources.Load<GameObject>("UI/HpUIItem"), transform).GetComponent<HpUIItem>();
            item.name = "Hp_" + playerId;
            _items[playerId] = item;
        }
        return item;
    }

    /// <summary>
    /// Adds a teammate of the local player to the team list.
    /// </summary>
    public void AddPlayer(PlayerCtrl pc)
    {
        Text row;
        if (!_teamRows.TryGetValue(pc.OwnerID, out row))
        {
            row = new GameObject("Team_" + pc.OwnerID).AddComponent<Text>();
            row.transform.SetParent(_teamRoot, false);
            _teamRows[pc.OwnerID] = row;
        }
        row.color = Color.white;
        _teamPlayers[pc.OwnerID] = pc;
    }

    /// <summary>
    /// A teammate left: the team list keeps the name, greyed and marked offline.
    /// </summary>
    public void OnMyPlayerDisconnected(string playerId)
    {
        PlayerCtrl pc;
        if (_teamPlayers.TryGetValue(playerId, out pc))
        {
            _teamPlayers.Remove(playerId);
            _teamRows[playerId].text = pc.ppData.NickName + " offline";
            _teamRows[playerId].color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    /// <summary>
    /// Removes the head bar of that player.
    /// </summary>
    public void Delete(string playerId)
    {
        HpUIItem item;
        if (_items.TryGetValue(playerId, out item))
        {
            _items.Remove(playerId);
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }
    }

    private void Update()
    {
        foreach (KeyValuePair<string, PlayerCtrl> pair in _teamPlayers)
        {
            PlayerCtrl pc = pair.Value;
            _teamRows[pair.Key].text = pc.ppData.NickName + " " + (pc.HasDead ? "dead" : pc.Health + "/" + pc.maxHealth);
        }
    }
}
