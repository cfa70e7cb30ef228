// Stand-in for the Unity engine's Application (paths, platform, OpenURL, Quit, targetFrameRate), Screen
// (a fixed 1280x720), Cursor, RuntimePlatform and WWW.EscapeURL.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string persistentPath;
        static string dataFolder;

        // A folder under the temp folder unless a test sets another; it is created when asked for.
        public static string persistentDataPath
        {
            get
            {
                string path = persistentPath ?? Path.Combine(Path.GetTempPath(), "GameStandIn", "persistentData");
                Directory.CreateDirectory(path);
                return path;
            }
            set { persistentPath = value; }
        }

        // The game's data folder: "Data" beside the build output unless a test sets another (on desktop
        // platforms the game keeps its saves here); it is created when asked for.
        public static string dataPath
        {
            get
            {
                string path = dataFolder ?? Path.Combine(AppContext.BaseDirectory, "Data");
                Directory.CreateDirectory(path);
                return path;
            }
            set { dataFolder = value; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        // A desktop player.
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static int targetFrameRate { get; set; }

        // There is no browser here: the address is logged.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        // A test host can't be closed by the game: the request is logged.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public class WWW
    {
        // Escapes the text for a URL (spaces become '+').
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
