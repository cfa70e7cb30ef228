// Stand-in for the Unity engine's Resources and TextAsset. A TextAsset is read from the file
// Resources/<path>.<ext> (txt, bytes, xml, json, csv) under the build output; prefabs (a GameObject or a
// component type) are engine assets that aren't here, so loading one gives null unless a test placed it;
// art (any other asset type: Sprite, AudioClip, Material...) loads as a blank placeholder named after the
// path's last part. LoadAll returns what exists: the placed assets and TextAssets at or under the path.
// Resources.Place is the stand-in's own test hook, not a Unity API: it puts an asset (e.g. a prefab that a
// test built in code) at a path, where Load and LoadAll find it before anything else.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string content;

        internal TextAsset(string text)
        {
            content = text;
        }

        public string text
        {
            get { return content; }
        }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".bytes", ".xml", ".json", ".csv" };
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placed = new Dictionary<string, Object>();

        // A placed GameObject becomes an asset: off the live list, never active in a hierarchy (so its
        // scripts don't run), and active itself, so Instantiate makes live, active copies.
        public static void Place(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    Object.RemoveReference(GameObject.LiveObjects, t.gameObject);
                }
                go.isAsset = true;
                go.SetActiveSelfInternal(true);
            }
            placed[path] = asset;
        }

        internal static void ClearPlaced()
        {
            placed.Clear();
        }

        // The asset as that type: itself, or a prefab's component of that type; else null.
        static Object AsType(Object asset, Type type)
        {
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (placed.TryGetValue(path, out asset))
            {
                return AsType(asset, systemTypeInstance);
            }
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
            {
                return LoadText(path);
            }
            if (systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return null;
            }
            string key = systemTypeInstance.FullName + ":" + path;
            Object placeholder;
            if (!placeholders.TryGetValue(key, out placeholder) || placeholder == null)
            {
                placeholder = (Object)Activator.CreateInstance(systemTypeInstance, true);
                placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
                placeholders[key] = placeholder;
            }
            return placeholder;
        }

        static TextAsset LoadText(string path)
        {
            string file = FindTextFile(Path.Combine(Root, path));
            if (file == null)
            {
                return null;
            }
            TextAsset asset = new TextAsset(File.ReadAllText(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        static string FindTextFile(string pathWithoutExtension)
        {
            foreach (string ext in textExtensions)
            {
                if (File.Exists(pathWithoutExtension + ext))
                {
                    return pathWithoutExtension + ext;
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (KeyValuePair<string, Object> pair in placed)
            {
                Object asset = pair.Key == path || pair.Key.StartsWith(path.TrimEnd('/') + "/") ? AsType(pair.Value, typeof(T)) : null;
                if (asset != null)
                {
                    result.Add((T)asset);
                }
            }
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                return result.ToArray();
            }
            string full = Path.Combine(Root, path);
            if (FindTextFile(full) != null)
            {
                result.Add((T)(Object)LoadText(path));
            }
            if (Directory.Exists(full))
            {
                foreach (string file in Directory.GetFiles(full, "*", SearchOption.AllDirectories))
                {
                    if (Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) < 0)
                    {
                        continue;
                    }
                    string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                    result.Add((T)(Object)LoadText(relative.Substring(0, relative.Length - Path.GetExtension(file).Length)));
                }
            }
            return result.ToArray();
        }
    }
}
