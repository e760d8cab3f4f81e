// Stand-in for the Unity engine's components, which no machine here has: animation, sound, renderers,
// colliders, particles and the camera. Nothing is drawn or heard: each thing a player would see or hear
// prints one line.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        public void Play(string stateName) => Engine.Print(name, "Animator.Play " + stateName);
    }

    public class AnimationState
    {
        public float normalizedTime;
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// A clip that was never added gets a new state here, unlike Unity, where the indexer gives
        /// null for a clip the component does not have.
        /// </summary>
        public AnimationState this[string clip] =>
            states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();

        public bool Play(string clip)
        {
            Engine.Print(name, "Animation.Play " + clip + Speed(clip));
            // Play returns true here even for an unknown clip, while Unity returns false when it
            // cannot play the clip.
            return true;
        }

        public void CrossFade(string clip) => Engine.Print(name, "Animation.CrossFade " + clip + Speed(clip));

        string Speed(string clip) => states.TryGetValue(clip, out AnimationState s) && s.speed != 1 ? " speed " + s.speed : "";
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        float playingUntil = -1;

        public bool isPlaying => Time.time < playingUntil;

        public void Play()
        {
            playingUntil = Time.time + (clip == null ? 0.5f : clip.length);
            Engine.Print(name, "AudioSource.Play" + (clip == null ? "" : " " + clip.name));
        }

        public void PlayOneShot(AudioClip oneShot) => Engine.Print(name, "AudioSource.PlayOneShot " + (oneShot == null ? "(none)" : oneShot.name));
    }

    /// <summary>What renderers and colliders share here: enabled, printed when it changes.</summary>
    public class Switchable : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on != value) Engine.Print(name, GetType().Name + ".enabled " + value);
                on = value;
            }
        }
    }

    public class Renderer : Switchable { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider : Switchable { }

    public class BoxCollider : Collider { }

    public class ParticleSystem : Component
    {
        public void Play() => Engine.Print(name, "ParticleSystem.Play");
        public void Emit(int count) => Engine.Print(name, "ParticleSystem.Emit " + count);
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>An orthographic camera looking along +z at a 1920 x 1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

        public float aspect => (float)pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // The camera's rotation and projection settings are ignored here, while Unity's
            // conversion uses them.
            return new Vector3(c.x + (p.x / pixelWidth * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / pixelHeight * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * pixelWidth,
                ((p.y - c.y) / orthographicSize + 1) / 2 * pixelHeight, p.z - c.z);
        }
    }
}
