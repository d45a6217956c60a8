// Stands in for the Unity engine's asset types, as blank placeholders with a name: Shader
// (Shader.Find), Material (its shader and main texture), Texture, Texture2D, Font, AudioClip,
// Sprite and AnimationClip (its length).
using System;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// A placeholder shader of that name (there is no renderer).
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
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
            return new AudioClip { name = name, length = frequency > 0 ? lengthSamples / (float)frequency : 0f };
        }
    }

    public class Sprite : Object { }

    public class AnimationClip : Object
    {
        public float length;
    }
}
