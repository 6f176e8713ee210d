// Stand-in for the Unity engine's built-in components and assets (part of the UnityEngine
// stand-in): nothing is rendered or heard; sounds played are logged, animations and particles keep
// their state, and Rigidbody and Collider take part in the plain physics step of Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class TextAsset : Object { }

    public class Shader : Object
    {
        public bool isSupported = true;
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 impactForceSum;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public int priority = 128;
        public bool loop, isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + (clip ? clip.name : name));
        }

        public void PlayOneShot(AudioClip shot) { Debug.Log("Sound: " + (shot ? shot.name : name)); }
    }

    public class Animation : Behaviour
    {
        string playing;

        public void Play() { playing = "default"; }
        public void CrossFade(string animation) { playing = animation; }
        public bool IsPlaying(string animation) { return playing == animation; }
        public bool isPlaying { get { return playing != null; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public bool applyRootMotion;

        public void SetFloat(string parameter, float value) { floats[parameter] = value; }
        public float GetFloat(string parameter) { return floats.TryGetValue(parameter, out float v) ? v : 0; }
        public void StopPlayback() { }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate = 10;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }
}
