// Stand-in for the Unity engine (UnityEngine): renderers, animation, audio, particles, lights and cameras.
// Nothing is drawn or heard: each keeps what is set on it and records what was played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The states played, in order.</summary>
        public readonly List<string> played = new List<string>();
        public void Play(string stateName) => played.Add(stateName);
        public void Play(string stateName, int layer) => played.Add(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => played.Add(stateName);
        public void SetTrigger(string name) => played.Add(name);
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
        public void SetFloat(string name, float value) { }
        public void Rebind() { }
        internal override Component CloneFor(GameObject owner)
        {
            var a = new Animator { speed = speed, enabled = enabled };
            a.gameObject = owner;
            return a;
        }
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
        public float length = 1f;
        public string name;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        /// <summary>The clips played, in order ("" for the default clip).</summary>
        public readonly List<string> played = new List<string>();
        public bool isPlaying => played.Count > 0;
        public AnimationState this[string name] =>
            states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState { name = name };
        public bool Play() { played.Add(""); return true; }
        public bool Play(string animation) { played.Add(animation); return true; }
        public void Stop() { }
        public void Stop(string animation) { }
        public bool IsPlaying(string animation) => played.Contains(animation);
        internal override Component CloneFor(GameObject owner)
        {
            var a = new Animation { enabled = enabled };
            a.gameObject = owner;
            return a;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The clips played, in order.</summary>
        public readonly List<string> played = new List<string>();
        public void Play() { isPlaying = true; played.Add(clip?.name); }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => played.Add(c?.name);
        public void PlayOneShot(AudioClip c, float volumeScale) => played.Add(c?.name);
        internal override Component CloneFor(GameObject owner)
        {
            var a = new AudioSource { clip = clip, volume = volume, pitch = pitch, loop = loop, enabled = enabled };
            a.gameObject = owner;
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        public int plays;
        public bool isPlaying;
        public void Play() { plays++; isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
        public float range = 10f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
    }
}
