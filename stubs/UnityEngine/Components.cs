// Stand-in for the Unity engine's built-in components (UnityEngine): renderers, audio, animator, colliders,
// particles and the camera. They keep the state the game sets and reads back; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    /// <summary>Plays for its duration from the first time it is asked.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float start = -1;
        public bool isPlaying => Time.time < (start < 0 ? start = Time.time : start) + duration;
    }

    /// <summary>Prints what it plays; it plays for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float end;
        public bool isPlaying => clip != null && Time.time < end;

        public void Play()
        {
            Debug.Log(name + " plays " + (clip != null ? clip.name : "nothing"));
            if (clip != null) end = Time.time + clip.length;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
            => Debug.Log("sound " + (clip != null ? clip.name : "nothing"));
    }

    /// <summary>Keeps its parameters.</summary>
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public override string ToString() => string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>A box of the given size, scaled with the object, around its position.</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
    }
    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }
    public class BoxCollider2D : Collider2D { }
    public class Rigidbody : Component { }
    public class Rigidbody2D : Component { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    /// <summary>A fixed camera looking along z at a 1280 x 720 screen, 100 pixels a unit, the screen's centre at 0,0.</summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100, Width = 1280, Height = 720;
        static Camera camera;
        /// <summary>
        /// Unity finds a camera tagged MainCamera and gives null if there is none; this builds one
        /// on first use and keeps it out of the scene as a prefab, so FindObjectsOfType never lists
        /// it.
        /// </summary>
        public static Camera main => camera ?? (camera = Engine.Prefab(new GameObject("Main Camera", typeof(Camera))).GetComponent<Camera>());
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3((p.x - Width / 2) / PixelsPerUnit, (p.y - Height / 2) / PixelsPerUnit, 0);
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(p.x * PixelsPerUnit + Width / 2, p.y * PixelsPerUnit + Height / 2, 0);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p) + new Vector3(0, 0, -10), new Vector3(0, 0, 1));
    }

    /// <summary>Box colliders that overlap raise the trigger messages each frame, where one of the two has a rigidbody.</summary>
    public static class Physics
    {
        static HashSet<(Component, Component, string)> touching = new HashSet<(Component, Component, string)>();

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hit)
        {
            // Unity sweeps the sphere along the ray; this only checks a box the sphere's width at
            // the ray origin, in x and y, and takes the first collider in scene order, not the
            // nearest.
            hit = new RaycastHit { collider = Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.enabled && Overlap(c, c.size, ray.origin, Vector3.one * radius * 2)) };
            return hit.collider != null;
        }

        static bool Overlap(Component a, Vector3 sizeA, Vector3 pb, Vector3 extent)
        {
            Vector3 pa = a.transform.position, ea = Vector3.Scale(sizeA, a.transform.lossyScale);
            return Math.Abs(pa.x - pb.x) * 2 <= Math.Abs(ea.x) + Math.Abs(extent.x) && Math.Abs(pa.y - pb.y) * 2 <= Math.Abs(ea.y) + Math.Abs(extent.y);
        }

        internal static void Step()
        {
            var now = new HashSet<(Component, Component, string)>();
            // There is no isTrigger flag: any overlapping pair with a rigidbody gets trigger
            // messages, where Unity would send collision messages for two solid colliders.
            Pairs(Object.FindObjectsOfType<Collider>().Where(c => c.enabled).Select(c => ((Component)c, c.size, c.GetComponent<Rigidbody>() != null)).ToList(), "", now);
            Pairs(Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).Select(c => ((Component)c, (Vector3)c.size, c.GetComponent<Rigidbody2D>() != null)).ToList(), "2D", now);
            foreach (var pair in touching.Where(p => !now.Contains(p))) Both(pair, "OnTriggerExit");
            touching = now;
        }

        static void Pairs(List<(Component c, Vector3 size, bool body)> all, string suffix, HashSet<(Component, Component, string)> now)
        {
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    if (!(a.body || b.body) || a.c.gameObject == b.c.gameObject || !Overlap(a.c, a.size, b.c.transform.position, Vector3.Scale(b.size, b.c.transform.lossyScale))) continue;
                    var pair = (a.c, b.c, suffix);
                    now.Add(pair);
                    Both(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
                }
        }

        static void Both((Component a, Component b, string suffix) pair, string message)
        {
            Engine.Send(pair.a.gameObject, message + pair.suffix, pair.b);
            Engine.Send(pair.b.gameObject, message + pair.suffix, pair.a);
        }
    }
}
