/*
 * Adds extension methods to lists, dictionaries and sequences: last item, per-item loops that
 * catch exceptions, get-or-add, joining items to text, and simple search. They are declared in
 * System.Collections.Generic, so they are visible wherever that namespace is already imported.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace System.Collections.Generic
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// 获取列表最后一个数据
        /// </summary>
        /// <param name="list"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static T Last<T>(this IList<T> list)
        {
            
            // An empty list throws ArgumentOutOfRangeException instead of returning a default.
            if (list.Count > 0)
            {
                return list[list.Count - 1];
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }
        
        public static void ForEach<T>(this IEnumerable<T> list, Action<T> itemAction, Action<T, Exception> onException)
        {
            if (list != null)
            {
                foreach (var _item in list)
                {
                    // Each item runs in its own try block, so a throwing item goes to onException
                    // and the loop moves on; with no handler the exception is dropped.
                    try
                    {
                        itemAction?.Invoke(_item);
                    }
                    catch (Exception _exception)
                    {
                        onException?.Invoke(_item, _exception);
                    }
                }
            }
        }
        
        /// <summary>
        /// Works like ForEach but by index, and the handler receives the failing index instead of
        /// the item.
        /// </summary>
        public static void ForIndex<T>(this IList<T> list, Action<int, T> itemAction, Action<int, Exception> onException = null)
        {
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    try
                    {
                        itemAction?.Invoke(i, list[i]);
                    }
                    catch (Exception _exception)
                    {
                        onException?.Invoke(i, _exception);
                    }
                }
            }
        }
                
        public static TValue GetOrCreate<TKey, TValue>(this IDictionary<TKey ,TValue> dic, TKey key, Func<TValue> createValueFunc)
        {
            TValue value = default(TValue);

            // The factory runs only when the key is missing, and its result is stored, so later
            // calls with the same key return that same value.
            if (!dic.TryGetValue(key, out value))
            {
                value = createValueFunc.Invoke();
                dic.Add(key, value);
            }

            return value;
        }
        
        /// <summary>
        /// 默认用;分割
        /// </summary>
        /// <param name="list"></param>
        /// <param name="separator"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static string ForEachToString<T>(this IList<T> list, string separator = ";")
        {
            // This early return is required before the trim below: with nothing appended, the
            // removal would start at a negative position.
            if (list.Count == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();

            // Every item is followed by the separator, e.g. 1, 2, 3 with ';' builds 1;2;3; and the
            // trim leaves 1;2;3.
            foreach (var item in list)
            {
                sb.Append(item).ToString();
                sb.Append(separator);
            }

            // A null separator appends nothing, so zero characters are removed and the items are
            // simply joined.
            int separatorLength = separator == null ? 0 : separator.Length;
            return sb.Remove(sb.Length - separatorLength, separatorLength).ToString();
        }
        
        public static bool Contains<T>(this IEnumerable<T> ts,T item)
        {
            foreach (var element in ts)
            {
                // Uses each element's own Equals and stops at the first match.
                if (element.Equals(item))
                {
                    return true;
                }
            }
            return false;
        }

        public static T Find<T>(this IEnumerable<T> ts,Func<T,bool> func)
        {
            foreach (var element in ts)
            {
                if (func(element))
                {
                    return element;
                }
            }
            // When nothing matches this returns default(T), which for value types cannot be told
            // apart from an item equal to that default.
            return default(T);
        }

        public static ICollection<T> FindAll<T>(this IEnumerable<T> ts, Func<T, bool> func)
        {
            // Collects the matches into a new list in source order; it is empty when nothing
            // matches.
            List<T> list = new List<T>();
            foreach (var item in ts)
            {
                if (func(item))
                {
                    list.Add(item);
                }
            }
            return list;
        }
    } 

}//#endNameSpace
