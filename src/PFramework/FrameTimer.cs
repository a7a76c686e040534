// Timers of Peach.Interval / Peach.Delay and PageBase.Delay: each one steps on the frame loop
// against simulated time and ends with its owner.
using System;
using PFramework.Extensions;
using UnityEngine;

namespace PFramework
{
    internal static class FrameTimer
    {
        /// <summary>
        /// Calls action(tick) first `delay` seconds from now, then every `interval` seconds, `times`
        /// times in all (0 or less: until the owner is gone). tick counts the calls from 1. An owner
        /// that is gone ends the timer before its next call.
        /// </summary>
        public static void Start(float delay, float interval, int times, Action<int> action, object owner)
        {
            float next = Time.time + Math.Max(0f, delay);
            int tick = 0;
            EngineLoop.AddUpdater(() =>
            {
                // The small margin keeps the rounding of the frame time (30 / 30) on the frame that
                // reaches the due time.
                while (Time.time + 1e-4f >= next)
                {
                    if (owner != null && ObjectLifetime.IsGone(owner))
                    {
                        return false;
                    }

                    tick++;
                    try
                    {
                        action(tick);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }

                    if (times > 0 && tick >= times)
                    {
                        return false;
                    }

                    if (interval <= 0f)
                    {
                        // No interval: once a frame.
                        next = Time.time;
                        break;
                    }

                    next += interval;
                }

                return owner == null || !ObjectLifetime.IsGone(owner);
            });
        }
    }
}
