// Stands in for UnityEngine.AssetBundle: the config bundles (Config_Txt.unity3d, ...) that the
// game loads from files or downloads. A plain bundle is either a folder or a zip file; each file
// in it is one asset, named by its file name without extension (a TextAsset, or a Texture2D or
// AudioClip by extension, as in Resources). The asset named "main" is the bundle's mainAsset.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private readonly List<Object> m_Assets = new List<Object>();

        private AssetBundle(string name)
        {
            this.name = name;
        }

        // path is a folder or a zip file; null if neither is there.
        public static AssetBundle LoadFromFile(string path)
        {
            if (Directory.Exists(path))
            {
                AssetBundle bundle = new AssetBundle(Path.GetFileName(path.TrimEnd('/', '\\')));
                List<string> files = new List<string>(Directory.GetFiles(path, "*", SearchOption.AllDirectories));
                files.Sort(System.StringComparer.Ordinal);
                foreach (string f in files)
                {
                    bundle.Add(Path.GetFileName(f), File.ReadAllBytes(f));
                }
                return bundle;
            }
            return File.Exists(path) ? FromZip(Path.GetFileName(path), File.ReadAllBytes(path)) : null;
        }

        internal static AssetBundle FromZip(string name, byte[] data)
        {
            try
            {
                AssetBundle bundle = new AssetBundle(name);
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.Name.Length == 0)
                        {
                            continue;
                        }
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = entry.Open())
                        {
                            s.CopyTo(ms);
                        }
                        bundle.Add(entry.Name, ms.ToArray());
                    }
                }
                return bundle;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("AssetBundle " + name + ": not a folder or zip file");
                return null;
            }
        }

        private void Add(string fileName, byte[] bytes)
        {
            m_Assets.Add(Resources.MakeAsset(Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName), bytes));
        }

        public Object mainAsset
        {
            get { return LoadAsset("main"); }
        }

        public Object LoadAsset(string name)
        {
            foreach (Object asset in m_Assets)
            {
                if (asset.name == name || asset.name == Path.GetFileNameWithoutExtension(name))
                {
                    return asset;
                }
            }
            return null;
        }

        public Object[] LoadAllAssets()
        {
            return m_Assets.ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Assets)
                {
                    asset.m_Destroyed = true;
                }
            }
            m_Assets.Clear();
        }
    }
}
