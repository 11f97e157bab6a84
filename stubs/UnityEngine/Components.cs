// Stand-in for Unity's render, physics, audio and animation components. Rendering is not rebuilt: these
// hold their values. Animator plays the clips the host registered: each clip's events are sent to the
// object at their time. Not Unity's code: written from what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }
    public class Font : Object { public Material material = new Material(); }
    public class AudioClip : Object { }
    public class TextAsset : Object
    {
        public string text;
        public override string ToString() { return text; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        /// <summary>
        /// A fixed 1 by 1 box at the position, unlike Unity, which sizes bounds from the sprite or
        /// mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(1, 1, 0)); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public float characterSize = 1;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class AudioListener : Behaviour { public static float volume = 1; }

    public class AudioSource : Behaviour
    {
        public int playCount; // how many shots were played: the host reads it, nothing is heard
        public void PlayOneShot(AudioClip clip) { playCount++; }
    }

    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position; }
        public struct MainModule { public int maxParticles; }
        public MainModule main = new MainModule { maxParticles = 100 };
        /// <summary>
        /// Always 0, and SetParticles and Stop do nothing, unlike Unity, which returns and sets
        /// live particles.
        /// </summary>
        public int GetParticles(Particle[] particles) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
        public void Stop() { }
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    // the host's stand-in of an animator controller: which clip each trigger plays
    public class RuntimeAnimatorController : Object
    {
        public readonly Dictionary<string, AnimationClip> clipsByTrigger = new Dictionary<string, AnimationClip>();
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return stateName == name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        AnimationClip playing;
        string playingTrigger;
        float clipTime;

        public void SetTrigger(string trigger)
        {
            AnimationClip clip;
            if (runtimeAnimatorController == null || !runtimeAnimatorController.clipsByTrigger.TryGetValue(trigger, out clip)) return;
            playing = clip;
            playingTrigger = trigger;
            clipTime = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // The layer index is ignored and the state is named after its trigger, so IsName
            // matches a trigger, not an Animator state name as in Unity.
            return new AnimatorStateInfo { stateName = playing == null ? "Idle" : playingTrigger };
        }

        internal void Advance(float deltaTime)
        {
            if (playing == null || !enabled) return;
            AnimationClip clip = playing;
            float from = clipTime;
            clipTime += deltaTime;
            foreach (AnimationEvent e in clip.events)
            {
                if (e.time >= from && e.time < clipTime && playing == clip && !gameObject.destroyed)
                    gameObject.SendMessage(e.functionName);
            }
            if (playing == clip && clipTime >= clip.length) playing = null;
        }
    }
}
