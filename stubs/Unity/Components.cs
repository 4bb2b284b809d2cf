// Stand-in for the Unity engine (UnityEngine): renderers, animation, audio, particles, lights and cameras.
// Nothing is drawn or heard: each keeps what is set on it and records what was played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The states played, in order.</summary>
        public readonly List<string> played = new List<string>();
        /// <summary>
        /// Only the state name is recorded here, and the layer and time arguments are ignored;
        /// Unity's Animator actually switches to the named state.
        /// </summary>
        public void Play(string stateName) => played.Add(stateName);
        public void Play(string stateName, int layer) => played.Add(stateName);
        public void Play(string stateName, int layer, float normalizedTime) => played.Add(stateName);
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
        /// <summary>
        /// An unknown name gets a new state in this stub, unlike Unity, which gives null for a clip
        /// the component does not hold.
        /// </summary>
        public AnimationState this[string name] =>
            states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState { name = name };
        public bool Play() { played.Add(""); return true; }
        public bool Play(string animation) { played.Add(animation); return true; }
        /// <summary>
        /// The body is empty in this stub; Unity's Animation.Stop stops the clips that are playing.
        /// </summary>
        public void Stop() { }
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
        /// <summary>The clips played, in order.</summary>
        public readonly List<string> played = new List<string>();
        public void Play() => played.Add(clip?.name);
        public void PlayOneShot(AudioClip c) => played.Add(c?.name);
        public void PlayOneShot(AudioClip c, float volumeScale) => played.Add(c?.name);
        internal override Component CloneFor(GameObject owner)
        {
            var a = new AudioSource { clip = clip, volume = volume, enabled = enabled };
            a.gameObject = owner;
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        public int plays;
        public void Play() => plays++;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.AllComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
    }
}
