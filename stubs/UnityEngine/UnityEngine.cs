// Stand-in for the Unity engine, the host of the plug-in: only the members the project calls, and no rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool _destroyed;
        public string name { get; set; }
        /// <summary>
        /// Destroy marks objects at once here, so they test false immediately; in Unity they stay
        /// true until destruction completes at the end of the frame.
        /// </summary>
        public static implicit operator bool(Object obj) => obj != null && !obj._destroyed;

        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var copy = Copy(original.gameObject, parent);
            copy.name += "(Clone)";
            return copy.GetComponent<T>();
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.SetParent(parent);
            foreach (var component in original.Components.Where(c => c is not Transform))
            {
                // Clones get no Awake call here, whereas Unity's Instantiate runs Awake on an
                // active clone.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.Components.Add(clone);
            }
            foreach (var child in original.transform.Children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            foreach (var child in obj.transform.Children.ToList())
                Destroy(child.gameObject);
            foreach (var component in obj.Components)
            {
                Send(component, "OnDestroy");
                component._destroyed = true;
            }
            obj.transform.SetParent(null);
            obj._destroyed = true;
        }

        internal static void Send(Component target, string message)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(target, null);
                    return;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (var type in components)
                AddComponent(type);
        }
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        /// <summary>
        /// Only sets the flag; Unity also changes activeInHierarchy and calls OnEnable or
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            Send(component, "Awake");
            return component;
        }
        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public void BroadcastMessage(string message)
        {
            foreach (var component in Components.ToList())
                Send(component, message);
            foreach (var child in transform.Children.ToList())
                child.gameObject.BroadcastMessage(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public void SetParent(Transform newParent)
        {
            parent?.Children.Remove(this);
            parent = newParent;
            newParent?.Children.Add(this);
        }
        public Transform Find(string path)
        {
            var found = this;
            foreach (var name in path.Split('/'))
                found = found?.Children.Find(child => child.gameObject.name == name);
            return found;
        }
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a);

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".png");
            // Checks for a .png beside the program and returns an empty object named after the
            // last path segment; Unity loads the asset from its Resources folders.
            return File.Exists(file) ? new T { name = Path.GetFileName(path) } : null;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        event Action<T0> Calls;
        public void AddListener(Action<T0> call) => Calls += call;
        public void Invoke(T0 arg) => Calls?.Invoke(arg);
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public record struct ColorBlock(Color normalColor, Color disabledColor);

    public class Selectable : EventSystems.UIBehaviour
    {
        public enum Transition { None, ColorTint }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; }
    }

    public class Button : Selectable
    {
    }

    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite { get; set; }
    }
}
