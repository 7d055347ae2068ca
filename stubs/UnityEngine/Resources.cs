// Stand-in for UnityEngine.Resources, TextAsset and AssetBundle: registered assets, text files from a folder, else blank placeholder assets; asset bundles read from folders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { bytes = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { bytes = data; }

        public byte[] bytes { get; }
        public string text => new StreamReader(new MemoryStream(bytes)).ReadToEnd();
        public override string ToString() => text;
    }

    public class Resources
    {
        static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

        public static string root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void Register(string path, Object asset) => s_Registered[path] = asset;

        internal static void Clear()
        {
            foreach (var o in s_Registered.Values) o.m_Destroyed = true;
            foreach (var o in s_Placeholders.Values) o.m_Destroyed = true;
            s_Registered.Clear();
            s_Placeholders.Clear();
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            if (s_Registered.TryGetValue(path, out var asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                return asset is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
            }
            string key = path + "|" + type.FullName;
            if (s_Placeholders.TryGetValue(key, out var cached)) return cached;
            string name = Path.GetFileName(path);
            Object o = null;
            if (type == typeof(TextAsset) || type == typeof(Object))
                foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string file = Path.Combine(root, path + ext);
                    if (File.Exists(file))
                    {
                        o = new TextAsset(File.ReadAllBytes(file));
                        break;
                    }
                }
            if (o == null)
            {
                bool building = Engine.buildingAssets;
                Engine.buildingAssets = true;
                if (type == typeof(GameObject) || type == typeof(Object)) o = new GameObject(name);
                else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) o = type == typeof(Transform) ? new GameObject(name).transform : new GameObject(name).AddComponent(type);
                else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) o = ScriptableObject.CreateInstance(type);
                else if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material) || type == typeof(Font) || type == typeof(Mesh)) o = (Object)Activator.CreateInstance(type);
                Engine.buildingAssets = building;
            }
            if (o == null) return null;
            o.name = name;
            return s_Placeholders[key] = o;
        }
    }

    // A bundle is a folder read when opened: each file is a text asset named by the file name; the file
    // "AssetBundleManifest" is the manifest, JSON mapping each bundle name to its dependencies.
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_Assets = new Dictionary<string, byte[]>();

        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path)) return null;
            var bundle = new AssetBundle { name = Path.GetFileName(path) };
            foreach (var file in Directory.GetFiles(path)) bundle.m_Assets[Path.GetFileName(file)] = File.ReadAllBytes(file);
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            if (!m_Assets.TryGetValue(name, out var data)) return null;
            if (typeof(T) == typeof(AssetBundleManifest))
                return (T)(Object)new AssetBundleManifest { m_Dependencies = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string[]>>(data) };
            return typeof(T).IsAssignableFrom(typeof(TextAsset)) ? (T)(Object)new TextAsset(data) { name = name } : null;
        }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleManifest : Object
    {
        internal Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();

        public string[] GetAllAssetBundles() => new List<string>(m_Dependencies.Keys).ToArray();
        public string[] GetAllDependencies(string assetBundleName) => m_Dependencies.TryGetValue(assetBundleName, out var d) ? d : new string[0];
    }
}
