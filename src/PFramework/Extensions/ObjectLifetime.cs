// Tells whether the object a timer, event handler or click belongs to is gone, so the framework
// stops calling into destroyed pages and components.
using System;
using System.Reflection;
using PFramework.Page;

namespace PFramework.Extensions
{
    internal static class ObjectLifetime
    {
        /// <summary>
        /// True for a destroyed UnityEngine.Object and for a page that has been closed (a closed
        /// page is destroyed at the end of the frame). Anything else is never gone.
        /// </summary>
        public static bool IsGone(object owner)
        {
            if (owner is PageBase page && page.IsClosed)
            {
                return true;
            }

            return owner is UnityEngine.Object unityObject && unityObject == null;
        }

        /// <summary>
        /// The Unity object a delegate calls into: its target, or the `this` a lambda captured
        /// together with locals. Null for static methods and plain C# objects.
        /// </summary>
        public static UnityEngine.Object OwnerOf(Delegate callback)
        {
            object target = callback?.Target;
            if (target is UnityEngine.Object unityObject)
            {
                return unityObject;
            }

            if (target == null)
            {
                return null;
            }

            FieldInfo outerThis = target.GetType().GetField("<>4__this",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return outerThis?.GetValue(target) as UnityEngine.Object;
        }
    }
}
