using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Hands out the textures the windows ask for by name. Nothing is downloaded: each one is a blank
/// Texture2D of that name, kept until it is unloaded.
/// </summary>
public class ResourcesDownloader
{
    static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

    /// <summary>
    /// The callback runs at once with the texture as sender.
    /// </summary>
    public static void Download(string name, EResourceType type, EventHandler callback)
    {
        Texture2D texture;
        if (!textures.TryGetValue(name, out texture) || texture == null)
        {
            texture = new Texture2D(2, 2);
            texture.name = name;
            textures[name] = texture;
        }

        if (callback != null)
            callback(texture, EventArgs.Empty);
    }

    public static void Unload(string name, EResourceType type)
    {
        textures.Remove(name);
    }
}
