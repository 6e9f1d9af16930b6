// Stand-in for Unity's Resources, TextAsset and ScriptableObject: assets are plain files under Assets/Resources (formats in AssetFiles.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return loaded; } }
    }

    public static class Resources
    {
        // Loaded assets by "path|type"; view templates by path alone.
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // A file that exists loads as the kind its extension names (.prefab view, .asset settings, anything else
        // text). When there is no file: a GameObject or component asks for a blank placeholder, art types
        // (Texture, AudioClip, ...) a blank object; text, settings and untyped loads give null.
        public static Object Load(string path, Type type)
        {
            if (type == null) type = typeof(Object);
            string key = path + "|" + type.FullName;
            Object o;
            if (cache.TryGetValue(key, out o) && o != null) return o;
            o = LoadUncached(path, type);
            if (o != null) cache[key] = o;
            return o;
        }

        static Object LoadUncached(string path, Type type)
        {
            bool wantsObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            string file = Find(path, type);
            string ext = file == null ? null : Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab" && (wantsObject || type == typeof(Object)))
            {
                GameObject go = View(path, file);
                if (go == null || type == typeof(GameObject) || type == typeof(Object)) return go;
                return go.GetComponent(type);
            }
            if (ext == ".asset" && (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object)))
                return AssetFiles.ReadSettings(file, type);
            if (file != null && ext != ".prefab" && ext != ".asset" && (type == typeof(TextAsset) || type == typeof(Object)))
            {
                TextAsset t = new TextAsset(File.ReadAllBytes(file));
                t.name = Path.GetFileNameWithoutExtension(file);
                return t;
            }
            if (wantsObject)
            {
                GameObject go = View(path, null);
                return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            if (type == typeof(Object) || type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
                return null;
            return Blank(type, path.Substring(path.LastIndexOf('/') + 1));
        }

        // A view template (or a blank placeholder when there is no view file), shared by every type asked for.
        static GameObject View(string path, string file)
        {
            Object o;
            if (cache.TryGetValue(path + "|view", out o) && o != null) return (GameObject)o;
            GameObject go = file == null ? null : AssetFiles.ReadView(file);
            if (go == null)
            {
                go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
                go.m_Placeholder = true;
            }
            cache[path + "|view"] = go;
            return go;
        }

        // The file for a Resources path: the path itself if it names a file, else <path>.<any extension>,
        // preferring the extension that suits the type asked for.
        static string Find(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            if (Path.GetFileName(full).Length == 0 || !Directory.Exists(dir)) return null;
            string best = null;
            string prefer = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? ".prefab"
                : typeof(ScriptableObject).IsAssignableFrom(type) ? ".asset" : null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (ext == ".meta" || Path.GetFileNameWithoutExtension(f) != Path.GetFileName(full)) continue;
                if (prefer != null ? ext == prefer : ext != ".prefab" && ext != ".asset") return f;
                if (best == null) best = f;
            }
            return best;
        }

        internal static T Blank<T>(string name) where T : Object { return (T)Blank(typeof(T), name); }

        static Object Blank(Type type, string name)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        /// <summary>The load happens now; the request reports done on a following frame.</summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            r.loaded = Load(path, type);
            PlayerLoop.NextFrame(() => r.m_Done = true);
            return r;
        }

        /// <summary>Loaded assets stay cached (callers still hold them); nothing else to free here.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            PlayerLoop.NextFrame(() => op.m_Done = true);
            return op;
        }
    }
}
