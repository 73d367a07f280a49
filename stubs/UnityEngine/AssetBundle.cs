// Stand-in for the Unity engine (UnityEngine): asset bundles; a bundle is a folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Done from the frame after it was made on.
    public class AssetBundleCreateRequest
    {
        readonly int m_Frame = Time.frameCount;
        public bool isDone => Time.frameCount > m_Frame;
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundle : Object
    {
        string m_Path;
        readonly Dictionary<(Type, string), Object> m_Assets = new Dictionary<(Type, string), Object>();

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
            => new AssetBundleCreateRequest { assetBundle = Directory.Exists(path) ? new AssetBundle { m_Path = path, name = Path.GetFileName(path) } : null };

        // Text from the file NAME.*, a prefab asset from NAME.json (null when missing), else a blank placeholder; each made once.
        public T LoadAsset<T>(string name) where T : Object
        {
            if (!m_Assets.TryGetValue((typeof(T), name), out Object asset))
                m_Assets[(typeof(T), name)] = asset = Load(typeof(T), name);
            return (T)asset;
        }

        Object Load(Type type, string name)
        {
            if (type == typeof(TextAsset))
            {
                string[] files = Directory.GetFiles(m_Path, name + ".*");
                return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) { name = name };
            }
            if (type == typeof(GameObject))
            {
                string file = Path.Combine(m_Path, name + ".json");
                return File.Exists(file) ? Prefab.Build(File.ReadAllText(file), name, LoadAsset<GameObject>) : null;
            }
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }
    }
}
