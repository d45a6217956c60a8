// Stands in for the Unity engine's script attributes that the project puts on fields and classes.
using System;

namespace UnityEngine
{
    /// Marks a non-public field that the engine saves with the object (Instantiate copies it).
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
