using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the host's part (Unity's) and nothing else: loads the main scene and its assets (MainScene),
/// adds the Game component (Game.Awake, then Start in the first frame) and steps frames with the engine
/// stand-in's frame driver. Each argument is a tap on the object at that path under the UI camera (e.g.
/// panelMainMenu/containerButtons/button1), delivered as NGUI delivers it: the touch reaches the screen
/// (Input), and on its release the object's scripts get OnClick; then three seconds of frames pass. After the start and
/// after each tap it prints what the screen shows: the text of each active label under the UI camera,
/// with its path. A path that names no button is reported, and the run goes on. On this desktop host the
/// run's controls are keys (D attacks, and charges while held; A blocks): an argument key:D holds that key
/// for most of the frames after it.
/// </summary>
public static class Program
{
    const int FramesAfter = 180;
    // A key is held for two and a half of those three seconds: long enough for a swing and then a charge.
    const int HoldFrames = 150;

    public static void Main(string[] taps)
    {
        MainScene.LoadAssets();
        MainScene.Load();
        new GameObject("Game").AddComponent<Game>();
        Show("start");
        foreach (string path in taps)
        {
            KeyCode key;
            if (path.StartsWith("key:") && Enum.TryParse(path.Substring(4), out key))
            {
                Input.Press(key, HoldFrames);
                Show(path);
                continue;
            }
            Transform target = Game.UI.uiCamera.transform.Find(path);
            if (target == null || !target.gameObject.activeInHierarchy)
            {
                Console.WriteLine("no button at " + path);
                continue;
            }
            if (!Tap(target.gameObject))
            {
                Console.WriteLine("no button at " + path + " (the tap reaches only the screen)");
            }
            Show("tap " + path);
        }
    }

    // The touch, down and up in the next frame's Input; then, as NGUI sends it on the release, OnClick to
    // the object's scripts that have it; true if any has. An exception is logged, as the engine logs it.
    static bool Tap(GameObject target)
    {
        Input.Click();
        EngineLoop.Step();
        bool button = false;
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo onClick = script.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (onClick != null)
            {
                button = true;
                try
                {
                    onClick.Invoke(script, null);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine("Exception: " + e.InnerException);
                }
            }
        }
        return button;
    }

    // Steps the frames, then prints each active label's path under the UI camera and its text (empty ones
    // show nothing and are left out).
    static void Show(string title)
    {
        for (int i = 0; i < FramesAfter; i++)
        {
            EngineLoop.Step();
        }
        Console.WriteLine("== " + title);
        Transform camera = Game.UI.uiCamera.transform;
        foreach (UILabel label in camera.GetComponentsInChildren<UILabel>())
        {
            if (!string.IsNullOrEmpty(label.text))
            {
                string path = label.name;
                for (Transform t = label.transform.parent; t != camera; t = t.parent)
                {
                    path = t.name + "/" + path;
                }
                Console.WriteLine(path + ": " + label.text.Replace("\n", " | "));
            }
        }
    }
}
