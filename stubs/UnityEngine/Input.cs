// Stand-in for Unity's Input (plain: fed by the host through PressKey/SetMouse/MoveMouse/SetTouches;
// each queued mouse event takes effect on its own frame).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public int fingerId;
    }

    public static class Input
    {
        struct MouseEvent { public int button; public bool down; public bool move; public Vector3 position; }

        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static readonly Queue<MouseEvent> mouseQueue = new Queue<MouseEvent>();
        static readonly bool[] held = new bool[3], pressed = new bool[3], released = new bool[3];
        static Touch[] touches = new Touch[0], pendingTouches;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && pressed[button]; }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && released[button]; }

        /// <summary>Host API: GetKeyDown (and GetKey) true during the next frame only.</summary>
        public static void PressKey(KeyCode key) { lock (pendingKeys) pendingKeys.Add(key); }
        /// <summary>Host API: press or release a mouse button at a position (takes effect on a frame of its own).</summary>
        public static void SetMouse(int button, bool down, Vector3 position)
        {
            lock (mouseQueue) mouseQueue.Enqueue(new MouseEvent { button = button, down = down, position = position });
        }
        /// <summary>Host API: move the mouse (takes effect on a frame of its own).</summary>
        public static void MoveMouse(Vector3 position)
        {
            lock (mouseQueue) mouseQueue.Enqueue(new MouseEvent { move = true, position = position });
        }
        /// <summary>Host API: the touches reported from the next frame on (none: touchCount 0).</summary>

        internal static void BeginFrame()
        {
            lock (pendingKeys) { keysDown.Clear(); keysDown.UnionWith(pendingKeys); pendingKeys.Clear(); }
            for (int i = 0; i < 3; i++) pressed[i] = released[i] = false;
            lock (mouseQueue)
            {
                if (mouseQueue.Count > 0)
                {
                    var e = mouseQueue.Dequeue();
                    mousePosition = e.position;
                    if (!e.move && e.button >= 0 && e.button < 3 && held[e.button] != e.down)
                    {
                        held[e.button] = e.down;
                        if (e.down) pressed[e.button] = true; else released[e.button] = true;
                    }
                }
            }
            if (pendingTouches != null) { touches = pendingTouches; pendingTouches = null; }
        }

        internal static void ResetState()
        {
            lock (pendingKeys) { pendingKeys.Clear(); keysDown.Clear(); }
            lock (mouseQueue) mouseQueue.Clear();
            for (int i = 0; i < 3; i++) held[i] = pressed[i] = released[i] = false;
            touches = new Touch[0]; pendingTouches = null; mousePosition = Vector3.zero;
        }
    }
}
