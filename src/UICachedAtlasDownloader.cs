using System;
using UnityEngine;

/// <summary>
/// Fetches the texture of the atlas that the UISprite on this object names, when that atlas does
/// not have one yet. The atlas keeps it, so later sprites of the same atlas fetch nothing.
/// </summary>
public class UICachedAtlasDownloader : MonoBehaviour
{
    UIAtlas atlas;

    public void Download()
    {
        atlas = GetComponent<UISprite>().atlas;
        if (atlas.spriteMaterial != null && atlas.spriteMaterial.mainTexture != null)
        {
            return;
        }

        ResourcesDownloader.Download(atlas.name, EResourceType.texture, OnAtlasLoaded);
    }

    void OnAtlasLoaded(object sender, EventArgs e)
    {
        if (atlas.spriteMaterial == null)
        {
            atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        }
        atlas.spriteMaterial.mainTexture = (Texture2D)sender;
    }
}
