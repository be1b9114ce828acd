// Stand-in for the Unity engine, which cannot run here: only the members that the scripts in src/
// and the example call. Engine does the engine's own part: frames, triggers and the scene's objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();

        /// <summary>Start once on each enabled script that has not started, then Update on each enabled script.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(s => !s.started && s.Live()))
            {
                s.started = true;
                s.Send("Start");
            }
            // A script may destroy an object or reload the scene mid-frame; the scripts left behind are skipped.
            foreach (var s in scripts.Where(s => s.Live()))
            {
                s.Send("Update");
            }
        }

        /// <summary>Sends message ("OnTriggerEnter" or "OnTriggerExit") to every script of each object, with the other's collider.</summary>
        public static void Trigger(GameObject a, GameObject b, string message)
        {
            // Delivered to both sides without Unity's requirement that a Rigidbody and an
            // isTrigger collider be involved.
            foreach (var s in a.components.OfType<MonoBehaviour>().ToList()) s.Send(message, b.GetComponent<Collider>());
            foreach (var s in b.components.OfType<MonoBehaviour>().ToList()) s.Send(message, a.GetComponent<Collider>());
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, which calls Awake on a script as soon as AddComponent adds it, this
            // stub sends nothing until the next Frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Matches any object of that name; Unity's Find returns only active objects, which this
        /// stub does not track.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        /// <summary>
        /// Removes the object at once, so later scripts skip it in this frame; Unity destroys it
        /// only after the current update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);

        internal bool Live() => enabled && Engine.objects.Contains(gameObject);

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Collider : Component
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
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

        /// <summary>Moves at most maxDistanceDelta towards target, and returns target itself once it is that close.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
            float distance = Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
            if (distance <= maxDistanceDelta)
                return target;
            float t = maxDistanceDelta / distance;
            return new Vector3(current.x + dx * t, current.y + dy * t, current.z + dz * t);
        }

        /// <summary>
        /// Exact here, unlike Unity's ==, which treats vectors less than about 1e-5 apart as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis never set reads 0 here, where Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    /// <summary>A straight line between two keys, held flat before the first and after the last.</summary>
    public class AnimationCurve
    {
        float timeStart, valueStart, timeEnd, valueEnd;

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

        public float Evaluate(float time) =>
            valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Vector4 color;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>An asset: its values outlive scene loads.</summary>
    public class AudioMixer
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => values[name] = value;

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>What the host registered to build each scene, by build index.</summary>
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static int loads;
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Empties the scene and builds scene sceneBuildIndex again.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Clears and rebuilds at once, even mid-frame; Unity completes a LoadScene load in the
            // next frame.
            Engine.objects.Clear();
            active.buildIndex = sceneBuildIndex;
            loads++;
            builders[sceneBuildIndex]();
        }
    }
}
