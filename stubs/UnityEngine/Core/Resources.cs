// Stand-in for UnityEngine.Resources, TextAsset and PlayerPrefs: data files from the output's Resources/ folder, prefs in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes = new byte[0];

        public TextAsset()
        {
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        // What is loaded stays loaded for the run (missing art built by hand keeps its parts), until a clean player.
        internal static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // A data file at PATH with any extension comes back as a TextAsset; a missing asset as a blank placeholder.
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.FullName;
            Object found;
            if (s_Loaded.TryGetValue(key, out found) && found)
            {
                return found;
            }
            string file = FindFile(path);
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
            {
                found = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            }
            else if (type == typeof(Object) && PlaceholderKind(path) != null)
            {
                found = (Object)Activator.CreateInstance(PlaceholderKind(path), true);
                found.name = Path.GetFileName(path);
                found.m_Placeholder = true;
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                // A missing GameObject or untyped load gives a placeholder prefab here, while
                // Unity's Resources.Load returns null when no asset is at the path.
                GameObject prefab = new GameObject(Path.GetFileName(path), true);
                prefab.m_Placeholder = true;
                found = prefab;
            }
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset))
            {
                found = (Object)Activator.CreateInstance(type, true);
                found.name = Path.GetFileName(path);
                found.m_Placeholder = true;
            }
            else
            {
                return null;
            }
            s_Loaded[key] = found;
            return found;
        }

        // An untyped load of missing art: the kind of asset its path names (sounds, textures, materials, shaders), else a prefab.
        private static Type PlaceholderKind(string path)
        {
            string p = path.ToLowerInvariant();
            if (p.Contains("sound") || p.Contains("audio") || p.Contains("music"))
            {
                return typeof(AudioClip);
            }
            if (p.Contains("texture") || p.StartsWith("ui/"))
            {
                return typeof(Texture2D);
            }
            if (p.Contains("shader"))
            {
                return typeof(Shader);
            }
            return p.EndsWith("material") ? typeof(PhysicMaterial) : null;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(Root, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string stem = Path.GetFileName(full);
            foreach (string f in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(f) == stem || Path.GetFileName(f) == stem)
                {
                    return f;
                }
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded and the operation is finished at once, unlike Unity, which frees
            // unreferenced assets over later frames.
            AsyncOperation op = new AsyncOperation();
            op.m_Done = true;
            return op;
        }
    }

    public sealed class PlayerPrefsException : Exception
    {
    }

    // Kept in persistentDataPath/PlayerPrefs.txt, one "key<TAB>type<TAB>value" line each.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;
        private static string s_Folder;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null || s_Folder != Application.persistentDataPath)
                {
                    s_Folder = Application.persistentDataPath;
                    s_Values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] p = line.Split('\t');
                            if (p.Length < 3)
                            {
                                continue;
                            }
                            string key = Uri.UnescapeDataString(p[0]);
                            string value = Uri.UnescapeDataString(p[2]);
                            if (p[1] == "i")
                            {
                                s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else if (p[1] == "f")
                            {
                                s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                s_Values[key] = value;
                            }
                        }
                    }
                }
                return s_Values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every set rewrites the prefs file at once, while Unity keeps changes in memory until
            // Save is called or the player quits.
            Save();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> p in Values)
            {
                string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
                string value = Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                sb.Append(Uri.EscapeDataString(p.Key)).Append('\t').Append(type).Append('\t').Append(Uri.EscapeDataString(value)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString());
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }
}
