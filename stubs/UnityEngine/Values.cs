// Stand-in of the Unity engine (not the engine): vectors, colours, random numbers, time, input,
// the application, resources, logging, scene loading and the Android activity of the game.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }

        // Turns the direction by at most maxRadiansDelta toward the target's and moves the length by
        // at most maxMagnitudeDelta; with a zero-length vector it moves straight toward the target.
        public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
        {
            float cm = current.magnitude, tm = target.magnitude;
            if (cm < 1e-5f || tm < 1e-5f)
                return MoveTowards(current, target, maxMagnitudeDelta);
            Vector3 a = current / cm, b = target / tm;
            float angle = MathF.Acos(Math.Clamp(Dot(a, b), -1f, 1f));
            float length = cm + Math.Clamp(tm - cm, -maxMagnitudeDelta, maxMagnitudeDelta);
            if (angle < 1e-5f)
                return a * length;
            // Spherical step from a toward b within their plane.
            float step = MathF.Min(maxRadiansDelta, angle);
            Vector3 ortho = (b - a * Dot(a, b)).normalized;
            return (a * MathF.Cos(step) + ortho * MathF.Sin(step)) * length;
        }
    }

    /// <summary>Only the Euler angles are kept.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        /// <summary>
        /// This stub's Color has no alpha channel, unlike Unity's Color.
        /// </summary>
        public float r, g, b;

        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

        public static Color red => new Color(1, 0, 0);
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max) => rng.Next(min, max);

        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
                return v;
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>One fixed step of 0.02 s a frame, scaled.</summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>
        /// This stub draws nothing, while Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        static string dataPath;

        /// <summary>
        /// This stub always reports Android, whereas Unity reports the platform actually running,
        /// such as the editor.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        /// <summary>A folder under the user's home unless the host or a test sets another.</summary>
        public static string persistentDataPath
        {
            get => dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".skigame");
            set => dataPath = value;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>Set by the host each frame, as a touch screen would.</summary>
    public static class Input
    {
        public static bool down, held, up;
        public static float mouseX;
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;

        /// <summary>
        /// Only button 0 answers in this stub, while Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Any axis name but Mouse X gives 0 in this stub, while Unity reads its configured axes
        /// and throws for a name that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : 0;
        public static Touch GetTouch(int index) => touches[index];

        /// <summary>No finger on the screen.</summary>
        public static void Release()
        {
            down = held = up = false;
            mouseX = 0;
            touches = new Touch[0];
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is discarded, so unlike Unity no required component is added alongside the one
        /// carrying this attribute.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    /// <summary>
    /// The game's Android activity, stood in: Pay prints the request and answers unpaid, as the
    /// payment SDK's failure callback does; onDestroye ends the program. Nothing here delivers goods.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            if (methodName == "Pay")
            {
                Debug.Log("Pay " + string.Join(", ", args) + ": unpaid");
                GameObject.Find("LiBaoCanvas")?.SendMessage("PaymentFailure", "unpaid");
            }
            else if (methodName == "onDestroye")
                Engine.quit = true;
            else
                throw new InvalidOperationException("The activity has no method " + methodName);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            if (className != "com.unity3d.player.UnityPlayer" || fieldName != "currentActivity")
                throw new InvalidOperationException("No static " + className + "." + fieldName);
            return new T();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
