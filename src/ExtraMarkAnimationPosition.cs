/*
 * Holds inspector-set references for a mark type, a target sprite and a parent transform, and does
 * no work itself.
 */
using UnityEngine;
using System.Reflection;

[Obfuscation(Exclude = true)]
public class ExtraMarkAnimationPosition : MonoBehaviour
{
    public EExtraMarkType mark_type;
    public UISprite target_sprite;
    public Transform parent_sprite;

    void Awake()
    {
    }
}
