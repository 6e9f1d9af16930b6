// Stand-in for Unity's AssetBundle over plain files: a bundle file is a text list of its assets.

// Each line "<name> <Resources path>" (or just "<Resources path>", named by its last segment) puts the
// asset at that Resources path into the bundle under that name; '#' starts a comment line.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return loaded; } }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        /// <summary>Null when the file is missing, as Unity answers.</summary>
        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("AssetBundle.CreateFromFile: no file " + path);
                return null;
            }
            AssetBundle ab = new AssetBundle();
            ab.name = Path.GetFileNameWithoutExtension(path);
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int sp = line.IndexOfAny(new[] { ' ', '\t' });
                string res = sp < 0 ? line : line.Substring(sp + 1).Trim();
                ab.entries[sp < 0 ? res.Substring(res.LastIndexOf('/') + 1) : line.Substring(0, sp)] = res;
            }
            return ab;
        }

        public bool Contains(string name) { return entries.ContainsKey(name); }

        public Object Load(string name, System.Type type)
        {
            string res;
            return entries.TryGetValue(name, out res) ? Resources.Load(res, type) : null;
        }

        /// <summary>The load happens now; the request reports done on a following frame.</summary>
        public AssetBundleRequest LoadAsync(string name, System.Type type)
        {
            AssetBundleRequest r = new AssetBundleRequest();
            r.loaded = Load(name, type);
            PlayerLoop.NextFrame(() => r.m_Done = true);
            return r;
        }

        /// <summary>Assets are Resources' own and stay loaded; the bundle just forgets its list.</summary>
        public void Unload(bool unloadAllLoadedObjects) { entries.Clear(); }
    }
}
