// Stand-in for the Unity engine: renderers, cameras, particle systems and audio. Nothing is drawn and no
// sound is played; each keeps the state that the scripts set and read (colours, sprites, playing or not,
// an audio clip running out after its length in real time).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material _material;
        public Material material { get => _material ??= new Material(); set => _material = value; }
        internal override void Copied() { if (_material != null) _material = new Material { color = _material.color }; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>The sprite's size in world units, set by the host in place of the missing art.</summary>
        public Vector2 size = Vector2.one;
        public Bounds bounds { get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(size.x * System.Math.Abs(s.x), size.y * System.Math.Abs(s.y), 0)); } }
    }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        /// <summary>
        /// Both widths are ignored in this stub, whereas Unity's SetWidth sets the line's start and
        /// end width.
        /// </summary>
        public void SetWidth(float start, float end) { }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        internal override void Copied() { base.Copied(); positions = (Vector3[])positions.Clone(); }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class ParticleSystem : Component
    {
        Color startColor = Color.white;
        bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Pause() => playing = false;
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>
        /// Only the name and the length in seconds are kept in this stub; channels, stream and any
        /// sample data are dropped, unlike Unity's clip.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = lengthSamples / (float)frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool playing, paused;
        double startedAt, elapsedAtPause;

        double Elapsed => paused ? elapsedAtPause : Engine.unscaledTime - startedAt;
        /// <summary>
        /// Pitch is ignored here, so a clip runs out after its length in real time at any pitch,
        /// while in Unity a higher pitch ends it sooner.
        /// </summary>
        public bool isPlaying => playing && !paused && clip != null && (loop || Elapsed < clip.length);
        public void Play() { playing = true; paused = false; startedAt = Engine.unscaledTime; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (isPlaying) { elapsedAtPause = Elapsed; paused = true; } }
        public void UnPause() { if (paused) { paused = false; startedAt = Engine.unscaledTime - elapsedAtPause; } }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}

namespace UnityEngine.Experimental.U2D.Animation
{
    /// <summary>The sprites of each category and label (the host fills it in place of the library asset).</summary>
    public class SpriteLibrary : Behaviour
    {
        public readonly Dictionary<(string category, string label), Sprite> sprites = new Dictionary<(string, string), Sprite>();
    }

    public class SpriteResolver : Behaviour
    {
        string category, label;
        public bool SetCategoryAndLabel(string category, string label) { this.category = category; this.label = label; return true; }
        public bool ResolveSpriteToSpriteRenderer()
        {
            SpriteLibrary library = null;
            for (var t = transform; t != null && !library; t = t.parent) library = t.gameObject.GetComponent<SpriteLibrary>();
            var renderer = GetComponent<SpriteRenderer>();
            if (!library || !renderer || !library.sprites.TryGetValue((category, label), out var sprite)) return false;
            renderer.sprite = sprite;
            return true;
        }
    }
}
