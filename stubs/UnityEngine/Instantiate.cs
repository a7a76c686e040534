// Part of the stand-in for Unity's UnityEngine.Object: Instantiate. Clones a hierarchy (objects, components and
// their serialized fields), points every reference into the original hierarchy at the matching clone, and makes
// the clone live (Awake/OnEnable at once, Start on the next frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public partial class Object
    {
        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return Clone(original, parent, instantiateInWorldSpace, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, false, (position, rotation));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, false, (position, rotation));
        }

        static T Clone<T>(T original, Transform parent, bool worldSpace, (Vector3, Quaternion)? placement) where T : Object
        {
            if (original is null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopySerializedFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopySerializedFields(pair.Key, pair.Value, map);
                }
            }
            clone.name = source.name + "(Clone)";
            if (parent != null)
            {
                clone.transform.SetParent(parent, worldSpace);
            }
            if (placement.HasValue)
            {
                clone.transform.position = placement.Value.Item1;
                clone.transform.rotation = placement.Value.Item2;
            }
            if (parent == null || parent.gameObject.m_IsLive)
            {
                Lifecycle.MakeLive(clone);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name, false, source.transform is RectTransform);
            clone.tag = source.tag;
            clone.m_ActiveSelf = source.m_ActiveSelf;
            clone.transform.CopyFrom(source.transform);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = clone;
                clone.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.m_Parent = clone.transform;
                clone.transform.m_Children.Add(childClone.transform);
            }
            return clone;
        }

        // The fields Unity serializes: public or [SerializeField] (also `[field: SerializeField]` on an auto-property),
        // not static, readonly or [NonSerialized].
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    bool marked = field.IsDefined(typeof(SerializeField));
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) ||
                        (field.IsDefined(typeof(CompilerGeneratedAttribute)) && !marked))
                    {
                        continue;
                    }
                    if (field.IsPublic || marked)
                    {
                        yield return field;
                    }
                }
            }
        }

        static void CopySerializedFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo field in SerializedFields(from.GetType()))
            {
                if (TryCopy(field.GetValue(from), field.FieldType, map, depth, out object value))
                {
                    field.SetValue(to, value);
                }
            }
        }

        // False when Unity would not serialize the value (the clone keeps what its constructor made).
        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null)
            {
                // A null array or list stays null in the clone, and a null field of a
                // [Serializable] class type keeps whatever the clone's constructor set; Unity's
                // serializer leaves neither null, giving an empty collection or a new instance.
                return typeof(Object).IsAssignableFrom(type) || type.IsArray || IsList(type);
            }
            if (value is Object obj)
            {
                if (map.TryGetValue(obj, out Object mapped))
                {
                    result = mapped;
                }
                return true;
            }
            Type valueType = value.GetType();
            // Every struct is copied whole here, private fields included; Unity copies a custom
            // struct only when it is marked [Serializable], and then only its serialized fields.
            if (valueType.IsPrimitive || valueType.IsEnum || value is string || valueType.IsValueType)
            {
                return true;
            }
            if (depth > 10 || value is Delegate)
            {
                return false;
            }
            if (value is Array array)
            {
                Type elementType = valueType.GetElementType();
                Array copy = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    if (TryCopy(array.GetValue(i), elementType, map, depth + 1, out object element))
                    {
                        copy.SetValue(element, i);
                    }
                }
                result = copy;
                return true;
            }
            if (IsList(valueType))
            {
                // List elements are copied even when they are themselves lists or arrays; Unity
                // does not serialize such nested collections.
                Type elementType = valueType.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(valueType);
                foreach (object item in (IList)value)
                {
                    TryCopy(item, elementType, map, depth + 1, out object element);
                    copy.Add(element);
                }
                result = copy;
                return true;
            }
            if (valueType.IsDefined(typeof(SerializableAttribute), false) && !typeof(Events.UnityEventBase).IsAssignableFrom(valueType))
            {
                // The copy takes the value's runtime type; Unity's serializer, without
                // [SerializeReference], rebuilds the field as its declared type and drops any
                // subclass.
                object copy = valueType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(valueType, true)
                    : RuntimeHelpers.GetUninitializedObject(valueType);
                CopySerializedFields(value, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }

        static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
    }
}
