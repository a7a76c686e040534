// Part of the stand-in for Unity's UnityEngine.Resources: builds a prefab ASSET from "<path>.prefab.json"
// (name, active, tag, text, components, fields, arrays, assets, refs, children), then wires every serialized
// GameObject/Component field to the first descendant of that name, or of the name "refs" gives for the field
// (breadth-first), adding the component or a
// blank child carrying it when missing. Array/List fields get "<field><i>" for each index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static partial class Resources
    {
        /// <summary>
        /// Unity loads a prefab from an asset built into the player and keeps every reference as it
        /// was stored, leaving unassigned ones null. This stub builds the prefab from JSON instead.
        /// It points every GameObject or component field at a descendant named after the field, and
        /// creates that descendant or component when it is missing, so fields Unity would leave
        /// null come back filled.
        /// </summary>
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        static GameObject LoadPrefab(string path)
        {
            string file = Path.Combine(Root, path) + ".prefab.json";
            if (!File.Exists(file))
            {
                // For a missing path, Unity's Resources.Load gives null without logging anything;
                // this stub also gives null, but logs a warning first.
                Debug.LogWarning("Resources: no prefab " + path + ".prefab.json");
                return null;
            }
            var node = JObject.Parse(File.ReadAllText(file));
            string defaultName = path.Substring(path.LastIndexOf('/') + 1);
            return BuildPrefab(node, defaultName, root => s_Cache[(path, typeof(GameObject))] = root);
        }

        // Builds the hierarchy of one node, hands the root to `built` (so a prefab may refer to itself), wires it.
        static GameObject BuildPrefab(JObject node, string defaultName, Action<GameObject> built)
        {
            var nodes = new Dictionary<GameObject, JObject>();
            var blanks = new HashSet<GameObject>();
            GameObject root = BuildNode(node, defaultName, nodes);
            built?.Invoke(root);
            var queue = new Queue<Transform>();
            queue.Enqueue(root.transform);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                nodes.TryGetValue(t.gameObject, out JObject own);
                foreach (Component c in t.gameObject.m_Components.ToArray())
                {
                    if (!(c is Transform) && !(blanks.Contains(c.gameObject) && RepeatsAncestor(c)))
                    {
                        Wire(c, own, blanks);
                    }
                }
                foreach (Transform child in t.m_Children)
                {
                    queue.Enqueue(child);
                }
            }
            return root;
        }

        static GameObject BuildNode(JObject node, string defaultName, Dictionary<GameObject, JObject> nodes)
        {
            string[] components = node["components"]?.ToObject<string[]>() ?? new string[0];
            var go = new GameObject((string)node["name"] ?? defaultName, false, components.Contains("UnityEngine.RectTransform"));
            nodes[go] = node;
            go.m_ActiveSelf = (bool?)node["active"] ?? true;
            if (node["tag"] != null)
            {
                go.tag = (string)node["tag"];
            }
            foreach (string typeName in components)
            {
                Type type = FindType(typeName);
                if (type == null || !typeof(Component).IsAssignableFrom(type))
                {
                    Debug.LogWarning("Resources: unknown component " + typeName + " on " + go.name);
                    continue;
                }
                if (go.GetComponent(type) == null || type == typeof(RectTransform))
                {
                    go.AddComponent(type);
                }
            }
            if (node["fields"] is JObject fields)
            {
                foreach (JProperty field in fields.Properties())
                {
                    SetPlainField(go, field.Name, field.Value);
                }
            }
            if (node["text"] != null)
            {
                SetText(go, (string)node["text"]);
            }
            if (node["children"] is JArray children)
            {
                foreach (JObject child in children.OfType<JObject>())
                {
                    GameObject childObject = BuildNode(child, "GameObject", nodes);
                    childObject.transform.SetParent(go.transform, false);
                }
            }
            return go;
        }

        static void SetPlainField(GameObject go, string key, JToken value)
        {
            int dot = key.LastIndexOf('.');
            string typeName = dot < 0 ? null : key.Substring(0, dot);
            string fieldName = key.Substring(dot + 1);
            foreach (Component c in go.m_Components)
            {
                if (typeName != null && c.GetType().Name != typeName)
                {
                    continue;
                }
                FieldInfo field = FindField(c.GetType(), fieldName);
                if (field == null)
                {
                    continue;
                }
                try
                {
                    object converted = field.FieldType.IsEnum && value.Type == JTokenType.String
                        ? Enum.Parse(field.FieldType, (string)value, true)
                        : value.ToObject(field.FieldType);
                    field.SetValue(c, converted);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Resources: field " + key + " on " + go.name + ": " + e.Message);
                }
                return;
            }
            Debug.LogWarning("Resources: no field " + key + " on " + go.name);
        }

        static FieldInfo FindField(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    return field;
                }
            }
            return null;
        }

        // The initial text of the object's text component (UI Text or TextMeshPro: a settable string "text").
        static void SetText(GameObject go, string text)
        {
            foreach (Component c in go.m_Components)
            {
                PropertyInfo property = c.GetType().GetProperty("text", BindingFlags.Instance | BindingFlags.Public);
                if (property != null && property.PropertyType == typeof(string) && property.CanWrite)
                {
                    property.SetValue(c, text);
                    return;
                }
            }
            Debug.LogWarning("Resources: no text component on " + go.name);
        }

        // A blank child made for a field whose type one of its parents already carries is not wired again, so a
        // type holding a field of its own type does not make children without end.
        static bool RepeatsAncestor(Component c)
        {
            for (Transform t = c.transform.parent; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent(c.GetType()) is Component same && same.GetType() == c.GetType())
                {
                    return true;
                }
            }
            return false;
        }

        static void Wire(Component component, JObject node, HashSet<GameObject> blanks)
        {
            var assets = node?["assets"] as JObject;
            var arrays = node?["arrays"] as JObject;
            var refs = node?["refs"] as JObject;
            foreach (FieldInfo field in Object.SerializedFields(component.GetType()))
            {
                Type type = field.FieldType;
                if (assets?[field.Name] != null)
                {
                    GameObject asset = assets[field.Name] is JObject inline
                        ? BuildPrefab(inline, field.Name, null)
                        : Load<GameObject>((string)assets[field.Name]);
                    field.SetValue(component, type == typeof(GameObject) ? asset : (object)asset?.GetComponent(type));
                    continue;
                }
                if (IsWired(type))
                {
                    field.SetValue(component, Descendant(component.transform, (string)refs?[field.Name] ?? field.Name, type, blanks));
                    continue;
                }
                Type element = type.IsArray ? type.GetElementType()
                    : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0]
                    : null;
                if (element == null || !IsWired(element))
                {
                    continue;
                }
                int length = (int?)arrays?[field.Name] ?? 0;
                IList list = type.IsArray ? Array.CreateInstance(element, length) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < length; i++)
                {
                    object item = Descendant(component.transform, field.Name + i, element, blanks);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                field.SetValue(component, list);
            }
        }

        static bool IsWired(Type type) => type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);

        // The first descendant (breadth-first) named `name`, as a GameObject or its component of `type`;
        // made when missing.
        static object Descendant(Transform owner, string name, Type type, HashSet<GameObject> blanks)
        {
            GameObject found = null;
            var queue = new Queue<Transform>(owner.m_Children);
            while (queue.Count > 0 && found == null)
            {
                Transform t = queue.Dequeue();
                if (t.name == name)
                {
                    found = t.gameObject;
                }
                foreach (Transform child in t.m_Children)
                {
                    queue.Enqueue(child);
                }
            }
            if (found == null)
            {
                // Unity never adds objects or components while loading a prefab. This stub creates
                // a blank child here and then adds the requested component to it.
                found = new GameObject(name, false, owner is RectTransform || type == typeof(RectTransform));
                found.transform.SetParent(owner, false);
                blanks.Add(found);
            }
            if (type == typeof(GameObject))
            {
                return found;
            }
            Component c = found.GetComponent(type);
            if (c == null)
            {
                Type concrete = Concrete(type);
                c = concrete == null ? null : found.AddComponent(concrete);
            }
            return c;
        }

        // An abstract component type (e.g. TMP_Text) is added as its nearest non-abstract subclass; an interface
        // field is left empty.
        static Type Concrete(Type type)
        {
            if (!type.IsAbstract)
            {
                return type;
            }
            if (type.IsInterface)
            {
                return null;
            }
            return type.Assembly.GetTypes()
                .Where(t => !t.IsAbstract && type.IsAssignableFrom(t))
                .OrderBy(Depth)
                .ThenBy(t => t.FullName, StringComparer.Ordinal)
                .FirstOrDefault();
        }

        static int Depth(Type type)
        {
            int depth = 0;
            for (Type t = type; t != null; t = t.BaseType)
            {
                depth++;
            }
            return depth;
        }

        static Type FindType(string fullName)
        {
            lock (s_Types)
            {
                if (s_Types.TryGetValue(fullName, out Type cached) && cached != null)
                {
                    return cached;
                }
                Type found = null;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    found = assembly.GetType(fullName, false);
                    if (found != null)
                    {
                        break;
                    }
                }
                s_Types[fullName] = found;
                return found;
            }
        }
    }
}
