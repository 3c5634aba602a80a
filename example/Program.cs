// The start: does the host's part and prints what it sees.
using Autofac;
using Common;
using Common._3dpControl;
using OwnBuilt.UI;
using System;
using TreeControl;
using UICommon._3dpControl;
using UnityEngine.UI;

// Built on first access from the registered types; the IRuntime resolved below is one shared
// instance.
var container = DependencyInjection.Container;
var info = container.ResolveKeyed<IControlInfo>(TreeInfo.ControlType);
Console.WriteLine($"Catalog: {info.Type} {info.ControlName} ({info.Tooltip}), thumbnail {info.ThumbnailTexture?.name}");
// The cast to the concrete tree throws if the keyed factory returns another control.
var tree = (TreeControl.TreeControl)container.ResolveKeyed<IControlFactory>(TreeInfo.ControlType).Create();
container.ResolveKeyed<SkinSuiteBase>(typeof(TreeControl.TreeControl)).Apply(tree.gameObject);
var runtime = container.Resolve<IRuntime>();
runtime.Mode = RuntimeMode.RunMode;
// No engine loop runs, so Start is sent by hand to each component of the tree and its descendants.
tree.gameObject.BroadcastMessage("Start");
Console.WriteLine($"Run mode, templates shown: {tree.RootTemplate.gameObject.activeSelf}");
tree.SelectedEvent.AddListener(item => Console.WriteLine($"Selected {item.gameObject.name}"));
// Each bound item is renamed after its node's data, so the printout shows node names, not clone
// names.
tree.DataBindEvent.AddListener(item => item.gameObject.name = (string)tree.GetTreeViewData(item).Data);
TreeNode<object> root = new("Scene"), camera = new("Camera"), canvas = new("Canvas");
root.Children.AddRange(new[] { camera, canvas });
canvas.Children.Add(new TreeNode<object>("Button"));
tree.DataSource = root;
// An item exists only once its parent is expanded, so root goes first and canvas's item can then
// be looked up.
tree.OnExpanded(tree.GetTreeViewItem(root));
tree.OnExpanded(tree.GetTreeViewItem(canvas));
Show(root, 1);
tree.OnSelected(tree.GetTreeViewItem(canvas.Children[0]));
tree.AddChild(canvas, new TreeNode<object>("Text"));
tree.RemoveChild(root, camera);
Show(root, 1);
tree.OnCollapsed(tree.GetTreeViewItem(root));
Show(root, 1);
runtime.Mode = RuntimeMode.EditMode;
Console.WriteLine($"Edit mode, templates shown: {tree.RootTemplate.gameObject.activeSelf}");

void Show(TreeNode<object> node, int depth)
{
    // Nodes without an item, under a collapsed parent, end the recursion.
    var item = tree.GetTreeViewItem(node);
    if (item == null)
        return;
    Console.WriteLine($"{new string(' ', depth * 2)}{item.gameObject.name} x={item.transform.localPosition.x} icon {item.GetComponent<Image>().sprite?.name}");
    node.Children.ForEach(child => Show(child, depth + 1));
}
