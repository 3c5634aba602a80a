/*
 * Creates tree controls for the control system. Create builds the object with TreeCreator and then
 * mounts it. Mount wires an existing object: it turns the "Scroll View" child into a scrollview
 * control and the two Expander children into buttons, using factories looked up by key, then adds
 * TreeControl and gives it the scrollview.
 */
using Common._3dpControl;
using Tomato.Exceptions;
using Autofac;
using Newtonsoft.Json;
using OwnBuilt.UI;
using System;
using UICommon;
using UICommon._3dpControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common;
namespace TreeControl
{
    [Register(typeof(IControlFactory), TreeInfo.ControlType)]
    public class TreeFactory : IControlFactory
    {
        public IControl Create()
        {
            var control = new TreeCreator().Create();
            return Mount(control);
        }

        public IControl Mount(GameObject control)
        {
            if (control == null)
            {
                // A null object is rejected up front, before any child lookup.
                throw new ArgumentNullException("control");
            }
            var scrollviewTemplate = control.transform.Find("Scroll View").gameObject;
            var scrollview = Mount(scrollviewTemplate, "ScrollviewControl");
            // The buttons are mounted before TreeControl is added, because TreeIconControl looks
            // up UnityButton components on these children when it awakes.
            Mount(control.transform.Find("Expander/Expanded").gameObject, "UnityButton");
            Mount(control.transform.Find("Expander/Collapsed").gameObject, "UnityButton");
            var treeControl = control.AddComponentAndInitialize<TreeControl>();
            // The "as" cast yields null if the keyed factory returned some other control type.
            treeControl.Scrollview = scrollview as ScrollviewControl.ScrollviewControl;
            return treeControl;
        }

        /// <summary>
        /// 挂接控件
        /// </summary>
        /// <param name="controlTemplate"></param>
        /// <returns></returns>
        private IControl Mount(GameObject controlTemplate, string controlName)
        {
            // The key must match the name a factory was registered under, in the same way
            // TreeInfo.ControlType keys this factory.
            var factory = DependencyInjection.Container.ResolveKeyed<IControlFactory>(controlName);
            if (factory == null)
            {
                throw new NotFoundComponentException("controlFactory");
            }
            return factory.Mount(controlTemplate);
        }
    }
}
