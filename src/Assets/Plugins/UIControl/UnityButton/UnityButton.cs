/*
 * A button control whose setup wraps its Image and Selectable in helper objects, a factory
 * registered under UnityButton that builds or mounts it, and a skin suite that sets its normal
 * sprite. OnAwake must have run, through AddComponentAndInitialize, before the skin is applied,
 * since the skin goes through ImageControl.
 */
using Autofac;
using Common;
using Common._3dpControl;
using System;
using UICommon._3dpControl;
using UnityEngine;
using UnityEngine.UI;

namespace UnityButton
{
    public class UnityButton : Control
    {
        public ImageControl ImageControl { get; private set; }
        public ControlSelectable ControlSelectable { get; private set; }
        protected override void OnAwake()
        {
            // Each is null when the object lacks that component; Create supplies both, and Button
            // counts as a Selectable.
            ImageControl = new ImageControl { Image = GetComponent<Image>() };
            ControlSelectable = new ControlSelectable { Selectable = GetComponent<Selectable>() };
        }
    }

    public class ImageControl
    {
        internal Image Image;
        public Action<Sprite> OnSpritefinishLoad { get; set; }
        public void SetSprite(Sprite sprite)
        {
            Image.sprite = sprite;
            // Listeners hear of the sprite only after it is assigned, including a null sprite from
            // a failed load.
            OnSpritefinishLoad?.Invoke(sprite);
        }
    }

    public class ControlSelectable
    {
        internal Selectable Selectable;
        public Selectable.Transition TranstionType { get => Selectable.transition; set => Selectable.transition = value; }
    }

    [Register(typeof(IControlFactory), "UnityButton")]
    public class UnityButtonFactory : IControlFactory
    {
        public IControl Create() => Mount(new GameObject("UnityButton", typeof(Image), typeof(Button)));
        public IControl Mount(GameObject control) => control.AddComponentAndInitialize<UnityButton>();
    }

    public class ButtonSkinDefine
    {
        public string Normal { get; set; }
        public string Pressed { get; set; }
        public string Highlight { get; set; }
        public string Disable { get; set; }
    }

    public class UnityButtonSkinSuite : SkinSuiteBase
    {
        public ButtonSkinDefine ButtonSkinDefine { get; set; }
        protected override void OnApply(GameObject target)
        {
            // ButtonSkinDefine must be set first; the Normal name is looked up under
            // DefaultIdentifier.
            target.GetComponent<UnityButton>().ImageControl.SetSprite(ResourceLoader.GetSprite(DefaultIdentifier, ButtonSkinDefine.Normal));
        }
    }
}
