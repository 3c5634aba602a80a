/*
 * Exercises the tree control resolved from the shared container: mounted children, catalog entry,
 * reaction to run mode, item creation, expansion, selection, edits, lookups and skinning. xUnit
 * makes a new class instance per test, so each test starts from a fresh tree bound to root with
 * children a and b, where a holds a1. Only root has an item until something is expanded. The
 * container and its single IRuntime are static, so mode changes persist between tests.
 */
using Autofac;
using Common;
using Common._3dpControl;
using OwnBuilt.UI;
using System;
using System.Collections.Generic;
using TreeControl;
using UICommon._3dpControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TreeControlTests
{
    static readonly IContainer Container = DependencyInjection.Container;
    readonly TreeControl.TreeControl _tree = (TreeControl.TreeControl)Container.ResolveKeyed<IControlFactory>(TreeInfo.ControlType).Create();
    readonly TreeNode<object> _root = new("root"), _a = new("a"), _b = new("b"), _a1 = new("a1");
    readonly List<string> _made = new();

    public TreeControlTests()
    {
        _root.Children.AddRange(new[] { _a, _b });
        _a.Children.Add(_a1);
        // Records each clone's name before renaming it after its node, so _made lists the
        // templates in creation order.
        _tree.DataBindEvent.AddListener(item => { _made.Add(item.gameObject.name); item.gameObject.name = (string)_tree.GetTreeViewData(item).Data; });
        _tree.DataSource = _root;
    }

    TreeItem Item(TreeNode<object> node) => _tree.GetTreeViewItem(node);
    void Expand(TreeNode<object> node) => _tree.OnExpanded(Item(node));

    [Fact]
    public void CreateMountsScrollviewIconsAndTemplates()
    {
        var t = _tree.transform;
        Assert.Same(t.Find("Scroll View").GetComponent<ScrollviewControl.ScrollviewControl>(), _tree.Scrollview);
        Assert.Equal(Selectable.Transition.None, t.Find("Expander/Collapsed").GetComponent<Button>().transition);
        Assert.Same(t.Find("LeafTemplate").GetComponent<ButtonControl.ButtonControl>(), _tree.LeafTemplate.Item);
        Assert.Same(t.Find("NodeTemplate").GetComponent<TreeItem>(), _tree.NodeTemplate.Template);
        // Mount is expected to reject a null object.
        Assert.Throws<ArgumentNullException>(() => new TreeFactory().Mount(null));
    }

    [Fact]
    public void CatalogEntryLoadsItsThumbnail()
    {
        var info = Container.ResolveKeyed<IControlInfo>(TreeInfo.ControlType);
        Assert.Equal(("TreeControl", "树", "树形控件", "Tree"), (info.Type, info.ControlName, info.Tooltip, info.Thumbnail));
        Assert.Equal("TreeControl", info.ThumbnailTexture.name);
        // A missing resource file loads as null.
        Assert.Null(ResourceLoader.GetThumbnail("Missing"));
    }

    [Fact]
    public void RunModeShowsTemplatesUntilDestroyed()
    {
        var runtime = Container.Resolve<IRuntime>();
        // Set first because the shared runtime may still be in RunMode from another test.
        runtime.Mode = RuntimeMode.EditMode;
        _tree.gameObject.BroadcastMessage("Start");
        Assert.False(_tree.LeafTemplate.gameObject.activeSelf);
        Expand(_root);
        Assert.True(Item(_b).gameObject.activeSelf);
        runtime.Mode = RuntimeMode.RunMode;
        Assert.Equal(new Color(1, 1, 1, 0), _tree.LeafTemplate.Item.GetComponent<Selectable>().colors.normalColor);
        UnityEngine.Object.Destroy(_tree.gameObject);
        runtime.Mode = RuntimeMode.EditMode;
        // Expects templates to stay as RunMode left them, since the destroyed tree no longer
        // reacts to mode changes.
        Assert.True(_tree.LeafTemplate.gameObject.activeSelf);
    }

    [Fact]
    public void BindMakesItemsFromTheirTemplatesAtTheirIndent()
    {
        Expand(_root);
        // The constructor made the root item; expanding adds a from NodeTemplate, as it has a
        // child, and b from LeafTemplate.
        Assert.Equal(new[] { "RootTemplate(Clone)", "NodeTemplate(Clone)", "LeafTemplate(Clone)" }, _made);
        // b sits at depth 1, so x = 1 × 20; after Indent 5 and a refresh, 5.
        Assert.Equal(20, Item(_b).transform.localPosition.x);
        _tree.Indent = 5;
        _tree.RefreshTreeView();
        Assert.Equal(5, Item(_b).transform.localPosition.x);
        Assert.Equal("b", Item(_b).gameObject.name);
    }

    [Fact]
    public void ExpandShowsChildrenAndCollapseHidesAllBelow()
    {
        Expand(_root);
        Expand(_a);
        var leaf = Item(_a1);
        Assert.True(_tree.IsExpanded(Item(_a)));
        // Collapsing root destroys a1's item, so the held reference tests false, but a stays
        // expanded and a1 returns when root reopens.
        _tree.OnCollapsed(Item(_root));
        Assert.False(leaf);
        Expand(_root);
        Assert.NotNull(Item(_a1));
    }

    [Fact]
    public void SelectRaisesSelectedEvent()
    {
        TreeItem selected = null;
        _tree.SelectedEvent.AddListener(item => selected = item);
        _tree.OnSelected(Item(_root));
        Assert.Same(Item(_root), selected);
    }

    [Fact]
    public void AddShowsTheChildAndRemoveTakesItsItems()
    {
        Expand(_root);
        _tree.AddChild(_b, new TreeNode<object>("c"));
        // b gains a child, so its item is rebuilt from NodeTemplate and bound again.
        Assert.Equal("NodeTemplate(Clone)", _made[^1]);
        Expand(_b);
        var leaf = Item(_b.Children[0]);
        _tree.RemoveChild(_root, _b);
        Assert.Equal(new[] { _a }, _root.Children);
        // Items of b and its child are destroyed because the refresh no longer reaches them.
        Assert.False(leaf);
    }

    [Fact]
    public void LookUpFindsItemsAndDataFromObjectsInside()
    {
        var label = new GameObject("Label");
        label.transform.SetParent(Item(_root).transform);
        Assert.Same(Item(_root), _tree.GetTreeViewItem(label));
        Assert.Same(_root, _tree.GetTreeViewData(label));
        // a has no item while root is collapsed.
        Assert.Null(Item(_a));
    }

    [Fact]
    public void SkinSetsExpanderIconsOnNewItemsAndBackground()
    {
        Container.ResolveKeyed<SkinSuiteBase>(typeof(TreeControl.TreeControl)).Apply(_tree.gameObject);
        Assert.Equal("BgImg", _tree.Scrollview.GetComponent<Image>().sprite.name);
        Expand(_root);
        // a has a child but is collapsed, so it shows the collapsed icon, then the expanded one.
        Assert.Equal("Collapsed", Item(_a).GetComponent<Image>().sprite.name);
        Expand(_a);
        Assert.Equal("Expanded", Item(_a).GetComponent<Image>().sprite.name);
    }
}
