// Stand-in for SuperScrollView's LoopGridView: a grid of pooled prefab items made by the caller's callback and laid out in rows; nothing is drawn, so every item is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SuperScrollView
{
    /// <summary>One item prefab the grid can instantiate, found by the prefab's name.</summary>
    [Serializable]
    public class GridViewItemPrefabConfData
    {
        public GameObject mItemPrefab;
    }

    public class LoopGridView : MonoBehaviour
    {
        [SerializeField] List<GridViewItemPrefabConfData> _itemPrefabDataList = new List<GridViewItemPrefabConfData>();
        [SerializeField] Transform _containerTrans;
        [SerializeField] int _fixedColumnCount = 1;
        [SerializeField] Vector2 _itemSize = new Vector2(100f, 100f);
        [SerializeField] Vector2 _itemPadding = Vector2.zero;

        [NonSerialized] Func<LoopGridView, int, int, int, LoopGridViewItem> _onGetItemByRowColumn;
        [NonSerialized] bool _inited;
        [NonSerialized] int _itemTotalCount;
        [NonSerialized] readonly List<LoopGridViewItem> _shownItems = new List<LoopGridViewItem>();
        [NonSerialized] readonly Dictionary<string, Queue<LoopGridViewItem>> _pools = new Dictionary<string, Queue<LoopGridViewItem>>();

        /// <summary>The item prefabs, as the inspector lists them.</summary>
        public List<GridViewItemPrefabConfData> ItemPrefabDataList { get { return _itemPrefabDataList; } }
        /// <summary>The parent of the items (this object's Transform when none is set).</summary>
        public Transform ContainerTrans
        {
            get { return _containerTrans != null ? _containerTrans : transform; }
            set { _containerTrans = value; }
        }
        /// <summary>Items per row (at least 1).</summary>
        public int FixedColumnCount
        {
            get { return Math.Max(1, _fixedColumnCount); }
            set { _fixedColumnCount = Math.Max(1, value); }
        }

        /// <summary>
        /// Sets the item count and the callback that makes the item of each index (with its row and column), then
        /// makes every item. It can be called once; a later call logs an error and changes nothing.
        /// </summary>
        public void InitGridView(int itemTotalCount, Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn,
            LoopGridViewSettingParam settingParam = null, LoopGridViewInitParam initParam = null)
        {
            if (_inited)
            {
                Debug.LogError("LoopGridView.InitGridView method can be called only once.");
                return;
            }
            _inited = true;
            _onGetItemByRowColumn = onGetItemByRowColumn;
            _itemTotalCount = Math.Max(0, itemTotalCount);
            ShowAllItems();
        }

        /// <summary>Returns every shown item to the pool and asks the callback again for each index.</summary>
        public void RefreshAllShownItem()
        {
            if (!_inited) return;
            ShowAllItems();
        }

        /// <summary>An item made from the prefab of that name: a pooled one if there is one, else a new instance.</summary>
        public LoopGridViewItem NewListViewItem(string itemPrefabName)
        {
            Queue<LoopGridViewItem> pool;
            if (_pools.TryGetValue(itemPrefabName, out pool))
            {
                while (pool.Count > 0)
                {
                    LoopGridViewItem pooled = pool.Dequeue();
                    if (pooled == null) continue;
                    if (!pooled.gameObject.activeSelf) pooled.gameObject.SetActive(true);
                    return pooled;
                }
            }

            GameObject prefab = FindPrefab(itemPrefabName);
            if (prefab == null)
            {
                Debug.LogError("LoopGridView.NewListViewItem: no item prefab named " + itemPrefabName);
                return null;
            }
            GameObject go = Instantiate(prefab, ContainerTrans);
            LoopGridViewItem item = go.GetComponent<LoopGridViewItem>();
            if (item == null) item = go.AddComponent<LoopGridViewItem>();
            item.ItemPrefabName = itemPrefabName;
            return item;
        }

        GameObject FindPrefab(string itemPrefabName)
        {
            foreach (GridViewItemPrefabConfData data in _itemPrefabDataList)
                if (data != null && data.mItemPrefab != null && data.mItemPrefab.name == itemPrefabName)
                    return data.mItemPrefab;
            return null;
        }

        void ShowAllItems()
        {
            // Recycled in index order and reused first-in first-out, so each index gets its old item back.
            foreach (LoopGridViewItem old in _shownItems)
                if (old != null) Recycle(old);
            _shownItems.Clear();

            int columns = FixedColumnCount;
            for (int index = 0; index < _itemTotalCount; index++)
            {
                int row = index / columns;
                int column = index % columns;
                LoopGridViewItem item = _onGetItemByRowColumn == null ? null : _onGetItemByRowColumn(this, index, row, column);
                if (item != null) Place(item, index, row, column);
                _shownItems.Add(item);
            }

            // Pooled items nobody asked for again are hidden.
            foreach (Queue<LoopGridViewItem> pool in _pools.Values)
                foreach (LoopGridViewItem unused in pool)
                    if (unused != null && unused.gameObject.activeSelf) unused.gameObject.SetActive(false);
        }

        void Place(LoopGridViewItem item, int index, int row, int column)
        {
            item.ItemIndex = index;
            item.Row = row;
            item.Column = column;
            Transform t = item.transform;
            if (t.parent != ContainerTrans) t.SetParent(ContainerTrans, false);
            t.localPosition = new Vector3(column * (_itemSize.x + _itemPadding.x), -row * (_itemSize.y + _itemPadding.y), 0f);
        }

        void Recycle(LoopGridViewItem item)
        {
            item.ItemIndex = -1;
            item.Row = -1;
            item.Column = -1;
            string key = item.ItemPrefabName ?? "";
            Queue<LoopGridViewItem> pool;
            if (!_pools.TryGetValue(key, out pool))
            {
                pool = new Queue<LoopGridViewItem>();
                _pools[key] = pool;
            }
            pool.Enqueue(item);
        }
    }
}
