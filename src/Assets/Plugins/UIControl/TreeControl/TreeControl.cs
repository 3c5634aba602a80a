/*
 * Wraps a Tree component on the same GameObject as a tree control, passing its events, data
 * source, indent and item operations straight through to it. OnAwake finds the Tree, attaches item
 * controls to the RootTemplate, NodeTemplate and LeafTemplate children and links each one to the
 * Tree's matching template. It also attaches the icon control to the Expander child. When either
 * expander button finishes loading a sprite, that sprite is copied onto all three templates.
 * OnStart applies the current runtime mode and then follows mode changes, showing the templates
 * only in run mode. OnDestroy undoes both hookups.
 */
using Common;
using Common._3dpControl;
using Tomato.Exceptions;
using Autofac;
using ScrollviewControl;
using Newtonsoft.Json;
using OwnBuilt.UI;
using UnityEngine;
using UICommon._3dpControl;
using UnityButton;
namespace TreeControl
{
    [Register(typeof(IControl), TreeInfo.ControlType)]
    public class TreeControl : Control
    {
        /// <summary>
        /// Set only in OnAwake. Every forwarding member below reads it, so none of them work until
        /// OnAwake has run.
        /// </summary>
        Tree _tree;

        #region 对外属性
        /// <summary>
        /// Events and the scrollview are runtime references and are left out of JSON. The
        /// templates, icon and Indent are not marked, so they are serialized.
        /// </summary>
        [JsonIgnore]
        public Tree.ItemSelectedEvent SelectedEvent { get => _tree.SelectedEvent; }
        [JsonIgnore]
        public Tree.ItemDataBindEvent DataBindEvent { get => _tree.DataBindEvent; }
        [JsonIgnore]
        public ScrollviewControl.ScrollviewControl Scrollview { get; set; }
        public TreeItemControl RootTemplate { get; set; }
        public TreeItemControl NodeTemplate { get; set; }
        public TreeItemControl LeafTemplate { get; set; }
        public TreeIconControl TreeIcon { get; set; }
        /// <summary>
        /// Has no backing field here. The value lives on the Tree, so reading it before OnAwake
        /// fails.
        /// </summary>
        public int Indent { get { return _tree.Indent; } set { _tree.Indent = value; } }
        [JsonIgnore]
        public TreeNode<object> DataSource { get { return _tree.DataSource; } set { _tree.DataSource = value; } }
        #endregion

        protected override void OnAwake()
        {
            base.OnAwake();
            // Must run before the template lines, because each of them reads a template from
            // _tree.
            _tree = transform.GetComponent<Tree>();
            // transform.Find returns null when no child has that name, and .gameObject then
            // throws. So the prefab needs direct children named RootTemplate, NodeTemplate,
            // LeafTemplate and Expander.
            RootTemplate = transform.Find("RootTemplate").gameObject.AddComponentAndInitialize<TreeItemControl>();
            // Linking to the Tree's own template lets OnExpandedChanged and OnCollapsedChanged
            // reach the item templates the Tree uses.
            RootTemplate.Template = _tree.RootTemplate;
            NodeTemplate = transform.Find("NodeTemplate").gameObject.AddComponentAndInitialize<TreeItemControl>();
            NodeTemplate.Template = _tree.NodeTemplate;
            LeafTemplate = transform.Find("LeafTemplate").gameObject.AddComponentAndInitialize<TreeItemControl>();
            LeafTemplate.Template = _tree.LeafTemplate;
            TreeIcon = transform.Find("Expander").gameObject.AddComponentAndInitialize<TreeIconControl>();
            // Whenever the expanded or collapsed button's image loads a new sprite, these handlers
            // push that sprite to all three item templates.
            TreeIcon.Expanded.ImageControl.OnSpritefinishLoad = OnExpandedChanged;
            TreeIcon.Collapsed.ImageControl.OnSpritefinishLoad = OnCollapsedChanged;
        }
        protected override void OnStart()
        {
            base.OnStart();
            var runtime = DependencyInjection.Container.Resolve<IRuntime>();
            // Applied once with the current mode before subscribing, so the templates start in the
            // right visibility instead of waiting for the first mode change.
            OnRuntimeContextChanged(runtime.Mode);
            runtime.RuntimeContextChangedEvent += OnRuntimeContextChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the callbacks stops a later sprite load on the buttons from calling into
            // this destroyed control.
            TreeIcon.Expanded.ImageControl.OnSpritefinishLoad = null;
            TreeIcon.Collapsed.ImageControl.OnSpritefinishLoad = null;
            var runtime = DependencyInjection.Container.Resolve<IRuntime>();
            // The runtime service holds the delegate, so without this the next mode change would
            // call TemplateSetting on a destroyed object.
            runtime.RuntimeContextChangedEvent -= OnRuntimeContextChanged;
        }
        /// <summary>
        /// 自动收缩ICON改变消息
        /// </summary>
        /// <param name="sprite"></param>
        private void OnExpandedChanged(Sprite sprite)
        {
            // One sprite goes to root, node and leaf alike, so all item kinds show the same
            // expander icon.
            RootTemplate.Template.ExpandedSprite = sprite;
            NodeTemplate.Template.ExpandedSprite = sprite;
            LeafTemplate.Template.ExpandedSprite = sprite;
        }
        /// <summary>
        /// 自动展开ICON改变消息
        /// </summary>
        /// <param name="sprite"></param>
        private void OnCollapsedChanged(Sprite sprite)
        {
            RootTemplate.Template.CollapsedSprite = sprite;
            NodeTemplate.Template.CollapsedSprite = sprite;
            LeafTemplate.Template.CollapsedSprite = sprite;

        }

