// Stand-in for the Unity engine, a host program that is not rebuilt here. It holds only the
// members that the scripts in src/ call, and Engine, with which the host in example/ runs frames.
// There is no renderer and no rigid-body physics: a Collider is an axis-aligned box that
// Physics.Raycast can hit, and contacts are handed on by the host through SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
        public static Vector3 operator -(Vector3 a) { return a * -1; }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

        // Rotates v by this unit quaternion.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public class HideInInspector : Attribute
    {
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public class Collision
    {
        public readonly Collider collider;

        public Collision(Collider collider)
        {
            this.collider = collider;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class GameObject
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dropped;
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get; }

        // Live: in the current scene, active, and under active parents only.
        public bool activeInHierarchy
        {
            get { return !dropped && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        // Calls methodName, private or not, on each behaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            // A method that no behaviour has is skipped silently here, while Unity reports an
            // error for a message with no receiver.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    // Positions and rotations are world values; a parent only groups its children.
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform = value;
                // A null parent throws here, because its children list is read, and the old parent
                // keeps this child; Unity accepts null to unparent and moves the child between
                // parents.
                value.children.Add(this);
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);

        // How far along direction the ray from origin enters this box, or infinity when it misses
        // or starts inside.
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            Vector3 centre = transform.position;
            float[] from = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z };
            float[] along = { direction.x, direction.y, direction.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (along[i] == 0)
                {
                    if (Math.Abs(from[i]) > half[i])
                    {
                        return float.PositiveInfinity;
                    }
                    continue;
                }
                float a = (-half[i] - from[i]) / along[i], b = (half[i] - from[i]) / along[i];
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            return enter >= 0 && enter <= exit ? enter : float.PositiveInfinity;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal object Call(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return null;
            }
            object[] arguments = m.GetParameters().Length == 0 ? null : new[] { value };
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Start(this, routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.Start(this, (IEnumerator)Call(methodName), methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.RemoveAll(r => r.routine == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }
    }

    // The engine's loop, for the host.
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string name;
            public float at;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();

        // Runs one frame of the given seconds: Awake and Start once for each new behaviour on a live
        // object, Update for each, then each coroutine whose wait has passed in scaled time.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Awake runs on the next frame here; Unity calls it as the component is added to an
            // active object.
            Each(b => !b.awoken, b => { b.awoken = true; b.Call("Awake"); });
            Each(b => !b.started, b => { b.started = true; b.Call("Start"); });
            Each(b => b.started, b => b.Call("Update"));
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (Time.time >= r.at)
                {
                    Step(r);
                }
            }
        }

        static void Each(Func<MonoBehaviour, bool> due, Action<MonoBehaviour> run)
        {
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                if (b.gameObject.activeInHierarchy && due(b))
                {
                    run(b);
                }
            }
        }

        internal static void Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Routine r = new Routine { owner = owner, routine = routine, name = name };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.routine.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.routine.Current as WaitForSeconds;
            r.at = Time.time + (wait == null ? 0 : wait.seconds);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Physics
    {
        // The nearest live collider that the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
            {
                float distance = c.Enter(origin, direction);
                if (distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = origin + direction * distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return saved.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static string GetString(string key)
        {
            return saved.TryGetValue(key, out object value) && value is string text ? text : "";
        }

        public static void SetString(string key, string value)
        {
            saved[key] = value;
        }

        public static void DeleteAll()
        {
            saved.Clear();
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        // The key that the host holds down.
        public static KeyCode held;

        /// <summary>
        /// Only the one held key reads as down; Unity reports each key the player holds.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return key == held;
        }
    }

    public static class Application
    {
        // Set when the game asks to quit; the process is not ended.
        public static bool quitAsked;

        public static void Quit()
        {
            quitAsked = true;
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for, which the host builds; no scene files exist.
        public static string asked;

        public static void LoadScene(string sceneName)
        {
            // Objects leave the scene at once here, so even the caller stops being live; Unity
            // loads the new scene in the next frame.
            asked = sceneName;
            foreach (GameObject o in Engine.objects)
            {
                o.dropped = true;
            }
            Engine.objects.Clear();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }
}
