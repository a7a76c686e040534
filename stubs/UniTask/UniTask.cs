// Stand-in for UniTask's UniRx.Async.UniTask / UniTask<T>: task-like types backed by a Task, usable as the return
// type of async methods. Awaiting resumes through the SynchronizationContext that EngineLoop.Install put on the
// frame loop thread; exceptions reach the awaiter. Delay, DelayFrame and WaitUntil wait on the frame loop
// (EngineLoop updaters) in simulated time.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using UnityEngine;

namespace UniRx.Async
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        private readonly Task _task;

        public UniTask(Task task)
        {
            _task = task;
        }

        private Task Task => _task ?? System.Threading.Tasks.Task.CompletedTask;

        public TaskAwaiter GetAwaiter()
        {
            return Task.GetAwaiter();
        }

        /// <summary>Completes once the given milliseconds of simulated time have passed after this frame.</summary>
        public static UniTask Delay(int millisecondsDelay)
        {
            int startFrame = Time.frameCount;
            float seconds = millisecondsDelay / 1000f;
            float elapsed = 0f;
            return Until(() =>
            {
                if (Time.frameCount != startFrame)
                {
                    elapsed += Time.deltaTime;
                }
                return elapsed >= seconds - 1e-4f;
            });
        }

        /// <summary>Completes in the frame delayFrameCount frames after this one.</summary>
        public static UniTask DelayFrame(int delayFrameCount, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update)
        {
            int startFrame = Time.frameCount;
            return Until(() => Time.frameCount - startFrame >= delayFrameCount);
        }

        /// <summary>Completes in the first frame step where the predicate is true; its exception faults the task.</summary>
        public static UniTask WaitUntil(Func<bool> predicate)
        {
            return Until(predicate);
        }

        private static UniTask Until(Func<bool> done)
        {
            var source = new TaskCompletionSource<bool>();
            EngineLoop.AddUpdater(() =>
            {
                bool finished;
                try
                {
                    finished = done();
                }
                catch (Exception e)
                {
                    source.SetException(e);
                    return false;
                }
                if (finished)
                {
                    source.SetResult(true);
                }
                return !finished;
            });
            return new UniTask(source.Task);
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        private readonly Task<T> _task;

        public UniTask(Task<T> task)
        {
            _task = task;
        }

        private Task<T> Task => _task ?? System.Threading.Tasks.Task.FromResult(default(T));

        public TaskAwaiter<T> GetAwaiter()
        {
            return Task.GetAwaiter();
        }
    }
}
