using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

// Tests reset the engine and the game's statics, so they must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as the host does: the main scene's objects and prefabs (MainScene, the example's),
/// then the Game component (its Awake builds every manager and the current player), then one frame so
/// Start runs. Each Boot gets a fresh engine, fresh statics and a fresh temp folder.
/// </summary>
public static class TestGame
{
    public static string Folder { get; private set; }

    /// <summary>Where ServerManager reads time.txt and settings.xml (GAME_SERVER_ADDRESS points here).</summary>
    public static string ServerFolder
    {
        get { return Path.Combine(Folder, "Server"); }
    }

    /// <summary>
    /// Fresh engine, statics and folders; the host's prefabs (MainScene, example/), then setup (e.g.
    /// WriteServer, save files); then the scene, the Game component (Awake) and one frame (Start).
    /// </summary>
    public static Game Boot(Action setup = null)
    {
        EngineLoop.Reset();
        ResetStatics();
        if (Folder != null && Directory.Exists(Folder))
        {
            Directory.Delete(Folder, true);
        }
        Folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Folder);
        Application.persistentDataPath = Folder;
        Application.dataPath = Folder;
        Environment.SetEnvironmentVariable("GAME_SERVER_ADDRESS", ServerFolder);
        MainScene.LoadAssets();
        if (setup != null)
        {
            setup();
        }
        MainScene.Load();

        Game game = null;
        Do(() => game = new GameObject("Game").AddComponent<Game>());
        Step();
        return game;
    }

    public static void Step(int frames = 1, float dt = 1f / 60f)
    {
        for (int i = 0; i < frames; i++)
        {
            Do(() => EngineLoop.Step(dt));
        }
    }

    /// <summary>
    /// Runs engine work or a host's call (a tap...) with the console's error stream captured (and
    /// still shown): an exception that the engine caught and logged (in Awake, Start, Update, a
    /// coroutine...) fails the test.
    /// </summary>
    public static void Do(Action run)
    {
        string log = Capture(run, true);
        Assert.False(log.Contains("Exception: "), log);
    }

    /// <summary>What the game logs (Debug.Log, Application.OpenURL...) while run runs.</summary>
    public static string Logged(Action run)
    {
        return Capture(run, false);
    }

    // What run writes to the console's error or output stream, which still shows it.
    static string Capture(Action run, bool error)
    {
        TextWriter was = error ? Console.Error : Console.Out;
        StringWriter log = new StringWriter();
        if (error) Console.SetError(log); else Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            if (error) Console.SetError(was); else Console.SetOut(was);
            was.Write(log);
        }
        return log.ToString();
    }

    public static PlayerManager PM
    {
        get { return Game.PlayerM; }
    }

    public static PlayerDef Player
    {
        get { return Game.PlayerM.CurPlayer; }
    }

    /// <summary>Opens the player panel on a tab, as the tab buttons do.</summary>
    public static void ShowTab(E.PlayerTabs tab)
    {
        using (Context ctx = Context.Get())
        {
            ctx["Tab"] = (int)tab;
            Do(() => Game.UI.ShowPanel(UIManager.Panels.Player, ctx));
        }
    }

    /// <summary>A tap on the button at path under root (or on root itself), as Do runs it.</summary>
    public static void Click(UnityEngine.Object root, string path = null)
    {
        Do((path == null && root is ButtonNGUI button ? button : Find<ButtonNGUI>(path, root)).OnClick);
    }

    /// <summary>The player's yes on the newest confirmation.</summary>
    public static void Confirm()
    {
        Click(Popup("Confirmation"), "containerBG/buttonYes");
    }

    /// <summary>A Unity message sent by the test itself (OnTriggerEnter2D... where it places no overlap), or another private method.</summary>
    public static void Send(Component to, string message, params object[] args)
    {
        to.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(to, args);
    }

    // The object at path under root (a component's or a game object's; the UI camera when null), or root.
    static Transform At(UnityEngine.Object root, string path)
    {
        Transform t = root == null ? Game.UI.uiCamera.transform : root is GameObject go ? go.transform : ((Component)root).transform;
        return path == null ? t : t.Find(path);
    }

    /// <summary>The component at path under root (root itself when path is null; the UI camera when root is null).</summary>
    public static T Find<T>(string path, UnityEngine.Object root = null)
    {
        return At(root, path).GetComponent<T>();
    }

    /// <summary>A label's text under root.</summary>
    public static string Text(UnityEngine.Object root, string path)
    {
        return Find<UILabel>(path, root).text;
    }

    /// <summary>Whether the object at path under root is active itself.</summary>
    public static bool Active(UnityEngine.Object root, string path)
    {
        return At(root, path).gameObject.activeSelf;
    }

    /// <summary>The popup of that E.PopupList name (a child of the UI camera) opened last, or null.</summary>
    public static GameObject Popup(string name)
    {
        return Game.UI.uiCamera.transform.Cast<Transform>().LastOrDefault(t => t.name == "popup" + name)?.gameObject;
    }

    /// <summary>How many popups of that E.PopupList name are open.</summary>
    public static int Popups(string name)
    {
        return Game.UI.uiCamera.transform.Cast<Transform>().Count(t => t.name == "popup" + name);
    }

    /// <summary>The title of the popup of that name opened last.</summary>
    public static string Title(string popup)
    {
        return Text(Popup(popup), "containerBG/labelTitle");
    }

    /// <summary>Puts the server's files (time.txt, settings.xml) in ServerFolder.</summary>
    public static void WriteServer(DateTime utcNow, GameServerSettings settings)
    {
        Directory.CreateDirectory(ServerFolder);
        File.WriteAllText(Path.Combine(ServerFolder, "time.txt"), utcNow.ToString("o"));
        using (StreamWriter w = new StreamWriter(Path.Combine(ServerFolder, "settings.xml")))
        {
            new XmlSerializer(typeof(GameServerSettings)).Serialize(w, settings);
        }
    }

    // Statics of the game's own (and NGUI's) global-namespace types back to their first values.
    static void ResetStatics()
    {
        foreach (Type t in typeof(Game).Assembly.GetTypes())
        {
            if (t.Namespace != null || t.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, null);
                }
            }
            if (t.TypeInitializer != null)
            {
                // Reflection won't run a type initializer twice; a call to it from emitted code does.
                DynamicMethod rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }
}
