/*
 * Registers under ButtonControl a factory that creates an object with Image and Button, or takes a
 * given one, and attaches an initialized ButtonControl.
 */
using Autofac;
using Common._3dpControl;
using UICommon._3dpControl;
using UnityEngine;
using UnityEngine.UI;

namespace ButtonControl
{
    public class ButtonControl : Control
    {
    }

    [Register(typeof(IControlFactory), "ButtonControl")]
    public class ButtonFactory : IControlFactory
    {
        public IControl Create() => Mount(new GameObject("Button", typeof(Image), typeof(Button)));
        public IControl Mount(GameObject control) => control.AddComponentAndInitialize<ButtonControl>();
    }
}