        #region 对外方法
        /// <summary>
        /// 获取树控件元素
        /// </summary>
        /// <param name="uiObj"></param>
        /// <returns></returns>
        public TreeItem GetTreeViewItem(GameObject uiObj)
        {
            // Each public method in this region forwards its arguments unchanged to the Tree and
            // returns its result.
            return _tree.GetTreeViewItem(uiObj);
        }
        /// <summary>
        /// 根据TreeNode获取tree的元素
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public TreeItem GetTreeViewItem(TreeNode<object> data)
        {
            return _tree.GetTreeViewItem(data);
        }
        /// <summary>
        /// 获取树当前元素绑定的数据
        /// </summary>
        /// <param name="uiObj"></param>
        /// <returns></returns>
        public TreeNode<object> GetTreeViewData(GameObject uiObj)
        {
            return _tree.GetTreeViewData(uiObj);
        }
        /// <summary>
        /// 获取树当前元素绑定的数据
        /// </summary>
        /// <param name="viewItem"></param>
        /// <returns></returns>
        public TreeNode<object> GetTreeViewData(TreeItem viewItem)
        {
            return _tree.GetTreeViewData(viewItem);
        }
        /// <summary>
        /// 添加一个子元素
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="child"></param>
        public void AddChild(TreeNode<object> parent,TreeNode<object> child)
        {
            _tree.AddChild(parent, child);
        }
        /// <summary>
        /// 移除一个子元素
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="child"></param>
        public void RemoveChild(TreeNode<object> parent, TreeNode<object> child)
        {
            _tree.RemoveChild(parent, child);
        }
        /// <summary>
        /// 获取是否展开
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool IsExpanded(TreeNode<object> data)
        {          
            return _tree.IsExpanded(data);
        }
        /// <summary>
        /// 获取是否展开
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool IsExpanded(TreeItem item)
        {
            return _tree.IsExpanded(item);
        }
        /// <summary>
        /// 展开
        /// </summary>
        /// <param name="item"></param>
        public void OnExpanded(TreeItem item)
        {
            _tree.OnExpanded(item);
        }
        /// <summary>
        /// 收缩
        /// </summary>
        /// <param name="item"></param>
        public void OnCollapsed(TreeItem item)
        {
            _tree.OnCollapsed(item);
        }
        /// <summary>
        /// 选中项
        /// </summary>
        /// <param name="item"></param>
        public void OnSelected(TreeItem item)
        {
            _tree.OnSelected(item);
        }
        /// <summary>
        /// 手动刷新
        /// </summary>
        public void RefreshTreeView()
        {
            _tree.RefreshTreeView();
        }
        #endregion

        private void OnRuntimeContextChanged(RuntimeMode mode)
        {
            //是否是运行态
            var isRunMode = mode == RuntimeMode.RunMode;
            TemplateSetting(isRunMode);
        }
        private void TemplateSetting(bool isShow)
        {
            // The three template objects are visible only in run mode and inactive in every other
            // mode.
            RootTemplate.gameObject.SetActive(isShow);
            NodeTemplate.gameObject.SetActive(isShow);
            LeafTemplate.gameObject.SetActive(isShow);

            if (isShow)
            {
                // GetComponent may find no Selectable on the button object. DefaultSetColor
                // handles that null.
                DefaultSetColor(RootTemplate.Item.GetComponent<UnityEngine.UI.Selectable>());
                DefaultSetColor(NodeTemplate.Item.GetComponent<UnityEngine.UI.Selectable>());
                DefaultSetColor(LeafTemplate.Item.GetComponent<UnityEngine.UI.Selectable>());
            }
        }

        private void DefaultSetColor(UnityEngine.UI.Selectable selectable)
        {
            // Unity's bool conversion treats both null and destroyed objects as false. With no
            // Selectable, nothing is changed.
            if (!selectable)
                return;
            // With ColorTint, the graphic's colour is multiplied by the state colour. White at
            // alpha 0 makes the item invisible in its normal and disabled states, while the
            // highlighted and pressed colours stay as they were.
            selectable.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
            // ColorBlock is a struct, so colors returns a copy. The copy is edited and then
            // assigned back, because changing a field of selectable.colors directly would not
            // compile.
            var ccb = selectable.colors;
            ccb.normalColor = new Color(1f, 1f, 1f, 0f);
            ccb.disabledColor = new Color(1f, 1f, 1f, 0f);
            selectable.colors = ccb;
        }
    }
}
