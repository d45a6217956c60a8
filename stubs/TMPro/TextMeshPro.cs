// Stand-in for TextMeshPro's TextMeshPro component: a text in the scene (not drawn; kept as text).
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        [SerializeField] string m_text = string.Empty;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
        }
    }
}
