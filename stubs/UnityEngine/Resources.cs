// Stand-in for the Unity engine: Resources, reading the project's Resources folder copied next to
// the build. Text files load as TextAsset; an image file loads as a blank 256x256 texture (or a
// sprite of it) named after the file.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }

        public override string ToString()
        {
            return text;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Done at once here, unlike Unity, where the operation finishes in later frames.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>
        /// Only these two count as text here; Unity also loads .xml, .csv, .bytes and other
        /// extensions as TextAsset.
        /// </summary>
        private static readonly string[] textExtensions = { ".json", ".txt" };

        private static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.Name;
            if (loaded.TryGetValue(key, out Object cached))
            {
                return cached;
            }
            string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string fileName = Path.GetFileName(path);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            Object asset = null;
            foreach (string file in Directory.GetFiles(folder))
            {
                if (Path.GetFileNameWithoutExtension(file) != fileName)
                {
                    continue;
                }
                bool isText = Array.IndexOf(textExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
                if (isText && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                {
                    asset = new TextAsset(File.ReadAllText(file)) { name = fileName };
                }
                else if (!isText && systemTypeInstance.IsAssignableFrom(typeof(Texture2D)))
                {
                    asset = new Texture2D(256, 256) { name = fileName };
                }
                else if (!isText && systemTypeInstance == typeof(Sprite))
                {
                    asset = Sprite.Create(new Texture2D(256, 256) { name = fileName });
                }
                if (asset != null)
                {
                    break;
                }
            }
            if (asset != null)
            {
                loaded[key] = asset;
            }
            return asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Object.AllLive(type).ToArray();
        }

        /// <summary>Drops the stand-in's hold on loaded assets; a later Load reads them again.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            loaded.Clear();
            return new AsyncOperation();
        }
    }
}
