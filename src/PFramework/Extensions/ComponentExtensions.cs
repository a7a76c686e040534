// The framework's extension methods on Unity types. They are declared in namespace UnityEngine
// because the game calls them wherever UnityEngine is imported (e.g. SimplePageTween imports
// nothing else).
using System;
using PFramework.Extensions;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// Shows or hides the component's GameObject.
        /// </summary>
        public static void SetActive(this Component component, bool active)
        {
            component.gameObject.SetActive(active);
        }

        /// <summary>
        /// Sets the component's transform localScale.
        /// </summary>
        public static void SetScale(this Component component, Vector3 scale)
        {
            component.transform.localScale = scale;
        }

        /// <summary>
        /// Runs action on each click of the button while owner exists. With a delay, clicks within
        /// `delay` seconds of the last one that ran are ignored (no double taps).
        /// </summary>
        public static void AddButtonClick(this Button button, Action action, Component owner, float delay = 0f)
        {
            float nextClick = float.MinValue;
            button.onClick.AddListener(() =>
            {
                if (owner is not null && ObjectLifetime.IsGone(owner))
                {
                    return;
                }

                if (Time.realtimeSinceStartup < nextClick)
                {
                    return;
                }

                nextClick = Time.realtimeSinceStartup + delay;
                action();
            });
        }
    }
}
