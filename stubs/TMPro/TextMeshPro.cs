// Stand-in for TextMeshPro's TextMeshPro component: a text in the scene (not drawn; kept as text).
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = string.Empty;
    }
}
