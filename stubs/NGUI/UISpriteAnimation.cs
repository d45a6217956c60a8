// Stand-in for NGUI's UISpriteAnimation: the settings of a flip-book animation of the UISprite on
// its object. Its frames would be the atlas's sprites named with namePrefix; the atlases are
// blank placeholders with no sprites, so the sprite keeps the frame it shows.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = string.Empty;
    public int framesPerSecond = 30;
    public bool loop = true;
}
