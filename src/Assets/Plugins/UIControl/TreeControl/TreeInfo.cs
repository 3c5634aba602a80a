/*
 * Describes the tree control to the control catalog: its type key, thumbnail name and texture,
 * tooltip and display name.
 */
using Common;
using System;
using Autofac;
using UnityEngine;
using static Common.ControlCatalogAttribute;

namespace TreeControl
{
    [ControlCatalog(Type =CatalogType.UIRootControl,controlType =ControlCatalogAttribute.ControlType.StandardControl)]
    [Register(typeof(IControlInfo), TreeInfo.ControlType)]
    public class TreeInfo : IControlInfo
    {
        /// <summary>
        /// The same key is used in the Register attributes of TreeControl, TreeFactory and
        /// TreeInfo, so changing it here changes all three registrations.
        /// </summary>
        public const string ControlType = "TreeControl";
        public string Type => ControlType;
        public string Thumbnail => "Tree";
        /// <summary>
        /// GetThumbnail is called on every read of this property.
        /// </summary>
        public Texture2D ThumbnailTexture => ResourceLoader.GetThumbnail(Type);
        public string Tooltip => "树形控件";
        public string ControlName => "树";
    }
}
