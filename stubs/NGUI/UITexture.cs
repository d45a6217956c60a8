// Stand-in for NGUI's UITexture: a widget showing a whole texture with a material.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Material material;
    public Texture mainTexture;
}
