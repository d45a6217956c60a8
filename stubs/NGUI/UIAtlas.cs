// Stand-in for NGUI's UIAtlas. The art is missing, so an atlas is a blank placeholder: its object
// carries the atlas name, spriteMaterial the texture once one is downloaded, and spriteNames the
// sprites it is known to hold (none unless a view fills it in; UISpriteAnimation takes its frames
// from it).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();

    /// <summary>The material that carries the atlas texture (none until one is given).</summary>
    public Material spriteMaterial;
}
