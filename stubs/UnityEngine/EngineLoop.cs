// Stand-in for Unity's player loop: one RunFrame is one frame of simulated time (Start, Update, coroutines,
// updaters, posted callbacks, LateUpdate, end-of-frame destroys, input reset). Install puts a
// SynchronizationContext on the loop thread so awaits resume inside RunFrame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const int FramesPerSecond = 30;
        public const float FrameTime = 1f / FramesPerSecond;

        internal static readonly List<GameObject> s_LiveObjects = new List<GameObject>();
        internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<Func<bool>> s_Updaters = new List<Func<bool>>();
        static readonly ConcurrentQueue<Action> s_Posts = new ConcurrentQueue<Action>();
        static LoopContext s_Context;

        public static void Install()
        {
            s_Context = new LoopContext(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(s_Context);
        }

        public static void AddUpdater(Func<bool> step)
        {
            lock (s_Updaters)
            {
                s_Updaters.Add(step);
            }
        }

        public static void Post(Action action)
        {
            s_Posts.Enqueue(action);
        }

        public static void RunFrame()
        {
            // Every frame lasts exactly 1/30 second here, whereas Unity's deltaTime follows the
            // measured length of each frame.
            Time.deltaTime = FrameTime;
            Time.frameCount++;
            // Worked out from the frame count, not summed frame by frame: a float sum drifts below
            // the frames, and after half a minute a timer's second took 31 frames.
            Time.time = (float)((double)Time.frameCount / FramesPerSecond);
            // Real time equals simulated time in this stub; in Unity realtimeSinceStartup follows
            // the wall clock regardless of frames.
            Time.realtimeSinceStartup = Time.time;

            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (!b.m_Started && Runs(b))
                {
                    b.m_Started = true;
                    Lifecycle.Send(b, "Start");
                }
            }
            SendToStarted("Update");

            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                c.Tick();
            }
            s_Coroutines.RemoveAll(c => c.m_Done);

            Func<bool>[] updaters;
            lock (s_Updaters)
            {
                updaters = s_Updaters.ToArray();
            }
            foreach (Func<bool> step in updaters)
            {
                bool more = false;
                Guard(() => more = step());
                if (!more)
                {
                    lock (s_Updaters)
                    {
                        s_Updaters.Remove(step);
                    }
                }
            }

            int posts = s_Posts.Count;
            for (int i = 0; i < posts && s_Posts.TryDequeue(out Action action); i++)
            {
                Guard(action);
            }

            SendToStarted("LateUpdate");

            Object[] destroys = s_PendingDestroy.ToArray();
            s_PendingDestroy.Clear();
            foreach (Object obj in destroys)
            {
                Guard(() => Object.DestroyImmediate(obj));
            }

            Input.EndFrame();
        }

        // Host: OnApplicationPause(paused) on every live behaviour.
        public static void SendApplicationPause(bool paused)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Awoken && !b.m_Destroyed)
                {
                    Lifecycle.Send(b, "OnApplicationPause", paused);
                }
            }
        }

        // Tests: destroys every live object and clears queues, updaters, time and input.
        public static void Reset()
        {
            foreach (GameObject root in GameObject.GetRootObjects())
            {
                Guard(() => Object.DestroyImmediate(root));
            }
            s_LiveObjects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            lock (s_Updaters)
            {
                s_Updaters.Clear();
            }
            while (s_Posts.TryDequeue(out _))
            {
            }
            Time.deltaTime = 0f;
            Time.time = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Input.Reset();
            Resources.ClearCache();
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!s_PendingDestroy.Contains(obj))
            {
                s_PendingDestroy.Add(obj);
            }
        }

        static bool Runs(Behaviour b)
        {
            return b.m_Awoken && !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        static void SendToStarted(string message)
        {
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b.m_Started && Runs(b) && Lifecycle.Has(b, message))
                {
                    Lifecycle.Send(b, message);
                }
            }
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        sealed class LoopContext : SynchronizationContext
        {
            readonly Thread m_Thread;

            public LoopContext(Thread thread)
            {
                m_Thread = thread;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                EngineLoop.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == m_Thread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    EngineLoop.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
