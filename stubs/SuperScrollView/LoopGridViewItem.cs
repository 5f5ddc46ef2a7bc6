// Stand-in for SuperScrollView's LoopGridViewItem: the component on each grid cell, telling its index, row, column and prefab.
using UnityEngine;

namespace SuperScrollView
{
    public class LoopGridViewItem : MonoBehaviour
    {
        /// <summary>The index in the grid's item list this item shows (-1 while pooled).</summary>
        public int ItemIndex { get; set; } = -1;
        public int Row { get; set; } = -1;
        public int Column { get; set; } = -1;
        /// <summary>Name of the prefab this item was made from (the name given to NewListViewItem).</summary>
        public string ItemPrefabName { get; set; }
    }
}
