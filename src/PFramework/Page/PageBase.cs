// A page: the root component of a page prefab, opened and closed by PageManager
// (Peach.OpenPageAsync), which calls the On* steps below in order.
using System.Threading.Tasks;
using UniRx.Async;
using UnityEngine;

namespace PFramework.Page
{
    public class PageBase : MonoBehaviour
    {
        /// <summary>
        /// The layer (canvas) the page opens on; set by the prefab.
        /// </summary>
        public E_PageLayer pageLayer = E_PageLayer.Default;

        /// <summary>
        /// The prefab path the page was opened from (null for a page component that was not opened
        /// by PageManager).
        /// </summary>
        public string PagePath { get; internal set; }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Once, right after the page object is created (after Unity's Awake).
        /// </summary>
        protected virtual void OnPageAwake()
        {
        }

        /// <summary>
        /// With the arguments of the open call; again each time the open page is opened again.
        /// </summary>
        protected virtual void OnPageCreate(Arguments args)
        {
        }

        /// <summary>
        /// Once, after the first OnPageCreate.
        /// </summary>
        protected virtual void OnPageStart()
        {
        }

        /// <summary>
        /// When the page is closed, before OnPageDestroy.
        /// </summary>
        protected virtual void OnPageClose()
        {
        }

        /// <summary>
        /// Last, before the page object is destroyed.
        /// </summary>
        protected virtual void OnPageDestroy()
        {
        }

        /// <summary>
        /// When a popup (Common layer or higher) opened over this page closes and this page is
        /// again the top one.
        /// </summary>
        protected virtual void OnPopupResume()
        {
        }

        public void Close()
        {
            if (IsClosed)
            {
                return;
            }

            PageManager.Instance.ClosePage(this);
        }

        /// <summary>
        /// Completes after `seconds` of game time; never completes once the page is closed or
        /// destroyed, so the code after it does not run on a dead page.
        /// </summary>
        protected async UniTask Delay(float seconds)
        {
            var done = new TaskCompletionSource<bool>();
            FrameTimer.Start(seconds, 0f, 1, _ => done.TrySetResult(true), this);
            await done.Task;
        }

        internal void InvokeAwake()
        {
            OnPageAwake();
        }

        internal void InvokeCreate(Arguments args)
        {
            OnPageCreate(args);
        }

        internal void InvokeStart()
        {
            OnPageStart();
        }

        internal void InvokeClose()
        {
            IsClosed = true;
            try
            {
                OnPageClose();
            }
            finally
            {
                OnPageDestroy();
            }
        }

        internal void InvokePopupResume()
        {
            OnPopupResume();
        }
    }
}
