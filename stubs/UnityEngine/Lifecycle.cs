// Part of the stand-in for Unity's player loop: sends MonoBehaviour messages (found by reflection, private ones
// too) when objects become live, are activated, deactivated or destroyed. Every message is guarded: an exception
// is logged and the caller goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity runs a Start declared to return IEnumerator as a coroutine. In this stub, Send only
    /// invokes such a message and drops the enumerator it returns, so none of the method's body
    /// ever runs.
    /// </summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string message)
        {
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue((type, message), out MethodInfo found))
                {
                    return found;
                }
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                           BindingFlags.DeclaredOnly;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo method in t.GetMethods(flags))
                    {
                        if (method.Name != message)
                        {
                            continue;
                        }
                        ParameterInfo[] ps = method.GetParameters();
                        bool fits = message == "OnApplicationPause"
                            ? ps.Length == 1 && ps[0].ParameterType == typeof(bool)
                            : ps.Length == 0;
                        if (fits)
                        {
                            found = method;
                            break;
                        }
                    }
                    if (found != null)
                    {
                        break;
                    }
                }
                s_Methods[(type, message)] = found;
                return found;
            }
        }

        internal static bool Has(Behaviour behaviour, string message)
        {
            return behaviour is MonoBehaviour && Find(behaviour.GetType(), message) != null;
        }

        internal static void Send(Behaviour behaviour, string message, params object[] args)
        {
            if (!(behaviour is MonoBehaviour))
            {
                return;
            }
            MethodInfo method = Find(behaviour.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // A behaviour added to a live object: registered; Awake/OnEnable if its object is active.
        internal static void Attach(Behaviour behaviour)
        {
            EngineLoop.s_Behaviours.Add(behaviour);
            if (behaviour.gameObject.activeInHierarchy)
            {
                Wake(behaviour);
            }
        }

        static void Wake(Behaviour behaviour)
        {
            if (behaviour.m_Destroyed)
            {
                return;
            }
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Send(behaviour, "OnEnable");
            }
        }

        // Depth-first (parent before children) list of the objects in a hierarchy.
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            var stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.m_Children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t.m_Children[i]);
                }
            }
            return list;
        }

        // A hierarchy that has become live (Instantiate): register everything, then wake what is active.
        internal static void MakeLive(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            foreach (GameObject go in tree)
            {
                go.m_IsLive = true;
                EngineLoop.s_LiveObjects.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (c is Behaviour b)
                    {
                        EngineLoop.s_Behaviours.Add(b);
                    }
                }
            }
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
        }

        // The object went from inactive to active in the hierarchy: wake its active part.
        internal static void Activate(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                if (!go.activeInHierarchy || !go.m_IsLive)
                {
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Wake(b);
                    }
                }
            }
        }

        // The object went from active to inactive in the hierarchy: OnDisable for what was running; its
        // coroutines stop.
        internal static void Deactivate(GameObject root)
        {
            Deactivate(root.transform, true);
        }

        static void Deactivate(Transform t, bool isRoot)
        {
            GameObject go = t.gameObject;
            if (!isRoot && !go.m_ActiveSelf)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && b.m_Awoken && b.enabled)
                {
                    Send(b, "OnDisable");
                }
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                Deactivate(child, false);
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!go.m_IsLive)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                Activate(go);
            }
            else if (!now && wasActive)
            {
                Deactivate(go);
            }
        }

        internal static void DestroyBehaviour(Behaviour behaviour)
        {
            if (behaviour.m_Awoken)
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "OnDisable");
                }
                Send(behaviour, "OnDestroy");
            }
            if (behaviour is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            EngineLoop.s_Behaviours.Remove(behaviour);
        }

        internal static void DestroyGameObject(GameObject root)
        {
            List<GameObject> tree = Tree(root);
            if (root.m_IsLive && root.activeInHierarchy)
            {
                Deactivate(root);
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        if (b.m_Awoken)
                        {
                            Send(b, "OnDestroy");
                        }
                        if (b is MonoBehaviour mb)
                        {
                            mb.StopAllCoroutines();
                        }
                        EngineLoop.s_Behaviours.Remove(b);
                    }
                }
            }
            root.transform.m_Parent?.m_Children.Remove(root.transform);
            root.transform.m_Parent = null;
            foreach (GameObject go in tree)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
                if (go.m_IsLive)
                {
                    EngineLoop.s_LiveObjects.Remove(go);
                }
            }
        }
    }
}
