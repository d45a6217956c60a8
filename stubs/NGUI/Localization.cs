// Stand-in for NGUI's Localization: the texts of one language, loaded from a TextAsset with one
// "key = value" a line ("\n" inside a value is a line break); Get returns the key when missing.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    /// <summary>Replaces the texts with those of asset. Lines without '=' are skipped.</summary>
    public static void Load(TextAsset asset)
    {
        mDictionary.Clear();
        foreach (string line in asset.text.Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq > 0)
                mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
    }

    public static string Get(string key)
    {
        string value;
        return mDictionary.TryGetValue(key, out value) ? value : key;
    }
}
