// Stands in for the Unity engine's Resources folder and TextAsset: Resources.Load reads
// `<program dir>/Resources/<path>.bytes` or `.txt` as a TextAsset (missing: null).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset(string text)
        {
            m_bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes;
        }

        public byte[] bytes { get { return (byte[])m_bytes.Clone(); } }

        /// The bytes as UTF-8 text (a byte-order mark is dropped).
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".bytes", ".txt" };
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path) || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (!File.Exists(file)) continue;
                Object asset;
                if (!loaded.TryGetValue(file, out asset) || asset == null)
                {
                    asset = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                    loaded[file] = asset;
                }
                return asset;
            }
            return null;
        }
    }
}
