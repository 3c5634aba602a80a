/*
 * Finds the UnityButton components on the Expanded and Collapsed children and turns off their
 * Selectable transition. With no transition, the expander icons keep one look whether they are
 * normal, hovered or pressed.
 */
using Common._3dpControl;
using UnityButton;

namespace TreeControl
{
    /// <summary>
    /// Icon类 控件
    /// </summary>
    public class TreeIconControl : Control
    {
        public UnityButton.UnityButton Expanded { get; set; }
        public UnityButton.UnityButton Collapsed { get; set; }
        protected override void OnAwake()
        {
            base.OnAwake();
            Expanded = transform.Find("Expanded").GetComponent<UnityButton.UnityButton>();
            Expanded.ControlSelectable.TranstionType = UnityEngine.UI.Selectable.Transition.None;
            Collapsed = transform.Find("Collapsed").GetComponent<UnityButton.UnityButton>();
            Collapsed.ControlSelectable.TranstionType = UnityEngine.UI.Selectable.Transition.None;
        }
    }
}
