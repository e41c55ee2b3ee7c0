// Stand-in for Unity's audio, camera and art types (AudioSource, AudioClip, AudioListener, Camera,
// Material, Sprite, Texture2D, ParticleSystem): they keep their settings and play state
// only; nothing is heard or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A placeholder clip: a name and a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        public float minDistance = 1;
        public float maxDistance = 500;
        public float dopplerLevel = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; time = 0; }
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.white;
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class ParticleSystem : Component
    {
        internal MinMaxCurve emissionRate;

        public EmissionModule emission => new EmissionModule(this);

        /// <summary>Like Unity's, a handle that writes through to its particle system.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rate { get => system.emissionRate; set => system.emissionRate = value; }
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;
        }
    }
}
