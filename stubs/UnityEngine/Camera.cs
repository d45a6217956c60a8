// Stands in for the Unity engine's Camera: a plain orthographic mapping between world points and
// screen pixels (the screen spans one world unit up and down from the camera).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float HalfHeight = 1f;

        float HalfWidth { get { return HalfHeight * Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3((p.x / HalfWidth + 1f) * 0.5f * Screen.width,
                               (p.y / HalfHeight + 1f) * 0.5f * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x / Screen.width * 2f - 1f) * HalfWidth,
                                    (position.y / Screen.height * 2f - 1f) * HalfHeight, position.z);
            return transform.position + p;
        }
    }
}
