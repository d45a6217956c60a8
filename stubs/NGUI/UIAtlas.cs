// Stand-in for NGUI's UIAtlas. The art is missing, so an atlas is a blank placeholder: its object
// carries the atlas name, and spriteMaterial the texture once one is downloaded.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    /// <summary>The material that carries the atlas texture (none until one is given).</summary>
    public Material spriteMaterial;
}
