/*
 * Registers under ScrollviewControl a factory that builds or mounts an image object as a scroll
 * view control, and a skin suite that sets its background sprite.
 */
using Autofac;
using Common;
using Common._3dpControl;
using UICommon._3dpControl;
using UnityEngine;
using UnityEngine.UI;

namespace ScrollviewControl
{
    public class ScrollviewControl : Control
    {
    }

    [Register(typeof(IControlFactory), "ScrollviewControl")]
    public class ScrollviewFactory : IControlFactory
    {
        public IControl Create() => Mount(new GameObject("Scroll View", typeof(Image)));
        public IControl Mount(GameObject control) => control.AddComponentAndInitialize<ScrollviewControl>();
    }

    public class ScrollviewSkinDefine
    {
        public string Background { get; set; }
    }

    public class ScrollviewSkinSuite : SkinSuiteBase
    {
        public ScrollviewSkinDefine ScrollviewSkinDefine { get; } = new ScrollviewSkinDefine();
        protected override void OnApply(GameObject target)
        {
            // Loads DefaultIdentifier/Background; the target must carry an Image, and a missing
            // resource leaves the sprite null.
            target.GetComponent<Image>().sprite = ResourceLoader.GetSprite(DefaultIdentifier, ScrollviewSkinDefine.Background);
        }
    }
}
