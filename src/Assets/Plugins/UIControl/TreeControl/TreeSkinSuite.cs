/*
 * Applies a tree skin by building three child skin suites and registering each on part of the
 * tree. The expanded and collapsed icons each get a button suite that sets only a normal image.
 * The "Scroll View" child gets a scrollview suite with the background image. Each child suite
 * reuses this suite's DefaultIdentifier. The target must carry a TreeControl whose OnAwake has
 * already set TreeIcon.
 */
using OwnBuilt.UI;
using UICommon._3dpControl;
using UnityButton;
using Autofac;
using UnityEngine.UI;
namespace TreeControl
{
    [Register(typeof(SkinSuiteBase), typeof(TreeControl))]
    public class TreeSkinSuite : SkinSuiteBase
    {
        public override string DefaultIdentifier { get; set; } = "30e8f793-3aef-4576-8652-8017b011316e";
        public TreeSkinDefine TreeSkinDefine { get; set; } = new TreeSkinDefine();
        protected override void OnApply(UnityEngine.GameObject target)
        {
            // A target without TreeControl yields null here, and the next tree.TreeIcon access
            // then throws.
            var tree = target.GetComponent<TreeControl>();
            var expandedSkin = new UnityButtonSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine()
                {
                    Normal = TreeSkinDefine.Expanded,Pressed=string.Empty,Highlight=string.Empty,Disable=string.Empty
                },
            };
            RegisterAsSkin(tree.TreeIcon.Expanded.gameObject, expandedSkin);
            var collapsedSkin = new UnityButtonSkinSuite()
            {
                DefaultIdentifier = DefaultIdentifier,
                ButtonSkinDefine = new ButtonSkinDefine()
                {
                    Normal = TreeSkinDefine.Collapsed,Pressed=string.Empty,Highlight=string.Empty,Disable=string.Empty
                }
            };
            RegisterAsSkin(tree.TreeIcon.Collapsed.gameObject, collapsedSkin);
            var scrollviewSkin = new ScrollviewControl.ScrollviewSkinSuite()
            {
                DefaultIdentifier=DefaultIdentifier,
                ScrollviewSkinDefine ={Background = TreeSkinDefine.BgImg },
            };
            // The child name must match the "Scroll View" child that TreeFactory mounts as the
            // scrollview.
            RegisterAsSkin(target.transform.Find("Scroll View").gameObject,scrollviewSkin);
        }
    }
}
