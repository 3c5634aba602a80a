/*
 * Maps a tree of data nodes onto flat UI items cloned from three templates under Content, indented
 * by depth. Every expand, collapse, add, remove or DataSource assignment calls RefreshTreeView. It
 * walks from the root through expanded nodes only, reuses or rebuilds each visited node's item,
 * and destroys items of nodes no longer reached. The item dictionary and expanded set are the
 * shared state. DataBindEvent fires once per new item.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace OwnBuilt.UI
{
    public class TreeNode<T>
    {
        public TreeNode(T data)
        {
            Data = data;
        }
        public T Data { get; set; }
        public List<TreeNode<T>> Children { get; } = new List<TreeNode<T>>();
    }

    public class TreeItem : MonoBehaviour
    {
        public Sprite ExpandedSprite { get; set; }
        public Sprite CollapsedSprite { get; set; }
        internal TreeItem Source { get; set; }
    }

    public class Tree : MonoBehaviour
    {
        public class ItemSelectedEvent : UnityEvent<TreeItem>
        {
        }
        public class ItemDataBindEvent : UnityEvent<TreeItem>
        {
        }

        TreeNode<object> _dataSource;
        /// <summary>
        /// After each refresh, holds just the nodes that refresh visited.
        /// </summary>
        readonly Dictionary<TreeNode<object>, TreeItem> _items = new Dictionary<TreeNode<object>, TreeItem>();
        /// <summary>
        /// A node stays here after it leaves the view, so reopening an ancestor shows it open
        /// again.
        /// </summary>
        readonly HashSet<TreeNode<object>> _expanded = new HashSet<TreeNode<object>>();

        public ItemSelectedEvent SelectedEvent { get; } = new ItemSelectedEvent();
        public ItemDataBindEvent DataBindEvent { get; } = new ItemDataBindEvent();
        public int Indent { get; set; } = 20;
        public TreeItem RootTemplate { get; set; }
        public TreeItem NodeTemplate { get; set; }
        public TreeItem LeafTemplate { get; set; }
        public Transform Content { get; set; }
        public TreeNode<object> DataSource { get => _dataSource; set { _dataSource = value; RefreshTreeView(); } }

        public TreeItem GetTreeViewItem(TreeNode<object> data) => data != null && _items.TryGetValue(data, out var item) ? item : null;
        /// <summary>
        /// Climbs from a nested object, such as a label under an item, to the first ancestor with a
        /// TreeItem; null if none has one.
        /// </summary>
        public TreeItem GetTreeViewItem(GameObject uiObj)
        {
            var t = uiObj.transform;
            while (t && !t.GetComponent<TreeItem>())
                t = t.parent;
            return t ? t.GetComponent<TreeItem>() : null;
        }
        public TreeNode<object> GetTreeViewData(GameObject uiObj) => GetTreeViewData(GetTreeViewItem(uiObj));
        /// <summary>
        /// Linear search; an item not in the dictionary, such as a template, gives null.
        /// </summary>
        public TreeNode<object> GetTreeViewData(TreeItem viewItem) => _items.FirstOrDefault(pair => pair.Value == viewItem).Key;
        public bool IsExpanded(TreeNode<object> data) => _expanded.Contains(data);
        public bool IsExpanded(TreeItem item) => IsExpanded(GetTreeViewData(item));
        public void OnSelected(TreeItem item) => SelectedEvent.Invoke(item);
        public void AddChild(TreeNode<object> parent, TreeNode<object> child)
        {
            parent.Children.Add(child);
            RefreshTreeView();
        }
        public void RemoveChild(TreeNode<object> parent, TreeNode<object> child)
        {
            parent.Children.Remove(child);
            RefreshTreeView();
        }
        public void OnExpanded(TreeItem item)
        {
            _expanded.Add(GetTreeViewData(item));
            RefreshTreeView();
        }
        public void OnCollapsed(TreeItem item)
        {
            _expanded.Remove(GetTreeViewData(item));
            RefreshTreeView();
        }

        public void RefreshTreeView()
        {
            var shown = new HashSet<TreeNode<object>>();
            if (_dataSource != null)
                Show(_dataSource, 0, shown);
            // Copied to a list because the loop removes from the dictionary it reads.
            foreach (var node in _items.Keys.Except(shown).ToList())
            {
                Destroy(_items[node].gameObject);
                _items.Remove(node);
            }
        }

        void Show(TreeNode<object> node, int depth, HashSet<TreeNode<object>> shown)
        {
            shown.Add(node);
            // Depth 0 always uses RootTemplate; below it, a node with children gets NodeTemplate
            // and a childless one LeafTemplate.
            var template = depth == 0 ? RootTemplate : node.Children.Count > 0 ? NodeTemplate : LeafTemplate;
            var item = GetTreeViewItem(node);
            // An item from another template is replaced, so a leaf that gains a child through
            // AddChild is rebuilt from NodeTemplate and bound again.
            if (item && item.Source != template)
            {
                Destroy(item.gameObject);
                item = null;
            }
            if (!item)
            {
                item = Instantiate(template, Content);
                item.Source = template;
                item.gameObject.SetActive(true);
                _items[node] = item;
                // Raised after the item is registered, so listeners can call GetTreeViewData on
                // it.
                DataBindEvent.Invoke(item);
            }
            // Reset on every refresh: with Indent 20, depth 2 gives x = 40.
            item.transform.localPosition = new Vector3(depth * Indent, 0, 0);
            if (node.Children.Count > 0)
                item.GetComponent<Image>().sprite = IsExpanded(node) ? item.ExpandedSprite : item.CollapsedSprite;
            // Children of collapsed nodes are not visited, so the sweep destroys their items.
            if (IsExpanded(node))
                foreach (var child in node.Children)
                    Show(child, depth + 1, shown);
        }
    }
}
