// Stands in for the Unity engine's asset types, as blank placeholders with a name: Shader
// (Shader.Find), Material (its main texture), Texture, Texture2D, Font, AudioClip (its length),
// Sprite and AnimationClip (its length). There is no renderer, so no pixels, sizes or shaders are kept.
using System;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;

        public Material(Shader shader) { }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Font : Object
    {
        public Font(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public float length;

        /// A silent clip of lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }
}
