// Stand-in for Unity's runtime API (UnityEngine): rendering, audio, animation and camera. Nothing is drawn or
// played; these keep their state so it can be read back. Camera maps screen and world points.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>A stable id per property name.</summary>
        public static int PropertyToID(string name)
        {
            lock (ids) { if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1; return id; }
        }
    }

    /// <summary>A property bag.</summary>
    public class Material : Object
    {
        internal readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => props[name] = value;
        public void SetInt(string name, int value) => props[name] = value;
        public void SetColor(string name, Color value) => props[name] = value;
        public void SetTextureScale(int nameID, Vector2 value) => props["#" + nameID + "_scale"] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        [SerializeField] int m_SortingOrder;
        /// <summary>Like Unity, reading gives this renderer its own material instance.</summary>
        public Material material { get => m_Material ??= new Material { name = "Default-Material" }; set => m_Material = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = new Vector3[2];
        public int positionCount
        {
            get => m_Positions.Length;
            set { var p = m_Positions; System.Array.Resize(ref p, System.Math.Max(0, value)); m_Positions = p; }
        }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
    }

    public class AudioClip : Object
    {
        [SerializeField] float m_Length = 1f;
        public float length => m_Length;
    }

    /// <summary>Records what it would play: isPlaying after Play until Stop/Pause; one-shots in oneShots.</summary>
    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool isPlaying { get; private set; }
        /// <summary>Every clip given to PlayOneShot, in order (stand-in only, for tests).</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// Here isPlaying stays true after Play even with no clip and never ends by itself, unlike
        /// Unity, where a non-looping clip stops playing when it finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }
    }

    /// <summary>Keeps its bools; triggers are dropped.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public bool GetBool(string name) => bools.TryGetValue(name, out var b) && b;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) { }
    }

    /// <summary>An orthographic camera: world = position + (screen - screenCentre) * (2 * m_OrthographicSize / pixelHeight).</summary>
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> all = new List<Camera>();
        [SerializeField] float m_OrthographicSize = 5f;
        /// <summary>
        /// Screen size is fixed here at 1920 by 1080 pixels, whereas Unity reports the real size of
        /// the screen or render target, so point conversions only match a 1080-pixel-high view.
        /// </summary>
        public int pixelWidth => 1920;
        public int pixelHeight => 1080;

        internal override void OnAttached() => all.Add(this);

        /// <summary>The first live enabled camera tagged "MainCamera", else the first live camera.</summary>
        public static Camera main
        {
            get
            {
                var live = all.Where(c => !c.destroyed && c.gameObject.IsLive && c.gameObject.activeInHierarchy).ToArray();
                return live.FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera") ?? live.FirstOrDefault();
            }
        }

        float Scale => 2f * m_OrthographicSize / pixelHeight;
        /// <summary>
        /// The z of the input passes through unchanged, whereas Unity treats it as the distance in
        /// front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * Scale, c.y + (p.y - pixelHeight / 2f) * Scale, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Scale + pixelWidth / 2f, (p.y - c.y) / Scale + pixelHeight / 2f, p.z);
        }
    }

    /// <summary>Draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
