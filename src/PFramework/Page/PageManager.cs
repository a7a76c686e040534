// Opens pages from their prefabs onto the canvas of their layer and closes them. All canvases and
// the UI camera live under one root object, "UIRoot".
using System;
using System.Collections.Generic;
using System.Linq;
using PFramework.Event;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PFramework.Page
{
    public class PageManager
    {
        private static PageManager _instance;

        public static PageManager Instance => _instance ?? (_instance = new PageManager());

        private GameObject _root;
        private Camera _uiCamera;
        private readonly Dictionary<E_PageLayer, Canvas> _canvases = new Dictionary<E_PageLayer, Canvas>();
        private readonly List<PageBase> _pages = new List<PageBase>();

        /// <summary>
        /// The open pages, oldest first.
        /// </summary>
        public IEnumerable<PageBase> OpenPages
        {
            get
            {
                _pages.RemoveAll(page => page == null || page.IsClosed);
                return _pages.ToArray();
            }
        }

        public Camera UICamera
        {
            get
            {
                EnsureRoot();
                return _uiCamera;
            }
        }

        /// <summary>
        /// The canvas of a layer, "Canvas_<layer>" under UIRoot, made when first asked for.
        /// </summary>
        public Canvas GetCanvas(E_PageLayer layer)
        {
            EnsureRoot();
            if (_canvases.TryGetValue(layer, out var canvas) && canvas != null)
            {
                return canvas;
            }

            var canvasObject = new GameObject("Canvas_" + layer, typeof(RectTransform));
            canvasObject.transform.SetParent(_root.transform, false);
            canvas = canvasObject.AddComponent<Canvas>();
            _canvases[layer] = canvas;

            // The layers' canvases stay in layer order under the root, the camera first.
            foreach (var pair in _canvases.Where(pair => pair.Value != null).OrderBy(pair => pair.Key))
            {
                pair.Value.transform.SetAsLastSibling();
            }

            return canvas;
        }

        /// <summary>
        /// The open page opened from path, or null.
        /// </summary>
        public PageBase FindPage(string path)
        {
            return OpenPages.LastOrDefault(page => page.PagePath == path);
        }

        /// <summary>
        /// Closes every open page, newest first (before a scene loads).
        /// </summary>
        public void CloseAll()
        {
            foreach (var page in OpenPages.Reverse())
            {
                ClosePage(page, false);
            }
        }

        /// <summary>
        /// Opens the page prefab at path (a Resources path) on its layer's canvas: OnPageAwake,
        /// OnPageCreate(args), OnPageStart. A page of that path that is already open is moved to
        /// the front of its layer and gets OnPageCreate(args) again. Null when the prefab is
        /// missing or carries no page.
        /// </summary>
        internal PageBase OpenPage(string path, object[] args)
        {
            var arguments = new Arguments(args ?? new object[0]);
            var open = FindPage(path);
            if (open != null)
            {
                open.transform.SetAsLastSibling();
                open.gameObject.SetActive(true);
                Guard(() => open.InvokeCreate(arguments));
                return open;
            }

            var prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                PDebug.LogWarning("Page prefab not found: " + path);
                return null;
            }

            var prefabPage = prefab.GetComponent<PageBase>();
            if (prefabPage == null)
            {
                PDebug.LogWarning("Page prefab has no PageBase: " + path);
                return null;
            }

            var canvas = GetCanvas(prefabPage.pageLayer);
            var pageObject = Object.Instantiate(prefab, canvas.transform);
            pageObject.name = prefab.name;
            var page = pageObject.GetComponent<PageBase>();
            page.PagePath = path;
            _pages.Add(page);

            Guard(page.InvokeAwake);
            Guard(() => page.InvokeCreate(arguments));
            Guard(page.InvokeStart);
            return page;
        }

        internal void ClosePage(PageBase page)
        {
            ClosePage(page, true);
        }

        /// <summary>
        /// OnPageClose, OnPageDestroy, then the page object is hidden and destroyed; its events
        /// go with it. When a popup (Common layer or higher) closes, the page now on top gets
        /// OnPopupResume.
        /// </summary>
        private void ClosePage(PageBase page, bool resumeBelow)
        {
            if (page == null || page.IsClosed)
            {
                return;
            }

            _pages.Remove(page);
            Guard(page.InvokeClose);
            EventCenter.UnregisterOwner(page);
            page.gameObject.SetActive(false);
            Object.Destroy(page.gameObject);

            if (resumeBelow && page.pageLayer >= E_PageLayer.Common)
            {
                var top = OpenPages.LastOrDefault();
                if (top != null)
                {
                    Guard(top.InvokePopupResume);
                }
            }
        }

        /// <summary>
        /// A page step that throws is logged and the opening or closing goes on, as Unity does
        /// with its own messages.
        /// </summary>
        private static void Guard(Action step)
        {
            try
            {
                step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private void EnsureRoot()
        {
            if (_root != null)
            {
                return;
            }

            _root = new GameObject("UIRoot");
            Object.DontDestroyOnLoad(_root);
            _canvases.Clear();
            _pages.Clear();

            var cameraObject = new GameObject("UICamera");
            cameraObject.transform.SetParent(_root.transform, false);
            _uiCamera = cameraObject.AddComponent<Camera>();
        }
    }
}
