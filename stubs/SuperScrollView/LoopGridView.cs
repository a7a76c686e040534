// Stand-in for SuperScrollView's LoopGridView: a grid that asks the game's callback for the item of each index
// (row = index / ColumnCount, column = index % ColumnCount) and lays the items, in index order, under the
// ScrollRect's content beside it (or under its own transform when there is none). Every item is built at once;
// nothing scrolls or is recycled. The callback gets its items from NewListViewItem, which instantiates ItemPrefab.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopGridView : MonoBehaviour
    {
        /// <summary>The item prefab asset (the prefab JSON's "assets"); its name is the one NewListViewItem takes.</summary>
        public GameObject ItemPrefab;

        public int ColumnCount = 1;

        public void InitGridView(int itemTotalCount, Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn)
        {
            int columns = Math.Max(1, ColumnCount);
            for (int index = 0; index < itemTotalCount; index++)
            {
                // A null item means there is nothing at that index.
                onGetItemByRowColumn(this, index, index / columns, index % columns);
            }
        }

        public LoopGridViewItem NewListViewItem(string itemPrefabName)
        {
            if (ItemPrefab == null || ItemPrefab.name != itemPrefabName)
            {
                Debug.LogError("LoopGridView: no item prefab named " + itemPrefabName);
                return null;
            }
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            Transform container = scrollRect != null && scrollRect.content != null ? scrollRect.content : transform;
            GameObject item = Instantiate(ItemPrefab, container);
            item.SetActive(true);
            return item.GetComponent<LoopGridViewItem>();
        }
    }
}
