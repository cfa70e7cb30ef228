// Stand-in for the Unity engine's Resources and TextAsset. A TextAsset is read from the file
// Resources/<path>.<ext> (txt, bytes, xml, json, csv) under the build output; prefabs (a GameObject or a
// component type) are engine assets that aren't here, so loading one gives null; art (any other asset type:
// Sprite, AudioClip, Material...) loads as a blank placeholder named after the path's last part. LoadAll
// returns what exists: the TextAssets at or under the path.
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
