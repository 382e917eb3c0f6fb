// Stand-in for the Unity engine, not the engine: the built-in components that the game's scripts
// use, holding their values; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName;
        public Vector3 size = new Vector3(1, 1, 0);

        public Bounds bounds
        {
            get { return new Bounds(transform.position, size); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        /// <summary>The values set, for the host to read back.</summary>
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;

        public void Play()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        /// <summary>Linear drag: the share of velocity lost per second.</summary>
        public float drag;
    }

    /// <summary>A box around its object; a trigger sees Rigidbody2D positions enter it.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 0);

        internal bool Contains(Vector3 point)
        {
            Vector3 c = transform.position;
            return Mathf.Abs(point.x - c.x) <= size.x / 2 && Mathf.Abs(point.y - c.y) <= size.y / 2;
        }
    }

    /// <summary>Screen and world coordinates are the same here.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize;

        public static Camera main
        {
            get
            {
                GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
                return cameras.Length == 0 ? null : cameras[0].GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
