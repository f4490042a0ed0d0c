// Stands in for Unity's renderers, materials, sound, animation and particles: plain state that the
// scripts set and a host or test reads back; nothing is drawn or heard. Written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Bounds are centred on the object; size is set by the host (1, 1, 1 at first).</summary>
    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;
        public Vector3 size { get; set; } = Vector3.one;
        public Bounds bounds => Host.BoundsOf(transform, size);

        /// <summary>One material for each renderer, made at first use.</summary>
        public Material material
        {
            get => mat ??= new Material();
            set => mat = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0, 0);
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 0.5f;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; } = new AnimationClip();
        public bool isPlaying { get; private set; }

        public bool Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
