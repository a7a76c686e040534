using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using PFramework;
using PFramework.Page;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Does Unity's host part for the game: builds the start scene, runs the frame loop, and
    /// plays the renderer (screen) and the event system (click, key, swipe).
    /// </summary>
    public static class Host
    {
        public const int FramesPerSecond = EngineLoop.FramesPerSecond;

        /// <summary>
        /// The start scene: a GameObject with Main, whose Awake starts the game; loading the scene
        /// Main/Main opens the main page.
        /// </summary>
        public static void Start()
        {
            EngineLoop.Install();
            SceneManager.RegisterScene("Main/Main", () => Peach.OpenPageAsyncForget("Main/Prefabs/UIMain"));
            new GameObject("Main").AddComponent<Main>();
        }

        /// <summary>
        /// Runs frames for the given seconds; with realTime the frames are paced at about 30 a
        /// second so that server answers come in between them.
        /// </summary>
        public static void Wait(float seconds, bool realTime = true)
        {
            int frames = (int)Math.Round(seconds * FramesPerSecond);
            for (int i = 0; i < frames; i++)
            {
                EngineLoop.Install();
                EngineLoop.RunFrame();
                if (realTime)
                {
                    Thread.Sleep(1000 / FramesPerSecond);
                }
            }
        }

        static IEnumerable<Transform> PageRoots()
        {
            // Top layer first, so a click reaches the page that lies over the others.
            foreach (E_PageLayer layer in Enum.GetValues(typeof(E_PageLayer)).Cast<E_PageLayer>().Reverse())
            {
                Canvas canvas = PageManager.Instance.GetCanvas(layer);
                for (int i = canvas.transform.childCount - 1; i >= 0; i--)
                {
                    Transform page = canvas.transform.GetChild(i);
                    if (page.gameObject.activeInHierarchy)
                    {
                        yield return page;
                    }
                }
            }
        }

        static IEnumerable<(Transform trans, string path)> Walk(Transform root, string path)
        {
            yield return (root, path);
            for (int i = 0; i < root.childCount; i++)
            {
                Transform child = root.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    foreach (var item in Walk(child, path + "/" + child.name))
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the open pages' active objects as an indented tree, with each text and each
        /// button; objects with neither text nor button below them are left out.
        /// </summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            foreach (Transform page in PageRoots().Reverse())
            {
                Print(page, 0, sb);
            }
            return sb.ToString();
        }

        static bool Print(Transform trans, int depth, StringBuilder sb)
        {
            var own = new StringBuilder();
            own.Append(new string(' ', depth * 2)).Append(trans.name);
            TMP_Text tmp = trans.GetComponent<TMP_Text>();
            Text text = trans.GetComponent<Text>();
            string label = tmp != null ? tmp.text : text != null ? text.text : null;
            if (!string.IsNullOrEmpty(label))
            {
                own.Append(" \"").Append(label.Replace("\n", " ")).Append('"');
            }
            Button button = trans.GetComponent<Button>();
            if (button != null)
            {
                own.Append(button.interactable ? " [button]" : " [button, not interactable]");
            }
            var below = new StringBuilder();
            bool any = false;
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform child = trans.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    any |= Print(child, depth + 1, below);
                }
            }
            bool shown = depth == 0 || !string.IsNullOrEmpty(label) || button != null || any;
            if (shown)
            {
                sb.Append(own).Append('\n').Append(below);
            }
            return shown;
        }

        /// <summary>
        /// Pointer down, click and pointer up on the active Button whose object name, or the end
        /// of whose path, is the given name; NAME#N takes the N-th such button (from 1), for rows
        /// that share a name.
        /// </summary>
        public static bool Click(string name)
        {
            int skip = 0;
            int mark = name.LastIndexOf('#');
            if (mark > 0)
            {
                skip = int.Parse(name.Substring(mark + 1)) - 1;
                name = name.Substring(0, mark);
            }
            foreach (Transform page in PageRoots())
            {
                foreach (var (trans, path) in Walk(page, page.name))
                {
                    Button button = trans.GetComponent<Button>();
                    if (button == null || (trans.name != name && !path.EndsWith("/" + name)) || skip-- > 0)
                    {
                        continue;
                    }
                    var data = new PointerEventData(null);
                    foreach (var handler in trans.GetComponents<IPointerDownHandler>())
                    {
                        handler.OnPointerDown(data);
                    }
                    if (button.interactable)
                    {
                        button.onClick.Invoke();
                    }
                    else
                    {
                        Console.WriteLine($"{name} is not interactable");
                    }
                    foreach (var handler in trans.GetComponents<IPointerUpHandler>())
                    {
                        handler.OnPointerUp(data);
                    }
                    return true;
                }
            }
            Console.WriteLine($"no active button {name}");
            return false;
        }

        public static void Key(string key)
        {
            Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key, true));
        }

        /// <summary>
        /// A mouse drag across the screen, in the direction given.
        /// </summary>
        public static void Swipe(string direction)
        {
            Vector3 from = new Vector3(360, 640, 0);
            Vector3 by = direction == "up" ? new Vector3(0, 500, 0)
                : direction == "down" ? new Vector3(0, -500, 0)
                : new Vector3(-500, 0, 0);
            Input.SetMouse(true, from);
            Wait(1f / FramesPerSecond);
            Input.SetMouse(false, from + by);
        }

        public static void Pause(bool pause)
        {
            EngineLoop.SendApplicationPause(pause);
        }
    }
}
