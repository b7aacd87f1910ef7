// Stand-in for Unity's PlayerPrefs: keys kept in <persistentDataPath>/playerprefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedPath;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        // Reloads from disk when persistentDataPath has changed since the last access.
        static Store Current
        {
            get
            {
                string path = FilePath;
                if (store == null || path != loadedPath)
                {
                    store = Load(path);
                    loadedPath = path;
                }
                return store;
            }
        }

        static Store Load(string path)
        {
            if (!File.Exists(path))
                return new Store();
            try
            {
                Store loaded = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options);
                if (loaded == null)
                    return new Store();
                loaded.ints ??= new Dictionary<string, int>();
                loaded.strings ??= new Dictionary<string, string>();
                return loaded;
            }
            catch (JsonException e)
            {
                Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
                return new Store();
            }
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { WriteIndented = true };

        static void Write(Store s)
        {
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(s, options));
        }

        // Forgets what was loaded, so the next access reads the file again (Engine.Reset).
        internal static void Unload()
        {
            store = null;
            loadedPath = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Current.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Current.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Store s = Current;
            Remove(s, key);
            s.ints[key] = value;
            // Every SetInt or SetString rewrites the whole store to the file, unlike Unity, which
            // keeps changes in memory until PlayerPrefs.Save or the application quits.
            Write(s);
        }

        public static void SetString(string key, string value)
        {
            Store s = Current;
            Remove(s, key);
            s.strings[key] = value;
            Write(s);
        }

        public static bool HasKey(string key)
        {
            Store s = Current;
            return s.ints.ContainsKey(key) || s.strings.ContainsKey(key);
        }

        static void Remove(Store s, string key)
        {
            s.ints.Remove(key);
            s.strings.Remove(key);
        }
    }
}
