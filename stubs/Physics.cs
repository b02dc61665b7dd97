// Stand-in for the Unity engine (UnityEngine): 2D physics (box and circle colliders, raycasts, overlaps and the
// contact messages), layers, the camera and touch, mouse and key input. Boxes are axis-aligned.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 center => (Vector2)transform.position + Vector2.Scale(offset, transform.lossyScale);
        internal abstract Vector2 Closest(Vector2 p);
        internal abstract bool Contains(Vector2 p);
        /// <summary>Distance along the ray to the entry point and the surface normal there, or null.</summary>
        internal abstract (float, Vector2)? Enter(Vector2 origin, Vector2 dir);
        internal bool live => enabled && !destroyed && go.activeInHierarchy && !go.prefab;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        Vector2 half => Vector2.Scale(size, new Vector2(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y))) / 2;

        internal override Vector2 Closest(Vector2 p) =>
            new Vector2(Math.Clamp(p.x, center.x - half.x, center.x + half.x), Math.Clamp(p.y, center.y - half.y, center.y + half.y));

        internal override bool Contains(Vector2 p) => Math.Abs(p.x - center.x) < half.x && Math.Abs(p.y - center.y) < half.y;

        internal override (float, Vector2)? Enter(Vector2 origin, Vector2 dir)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector2 normal = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                float c = axis == 0 ? center.x : center.y, h = axis == 0 ? half.x : half.y;
                if (Math.Abs(d) < 1e-7f)
                {
                    if (Math.Abs(o - c) > h) return null;
                    continue;
                }
                float t1 = (c - h - o) / d, t2 = (c + h - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near)
                {
                    near = t1;
                    normal = axis == 0 ? new Vector2(-Math.Sign(d), 0) : new Vector2(0, -Math.Sign(d));
                }
                far = Math.Min(far, t2);
            }
            return near <= far && near >= 0 ? (near, normal) : null;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float worldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        internal override Vector2 Closest(Vector2 p)
        {
            Vector2 d = p - center;
            return d.magnitude <= worldRadius ? p : center + d.normalized * worldRadius;
        }

        internal override bool Contains(Vector2 p) => (p - center).magnitude < worldRadius;

        internal override (float, Vector2)? Enter(Vector2 origin, Vector2 dir)
        {
            Vector2 m = origin - center;
            float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - worldRadius * worldRadius, disc = b * b - c;
            if (disc < 0) return null;
            float t = -b - MathF.Sqrt(disc);
            return t >= 0 ? (t, (origin + dir * t - center).normalized) : null;
        }
    }

    /// <summary>
    /// Empty in this stub: a body never moves, falls or gets a collision response, and its only use
    /// is to mark which collider pairs get contact messages, while in Unity the physics engine
    /// simulates it.
    /// </summary>
    public class Rigidbody2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        /// <summary>Unity's built-in layers keep their numbers; other names are numbered from 8 as first used.</summary>
        public static int NameToLayer(string name)
        {
            // An unknown name is added and numbered here, so GetMask also gains a bit for it,
            // while Unity's NameToLayer returns -1 for a layer that is not defined.
            if (!names.Contains(name)) names.Add(name);
            return names.IndexOf(name);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        /// <summary>Every layer but Ignore Raycast (2).</summary>
        public const int DefaultRaycastLayers = -5;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders(int mask) =>
            Host.objects.Where(g => (mask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.live).ToList();

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D) (a, b) = (b, a);
            return b.Contains(a.Closest(b.center)) || a.Contains(b.center);
        }

        /// <summary>The nearest hit; a ray that starts inside a collider hits it at its origin, normal against the ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) return default;
            foreach (Collider2D c in Colliders(layerMask))
            {
                var entry = c.Contains(origin) ? (0f, -dir) : c.Enter(origin, dir);
                if (entry is (float t, Vector2 normal) && t <= distance && t < best.distance)
                    best = new RaycastHit2D { collider = c, point = origin + dir * t, normal = normal, distance = t };
            }
            return best.collider ? best : default;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).Where(c => (c.Closest(point) - point).magnitude < radius).ToArray();

        /// <summary>Sends the enter and exit messages for pairs in which at least one object has a Rigidbody2D.</summary>
        internal static void Contacts()
        {
            var all = Colliders(-1).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].go != all[j].go && (all[i].GetComponent<Rigidbody2D>() || all[j].GetComponent<Rigidbody2D>()) && Overlap(all[i], all[j]))
                        now.Add((all[i], all[j]));
            // Only Enter and Exit messages are sent from this stub, never OnTriggerStay2D or
            // OnCollisionStay2D, which Unity sends on each physics step while a pair keeps
            // touching.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Message(pair, "Enter");
            // A pair whose collider was disabled, destroyed or deactivated is dropped here without
            // an Exit message, while Unity by default (Physics2D.callbacksOnDisable) sends the
            // exit callback when a collider is disabled.
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToList()) Message(pair, "Exit");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Message((Collider2D a, Collider2D b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
            {
                object arg = trigger ? other : new Collision2D { gameObject = other.gameObject, collider = other };
                Host.SendAll(self.gameObject, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", arg);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main =>
            Host.Findable().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Always maps as an orthographic camera that is not rotated, whatever the camera's
            // settings, unlike Unity, which also handles perspective and rotated cameras.
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x - Screen.width / 2f) * unit, at.y + (p.y - Screen.height / 2f) * unit, at.z + p.z);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static Vector3 mouse;
        internal static bool held, wasHeld, down, up;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();

        public static Touch[] touches => (Touch[])touchList.Clone();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static Vector3 mousePosition => mouse;
        /// <summary>
        /// Buttons other than 0 always read false in this stub, while Unity also reports buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            (keys, keysNext) = (keysNext, keys);
        }

        internal static void EndFrame()
        {
            wasHeld = held;
            down = up = false;
            keys.Clear();
        }

        internal static void Reset()
        {
            touchList = new Touch[0];
            mouse = Vector3.zero;
            held = wasHeld = down = up = false;
            keys.Clear();
            keysNext.Clear();
        }
    }
}
