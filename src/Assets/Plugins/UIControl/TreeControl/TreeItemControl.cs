/*
 * Wraps one item template of the tree. It mounts a ButtonControl on its own GameObject through the
 * factory keyed "ButtonControl", and holds the Tree's TreeItem template, which TreeControl assigns
 * after adding this component.
 */
using Autofac;
using Common._3dpControl;
using Newtonsoft.Json;
using OwnBuilt.UI;
using Tomato.Exceptions;
using UnityEngine;

namespace TreeControl
{
    /// <summary>
    /// tree树形元素的控件
    /// </summary>
    public class TreeItemControl : Control
    {
        public ButtonControl.ButtonControl Item { get; set; }
        /// <summary>
        /// 模板数据
        /// </summary>
        [JsonIgnore]
        public TreeItem Template { get; set; }

        void Awake()
        {
            // Awake forwards to OnAwake, so the mount can be reached from more than one path.
            this.OnAwake();
        }

        protected override void OnAwake()
        {
            // If Item is already set, a repeated call returns without mounting a second
            // ButtonControl.
            if (Item)
                return;

            Item = Mount(gameObject, "ButtonControl") as ButtonControl.ButtonControl;
        }

        private IControl Mount(GameObject controlTemplate, string controlName)
        {
            var factory = DependencyInjection.Container.ResolveKeyed<IControlFactory>(controlName);
            if (factory == null)
            {
                throw new NotFoundComponentException("controlFactory");
            }
            return factory.Mount(controlTemplate);
        }
    }
}
