// Stand-in for NGUI's Localization: the texts of one language, loaded from a TextAsset with one
// "key = value" a line ("\n" inside a value is a line break); Get returns the key when missing.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    /// <summary>Replaces the texts with those of asset. Blank lines and lines without '=' are skipped.</summary>
    public static void Load(TextAsset asset)
    {
        mDictionary.Clear();
        if (asset == null)
            return;

        string[] lines = asset.text.Split('\n');
        foreach (string raw in lines)
        {
            string line = raw.TrimEnd('\r');
            int eq = line.IndexOf('=');
            if (eq <= 0)
                continue;
            string key = line.Substring(0, eq).Trim();
            if (key.Length == 0)
                continue;
            mDictionary[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }

    public static string Get(string key)
    {
        string value;
        if (key != null && mDictionary.TryGetValue(key, out value))
            return value;
        return key;
    }
}
