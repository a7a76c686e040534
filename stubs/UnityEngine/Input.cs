// Stand-in for Unity's UnityEngine.Input: keys and the mouse, fed by the host (PressKey, SetMouse).
// Down/up flags hold for the next frame and are cleared at its end by EngineLoop.RunFrame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static bool _mouseDown;
        static bool _mouseUp;

        public static Vector3 mousePosition { get; private set; }

        // Host: the key counts as pressed during the next frame.
        public static void PressKey(KeyCode key)
        {
            lock (_keysDown)
            {
                _keysDown.Add(key);
            }
        }

        // Host: the left button goes down (or up) at the given screen position, seen during the next frame.
        public static void SetMouse(bool down, Vector3 position)
        {
            mousePosition = position;
            if (down)
            {
                _mouseDown = true;
            }
            else
            {
                _mouseUp = true;
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            lock (_keysDown)
            {
                return _keysDown.Contains(key);
            }
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;

        public static bool GetMouseButtonUp(int button) => button == 0 && _mouseUp;

        internal static void EndFrame()
        {
            lock (_keysDown)
            {
                _keysDown.Clear();
            }
            _mouseDown = false;
            _mouseUp = false;
        }

        internal static void Reset()
        {
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }
}
