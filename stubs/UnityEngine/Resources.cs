// Stands in for the Unity engine's Resources folder and TextAsset: Resources.Load reads
// `<program dir>/Resources/<path>.bytes` or `.txt` as a TextAsset (missing: null).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public readonly byte[] bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            this.bytes = bytes;
        }

        /// The bytes as UTF-8 text.
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".bytes", ".txt" };

        /// The game loads only text assets.
        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (string ext in textExtensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(path, File.ReadAllBytes(file));
            }
            return null;
        }
    }
}
