// Stands in for the Unity engine's colliders (3D and 2D): no physics is simulated; they hold
// enabled and isTrigger, which taps and game code read.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }
}
