// Stands in for the Unity engine's Camera: a plain orthographic mapping between world points and
// screen pixels (the screen spans orthographicSize world units up and down from the camera).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;

        float HalfWidth { get { return orthographicSize * Screen.width / (float)Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3((p.x / HalfWidth + 1f) * 0.5f * Screen.width,
                               (p.y / orthographicSize + 1f) * 0.5f * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x / Screen.width * 2f - 1f) * HalfWidth,
                                    (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
            return transform.position + p;
        }
    }
}
