// Engine stand-in: downloads (http, https and file:// GET) and asset bundles in the stand-in's own
// plain-text format: a first line that starts with "AssetBundle", then a line per GameObject, its
// path from the prefab's root and, after tabs, the names of its components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        byte[] data = new byte[0];
        AssetBundle bundle;
        bool bundleRead;
        public string error;

        // The download ends before the constructor returns.
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    data = File.ReadAllBytes(url.Substring("file://".Length));
                }
                else
                {
                    using (HttpResponseMessage response = client.GetAsync(url).Result)
                    {
                        data = response.Content.ReadAsByteArrayAsync().Result;
                        if ((int)response.StatusCode >= 400)
                        {
                            error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call downloads again, unlike
        /// Unity, which reuses a cached copy of that version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return true; } }
        public float progress { get { return 1; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (!bundleRead)
                {
                    bundleRead = true;
                    bundle = error == null ? AssetBundle.Read(text) : null;
                }
                return bundle;
            }
        }

        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        List<GameObject> roots = new List<GameObject>();

        // Bytes that are not a bundle give null.
        internal static AssetBundle Read(string text)
        {
            string[] lines = text.Replace("\r", string.Empty).Split('\n');
            if (!lines[0].StartsWith("AssetBundle"))
            {
                return null;
            }
            AssetBundle ab = new AssetBundle();
            Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] fields = lines[i].Split('\t');
                if (fields[0].Length == 0)
                {
                    continue;
                }
                int slash = fields[0].LastIndexOf('/');
                GameObject go = new GameObject(fields[0].Substring(slash + 1), false);
                if (slash < 0)
                {
                    ab.roots.Add(go);
                }
                else
                {
                    go.transform.SetParent(byPath[fields[0].Substring(0, slash)].transform);
                }
                byPath[fields[0]] = go;
                for (int c = 1; c < fields.Length; c++)
                {
                    go.AddComponent(typeof(Object).Assembly.GetType("UnityEngine." + fields[c], true));
                }
            }
            return ab;
        }

        // The root of that name, with or without ".prefab".
        public T LoadAsset<T>(string name) where T : Object
        {
            string root = name.EndsWith(".prefab") ? name.Substring(0, name.Length - ".prefab".Length) : name;
            return roots.Find(go => go.name == root) as T;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which frees the bundle and, given true, also destroys
        /// the objects loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleManifest : Object { }

    public static class Caching
    {
        public static bool ClearCache() { return true; }
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
