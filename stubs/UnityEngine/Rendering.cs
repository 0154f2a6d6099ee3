// Stand-in for the Unity engine's rendering, animation and sound: each keeps what it was told,
// nothing is drawn or played. Clips, sprites and materials are blank placeholders with a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material(string name) { this.name = name; }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        internal bool visible;
    }

    public class LineRenderer : Renderer
    {
        /// <summary>
        /// Holds exactly two points with no positionCount, unlike Unity's LineRenderer, whose point
        /// count can be changed.
        /// </summary>
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger set, in order.</summary>
        public List<string> triggered { get; } = new List<string>();
        public void SetTrigger(string name) { triggered.Add(name); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
    }
}
