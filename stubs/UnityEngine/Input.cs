// Stand-in for the Unity engine's Input: there is no keyboard, mouse or touch screen here, so the mouse stays
// at (0, 0) and there are no touches. Also KeyCode and Touch. A mouse button is down only when a test clicks:
// Input.Click is the stand-in's own test hook, not a Unity API; the button goes down (and up) during the next
// frame that EngineLoop.Step runs, as a tap on the screen. Likewise a key is down only when Input.Press, the
// stand-in's own hook for the example's host, presses it: down from the next frame, held for that many frames.
using System;

namespace UnityEngine
{
    public static class Input
    {
        static int clickButton = -1;
        static int clickFrame = -1;
        static KeyCode pressedKey;
        static int pressFrame = -1;
        static int releaseFrame = -1;

        public static void Click(int button = 0)
        {
            clickButton = button;
            clickFrame = Time.frameCount + 1;
        }

        public static void Press(KeyCode key, int frames)
        {
            pressedKey = key;
            pressFrame = Time.frameCount + 1;
            releaseFrame = pressFrame + frames;
        }

        internal static void ResetClick()
        {
            clickButton = -1;
            clickFrame = -1;
            pressFrame = -1;
            releaseFrame = -1;
        }

        public static bool GetKey(KeyCode key)
        {
            return key == pressedKey && Time.frameCount >= pressFrame && Time.frameCount < releaseFrame;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == pressedKey && Time.frameCount == pressFrame;
        }

        public static bool GetMouseButton(int button)
        {
            return GetMouseButtonDown(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == clickButton && Time.frameCount == clickFrame;
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        // As in the engine, asking for a touch that isn't there throws.
        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        E = 101,
        F = 102,
        L = 108,
        N = 110
    }
}
