/*
 * Declares the metadata a catalog entry exposes, a loader that builds resource paths for
 * thumbnails and sprites, and the shared runtime mode. Assigning Runtime.Mode stores the value and
 * then notifies subscribers of RuntimeContextChangedEvent at once.
 */
using System;
using UnityEngine;

namespace Common
{
    public interface IControlInfo
    {
        string Type { get; }
        string Thumbnail { get; }
        Texture2D ThumbnailTexture { get; }
        string Tooltip { get; }
        string ControlName { get; }
    }

    public class ControlCatalogAttribute : Attribute
    {
        public enum CatalogType { UIRootControl }
        public enum ControlType { StandardControl }
        public CatalogType Type;
        public ControlType controlType;
    }

    public static class ResourceLoader
    {
        public static Texture2D GetThumbnail(string name) => Resources.Load<Texture2D>("Thumbnail/" + name);
        /// <summary>
        /// Joins identifier and name with a slash, so ("Skin", "Expanded") loads "Skin/Expanded".
        /// </summary>
        public static Sprite GetSprite(string identifier, string name) => Resources.Load<Sprite>(identifier + "/" + name);
    }

    public enum RuntimeMode { EditMode, RunMode }

    public interface IRuntime
    {
        RuntimeMode Mode { get; set; }
        event Action<RuntimeMode> RuntimeContextChangedEvent;
    }

    public class Runtime : IRuntime
    {
        RuntimeMode _mode;
        public event Action<RuntimeMode> RuntimeContextChangedEvent;
        /// <summary>
        /// The event fires on every assignment, even when the mode is unchanged.
        /// </summary>
        public RuntimeMode Mode { get => _mode; set { _mode = value; RuntimeContextChangedEvent?.Invoke(value); } }
    }
}
