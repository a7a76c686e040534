// The event bus behind Peach.RegisterEvent / UnregisterEvent / PublishEvent, keyed by event name.
using System;
using System.Collections.Generic;
using PFramework.Extensions;
using UnityEngine;

namespace PFramework.Event
{
    internal static class EventCenter
    {
        private class Listener
        {
            public Action<EventArguments> handler;
            public object owner;
            public bool removed;
        }

        private static readonly Dictionary<string, List<Listener>> _listeners = new Dictionary<string, List<Listener>>();

        /// <summary>
        /// The owner is the object the handler belongs to: the one passed in, else the Unity object
        /// the handler calls into. A handler whose owner is gone is dropped. The same handler is
        /// registered once per event.
        /// </summary>
        public static void Register(string eventName, Action<EventArguments> handler, object owner)
        {
            if (string.IsNullOrEmpty(eventName) || handler == null)
            {
                return;
            }

            if (!_listeners.TryGetValue(eventName, out var list))
            {
                list = new List<Listener>();
                _listeners.Add(eventName, list);
            }

            foreach (var listener in list)
            {
                if (!listener.removed && listener.handler == handler)
                {
                    return;
                }
            }

            list.Add(new Listener { handler = handler, owner = owner ?? ObjectLifetime.OwnerOf(handler) });
        }

        public static void Unregister(string eventName, Action<EventArguments> handler)
        {
            if (eventName == null || !_listeners.TryGetValue(eventName, out var list))
            {
                return;
            }

            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].handler == handler)
                {
                    list[i].removed = true;
                    list.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Drops every handler owned by owner (a page being closed).
        /// </summary>
        public static void UnregisterOwner(object owner)
        {
            foreach (var list in _listeners.Values)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (ReferenceEquals(list[i].owner, owner))
                    {
                        list[i].removed = true;
                        list.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the handlers registered when publishing starts, in registration order; those
        /// unregistered meanwhile are skipped. A handler that throws is logged and the rest still
        /// run.
        /// </summary>
        public static void Publish(string eventName, object[] args)
        {
            if (eventName == null || !_listeners.TryGetValue(eventName, out var list) || list.Count == 0)
            {
                return;
            }

            var arguments = new EventArguments(eventName, args ?? new object[0]);
            foreach (var listener in list.ToArray())
            {
                if (listener.removed)
                {
                    continue;
                }

                if (listener.owner != null && ObjectLifetime.IsGone(listener.owner))
                {
                    listener.removed = true;
                    list.Remove(listener);
                    continue;
                }

                try
                {
                    listener.handler(arguments);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
