// Stand-in for NGUI's UITexture: a widget showing a whole texture with a material.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Material mMaterial;
    [SerializeField] Texture mTexture;

    public Material material
    {
        get { return mMaterial; }
        set { mMaterial = value; }
    }

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
