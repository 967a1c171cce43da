// Stand-in of the Unity engine (not the engine): objects, components, behaviours and transforms,
// written from what the game's scripts and the console host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as the scripts' null checks expect.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(GameObject target) => target.keep = true;

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep, prefab;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.roots.Add(this);
            Engine.Refresh(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T);

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            foreach (var go in Engine.Tree(this, false))
                found.AddRange(go.components.OfType<T>());
            return found.ToArray();
        }

        // Active objects only, as the engine's Find.
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(go => go.name == name);

        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        // Brings the component in line with its object's activation; behaviours get their messages here.
        internal virtual void Sync() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, isOn;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                    return;
                isEnabled = value;
                if (gameObject != null)
                    Engine.Refresh(gameObject);
            }
        }

        internal override void Sync()
        {
            if (destroyed)
                return;
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            bool on = gameObject.activeInHierarchy && isEnabled && !destroyed;
            if (on == isOn)
                return;
            isOn = on;
            // Going off calls nothing here, while Unity sends OnDisable.
            if (on)
            {
                Enabled();
                Engine.Call(this, "OnEnable");
            }
        }

        internal virtual void Enabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName, (IEnumerator)Engine.Call(this, methodName));

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, null, routine);

        public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 angles;
        public Vector3 localPosition;

        public Transform parent => parentTransform;
        public int childCount => children.Count;

        // No parent rotation or scale: a child's position is its parent's plus its own.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = angles };
            set => eulerAngles = value.eulerAngles;
        }

        public Vector3 forward => Turn(new Vector3(0, 0, 1));
        public Vector3 right => Turn(new Vector3(1, 0, 0));

        const float Rad = MathF.PI / 180f;

        static float Wrap(float a) => ((a % 360f) + 360f) % 360f;

        // Turns v by the rotation: roll about z, then pitch about x, then yaw about y.
        Vector3 Turn(Vector3 v)
        {
            float rx = angles.x * Rad, ry = angles.y * Rad, rz = angles.z * Rad;
            v = new Vector3(v.x * MathF.Cos(rz) - v.y * MathF.Sin(rz), v.x * MathF.Sin(rz) + v.y * MathF.Cos(rz), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(rx) - v.z * MathF.Sin(rx), v.y * MathF.Sin(rx) + v.z * MathF.Cos(rx));
            return new Vector3(v.x * MathF.Cos(ry) + v.z * MathF.Sin(ry), v.y, -v.x * MathF.Sin(ry) + v.z * MathF.Cos(ry));
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only direct children with an exactly matching name are found. Unity's Transform.Find
        /// also follows a path through grandchildren.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        // The world position stays, as the engine's SetParent does by default.
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null)
            {
                p.children.Add(this);
                foreach (var go in Engine.Tree(gameObject, true))
                    go.prefab = p.gameObject.prefab;
            }
            else if (!gameObject.prefab)
                Engine.roots.Add(gameObject);
            position = world;
            Engine.Refresh(gameObject);
        }

        public void Translate(Vector3 translation) => position += Turn(translation);

        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : Turn(translation);

        /// <summary>
        /// The Euler angles are simply added. Unity's Rotate composes the turn with the current
        /// rotation about local axes, which can differ once more than one axis is turned.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 k = axis.normalized, v = position - point;
            float r = angle * Rad, cos = MathF.Cos(r), sin = MathF.Sin(r);
            // Rodrigues' rotation: a positive angle about up turns +z toward +x, as yaw does.
            Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            float dot = k.x * v.x + k.y * v.y + k.z * v.z;
            position = point + v * cos + cross * sin + k * (dot * (1 - cos));
            eulerAngles = angles + k * angle;
        }
    }
}
