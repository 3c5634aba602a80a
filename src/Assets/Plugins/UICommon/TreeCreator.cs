/*
 * Builds the tree's object hierarchy in code: a Tree component on a root object, a Scroll View
 * child that becomes the item container, an Expander holding Expanded and Collapsed image buttons,
 * and three template children for root, node and leaf items.
 */
using OwnBuilt.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UICommon
{
    public class TreeCreator
    {
        public GameObject Create()
        {
            var root = new GameObject("Tree");
            var tree = root.AddComponent<Tree>();
            tree.Content = Child(root, "Scroll View", typeof(Image)).transform;
            var expander = Child(root, "Expander");
            Child(expander, "Expanded", typeof(Image), typeof(Button));
            Child(expander, "Collapsed", typeof(Image), typeof(Button));
            tree.RootTemplate = Template(root, "RootTemplate");
            tree.NodeTemplate = Template(root, "NodeTemplate");
            tree.LeafTemplate = Template(root, "LeafTemplate");
            return root;
        }

        /// <summary>
        /// Each template carries TreeItem, Image and Button; its TreeItem is what the tree clones.
        /// </summary>
        static TreeItem Template(GameObject root, string name) => Child(root, name, typeof(TreeItem), typeof(Image), typeof(Button)).GetComponent<TreeItem>();

        static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var child = new GameObject(name, components);
            child.transform.SetParent(parent.transform);
            return child;
        }
    }
}
