// Stand-in of the Unity engine (not the engine): the scene, the frame loop, messages, Invoke,
// coroutines, destroys, contacts and scene loading. The console host builds the scenes and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string name, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<Object, double> destroys = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        internal static double now;
        internal static int frame;
        static int? pendingScene;

        /// <summary>The host's builder of each scene, by build index.</summary>
        public static Action[] scenes;
        /// <summary>True while a builder runs: objects get no messages until the scene is built.</summary>
        internal static bool building;
        /// <summary>Set when the activity ends the program.</summary>
        public static bool quit;
        /// <summary>Exceptions thrown by the scripts, each printed and counted, as the engine logs them.</summary>
        public static int errors;

        public static void Reset()
        {
            scene = null;
            roots.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); contacts.Clear();
            Resources.assets.Clear();
            now = 0; frame = 0; pendingScene = null; quit = false; errors = 0;
            Time.timeScale = 1;
            Input.Release();
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        /// <summary>The object and its subtree, depth first; with all, inactive ones too.</summary>
        internal static IEnumerable<GameObject> Tree(GameObject go, bool all)
        {
            if (!all && !go.activeInHierarchy)
                yield break;
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject, all))
                    yield return g;
        }

        static List<GameObject> scene;

        /// <summary>The active objects of the scene, in order; kept until something changes.</summary>
        public static List<GameObject> Scene() => scene ??= roots.ToArray().SelectMany(r => Tree(r, false)).ToList();

        internal static void Refresh(GameObject go)
        {
            scene = null;
            if (building || go.prefab)
                return;
            foreach (var g in Tree(go, true).ToList())
                foreach (var c in g.components.ToArray())
                    c.Sync();
        }

        internal static object Call(object target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                errors++;
                Console.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        internal static void Send(GameObject go, string name, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed)
                    Call(b, name, arg);
        }

        static List<MonoBehaviour> Live() => Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.isOn).ToList();

        /// <summary>One frame: Start, a FixedUpdate step with contacts, Update, coroutines, Invokes, animation events, destroys, a scene load.</summary>
        public static void Frame()
        {
            frame++;
            now += Time.deltaTime;
            Starts();
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Contacts(ref contacts);
            }
            Each("Update");
            foreach (var r in routines.ToArray())
            {
                if (!routines.Contains(r) || r.frame >= frame || !Due(r.wake))
                    continue;
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else
                    Step(r);
            }
            foreach (var i in invokes.Where(i => Due(i.due)).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed)
                    Call(i.owner, i.name);
            }
            foreach (var a in Scene().SelectMany(g => g.components.OfType<Animator>()).Where(a => a.isOn).ToList())
                a.Advance(Time.deltaTime);
            foreach (var d in destroys.Where(d => Due(d.Value)).ToList())
            {
                destroys.Remove(d.Key);
                DestroyNow(d.Key);
            }
            if (pendingScene is int index)
            {
                Load(index);
                Starts();
            }
        }

        // Start, before the first Update; a new scene's runs as it loads, before anything is shown.
        static void Starts()
        {
            foreach (var b in Live())
                if (b.isOn && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        // Game time sums steps of 0.02 s, so a timer is due within a small tolerance.
        static bool Due(double time) => time <= now + 1e-6;

        static void Each(string message)
        {
            foreach (var b in Live())
                if (b.isOn && b.started && !b.destroyed)
                    Call(b, message);
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            if (body == null)
                return;
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
        }

        // Runs the coroutine to its next yield: WaitForSeconds waits in game time, anything else one frame.
        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                errors++;
                Console.WriteLine("Exception in coroutine " + r.name + ": " + e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.wake = now + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed)
                return;
            double due = now + t;
            if (!destroys.TryGetValue(obj, out var old) || due < old)
                destroys[obj] = due;
        }

        static void DestroyNow(Object obj)
        {
            scene = null;
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                foreach (var g in Tree(go, true).ToList())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void LoadScene(int index) => pendingScene = index;

        /// <summary>Destroys every root not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
        public static void Load(int index)
        {
            pendingScene = null;
            foreach (var go in roots.Where(r => !r.keep).ToList())
                DestroyNow(go);
            var kept = roots.ToList();
            building = true;
            try
            {
                scenes[index]();
            }
            finally
            {
                building = false;
            }
            foreach (var go in roots.Except(kept).ToList())
                Refresh(go);
        }

        /// <summary>Takes a host-built object out of the scene, to serve as a prefab or resource.</summary>
        public static GameObject Prefab(GameObject go)
        {
            scene = null;
            roots.Remove(go);
            foreach (var g in Tree(go, true))
                g.prefab = true;
            return go;
        }

        internal static GameObject Clone(GameObject original)
        {
            bool wasBuilding = building;
            building = true;
            var copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            building = wasBuilding;
            Refresh(copy);
            return copy;
        }

        // A fresh component of each type with its public fields copied; children cloned beneath.
        static GameObject Copy(GameObject src, Transform parent)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            if (parent != null)
                go.transform.SetParent(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.eulerAngles = src.transform.eulerAngles;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(n, f.GetValue(c));
                if (c is Behaviour b)
                    ((Behaviour)n).enabled = b.enabled;
                go.Attach(n);
            }
            foreach (var child in src.transform.children)
                Copy(child.gameObject, go.transform);
            return go;
        }
    }
}
