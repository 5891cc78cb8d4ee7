// Stand-in for the Unity engine: objects, components, transforms, maths, time, saved prefs, animator,
// audio and the 2D body, with only the members the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        // Destroys a GameObject with its components and children.
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            Host.Objects.Remove(go);
            go.transform.children.ForEach(t => Destroy(t.gameObject));
        }
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.Objects.Add(this);
        }
        /// <summary>
        /// Checks only the object's own flag; Unity's Find also skips objects under an inactive
        /// parent.
        /// </summary>
        public static GameObject Find(string name) => Host.Objects.Find(o => o.activeSelf && o.name == name);
        /// <summary>
        /// A tag that no active object carries gives null; Unity throws when the tag is not defined
        /// at all.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.Objects.Find(o => o.activeSelf && o.tag == tag);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // A RectTransform added to an object takes the place of its Transform; Awake runs at once on
        // an active object.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            if (activeSelf)
                c.Call("Awake");
            return c;
        }
    }

    public class Component : Object
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive children are searched too; Unity's default skips them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.GetComponentInChildren<T>();
            return found;
        }

        // Calls the named method, private ones too, on each script of the object; one must have it.
        public void SendMessage(string methodName)
        {
            Component[] receivers = gameObject.components.Where(c => c.Method(methodName) != null).ToArray();
            if (receivers.Length == 0)
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + gameObject.name);
            foreach (Component c in receivers)
                c.Call(methodName);
        }
        MethodInfo Method(string methodName) => GetType().GetMethod(methodName, Any, Type.EmptyTypes);
        internal void Call(string methodName) => Method(methodName)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition, so the world position shifts with the new parent, whereas Unity
            // keeps the world position; null throws here, while Unity unparents.
            set
            {
                parentTransform = value;
                value.children.Add(this);
            }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public float sqrMagnitude => x * x + y * y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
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
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static int Max(int a, int b) => Math.Max(a, b);
        // Halves round to even, as in the engine.
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // Saved values, kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> saved = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => saved[key] = value;
        public static int GetInt(string key) => saved.GetValueOrDefault(key);
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void DeleteAll() => saved.Clear();
    }

    public class Animator : Component
    {
        public float speed = 1;
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
