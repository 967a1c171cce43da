// Stand-in of the Unity engine (not the engine): box physics, animation, sound, particles, cameras
// and art. Nothing is drawn or heard; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        internal Vector3 Min => transform.position + center - size / 2;
        internal Vector3 Max => transform.position + center + size / 2;
    }

    /// <summary>
    /// Empty here: unlike Unity's Rigidbody, it applies no gravity or velocity. It only marks a box
    /// to be checked in Contacts.
    /// </summary>
    public class Rigidbody : Component { }

    public class Collision
    {
        internal Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static List<GameObject> boxesScene;
        static int boxesFrame;
        static List<BoxCollider> boxes;
        static (Vector3 min, Vector3 max)[] bounds;

        static List<BoxCollider> Boxes()
        {
            if (boxesScene != Engine.Scene())
            {
                boxesScene = Engine.Scene();
                boxes = boxesScene.SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
                boxesFrame = -1;
            }
            return boxes;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest box along the ray; a box that holds the origin is skipped. Boxes are placed once a frame.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            var all = Boxes();
            if (boxesFrame != Engine.frame)
            {
                boxesFrame = Engine.frame;
                bounds = all.Select(b => (b.Min, b.Max)).ToArray();
            }
            hitInfo = default;
            float best = maxDistance;
            Vector3 o = ray.origin, d = ray.direction;
            for (int i = 0; i < bounds.Length; i++)
            {
                var (min, max) = bounds[i];
                if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z)
                    continue;
                float near = 0, far = best;
                if (Slab(o.x, d.x, min.x, max.x, ref near, ref far) && Slab(o.y, d.y, min.y, max.y, ref near, ref far) && Slab(o.z, d.z, min.z, max.z, ref near, ref far))
                {
                    best = near;
                    hitInfo.transform = all[i].transform;
                }
            }
            return hitInfo.transform != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (MathF.Abs(d) < 1e-9f)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return near <= far;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>
        /// A pair that begins to overlap, at least one with a Rigidbody, sends OnTriggerEnter to both
        /// when either is a trigger, else OnCollisionEnter.
        /// </summary>
        internal static void Contacts(ref HashSet<(int, int)> previous)
        {
            var now = new HashSet<(int, int)>();
            var all = Boxes();
            var bodies = all.Where(c => c.GetComponent<Rigidbody>() != null).ToList();
            foreach (var a in bodies)
                foreach (var b in all)
                {
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    if (a.gameObject == b.gameObject || now.Contains(key) || !Overlap(a, b))
                        continue;
                    now.Add(key);
                    if (previous.Contains(key))
                        continue;
                    // Only enter messages are sent. Unity also sends Stay and Exit messages for
                    // triggers and collisions.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            previous = now;
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
        /// <summary>Set by the host: the bool that starts the clip, or null to play it each time the object is enabled.</summary>
        public string startBool;
        readonly List<AnimationEvent> added = new List<AnimationEvent>();

        public AnimationEvent[] events => added.ToArray();

        public void AddEvent(AnimationEvent evt) => added.Add(evt);
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;
    }

    /// <summary>Plays one clip at a time and sends its events to its object by SendMessage as their time passes.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        AnimationClip playing;
        float clipTime;
        int fired;

        void Play(AnimationClip clip)
        {
            playing = clip;
            clipTime = 0;
            fired = 0;
        }

        internal override void Enabled() => Play(runtimeAnimatorController.animationClips.FirstOrDefault(c => c.startBool == null));

        public void SetBool(string name, bool value)
        {
            var clip = runtimeAnimatorController.animationClips.FirstOrDefault(c => c.startBool == name);
            if (value && clip != null)
                Play(clip);
            else if (!value && playing == clip)
                playing = null;
        }

        internal void Advance(float dt)
        {
            if (playing == null)
                return;
            clipTime += dt;
            var due = playing.events.OrderBy(e => e.time).Skip(fired).TakeWhile(e => e.time <= clipTime).ToList();
            fired += due.Count;
            foreach (var e in due)
                Engine.Send(gameObject, e.functionName, null);
            if (clipTime >= playing.length && fired >= playing.events.Length)
                playing = null;
        }
    }

    public class AudioClip : Object { }

    /// <summary>Silent.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play() { }

        public void Pause() { }
    }

    public class Material : Object
    {
        public Color color;
    }

    public class TrailRenderer : Component
    {
        public Material material = new Material();
    }

    /// <summary>A blank placeholder image.</summary>
    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Scene().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    /// <summary>Plays from its activation for its duration; emits nothing visible.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool enableEmission { get; set; } = true;
        double started = double.NaN;

        internal override void Sync()
        {
            if (!gameObject.activeInHierarchy)
                started = double.NaN;
            else if (double.IsNaN(started))
                started = Engine.now;
        }

        public void Play(bool withChildren)
        {
            foreach (var ps in withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this })
                ps.started = Engine.now;
        }

        /// <summary>
        /// Alive here means only that less than duration has passed since start. Unity's IsAlive
        /// also counts particles that are still live, and looping systems.
        /// </summary>
        public bool IsAlive(bool withChildren) => (withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this }).Any(ps => Engine.now - ps.started < ps.duration);
    }
}
