/*
 * Attaches a control and runs its OnAwake hook through Initialize, and gives skins one entry
 * point, Apply, which forwards to each subclass's OnApply; RegisterAsSkin applies another skin to
 * the same target.
 */
using Common._3dpControl;
using UnityEngine;

namespace UICommon._3dpControl
{
    public static class GameObjectExtensions
    {
        public static T AddComponentAndInitialize<T>(this GameObject gameObject) where T : Control
        {
            var control = gameObject.AddComponent<T>();
            control.Initialize();
            return control;
        }
    }

    public abstract class SkinSuiteBase
    {
        public virtual string DefaultIdentifier { get; set; }
        public void Apply(GameObject target) => OnApply(target);
        protected abstract void OnApply(GameObject target);
        protected void RegisterAsSkin(GameObject target, SkinSuiteBase skin) => skin.Apply(target);
    }
}
