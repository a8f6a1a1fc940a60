// Stand-in for the Unity engine (UnityEngine), which cannot run here: not the engine, a plain headless
// host with only the members that the game's scripts call, and Engine for the host's side. It draws
// nothing; instead it prints one line per visible effect, with the game time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here; in Unity it only labels fields in the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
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

        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (value != active) Engine.Log(this, value ? "shown" : "hidden");
            active = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Log(obj, "destroyed");
            Engine.doomed.Add(obj);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        /// <summary>The stand-in does not turn objects: forward is always +z.</summary>
        public Vector3 forward => new Vector3(0, 0, 1);
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (value != on) Engine.Log(gameObject, GetType().Name + (value ? " on" : " off"));
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class Animation : Behaviour
    {
        public string lastClip;

        public void Play(string animation)
        {
            lastClip = animation;
            Engine.Log(gameObject, "Animation " + animation);
        }
    }

    public class Animator : Behaviour
    {
        public string lastClip;

        public void Play(string stateName)
        {
            lastClip = stateName;
            Engine.Log(gameObject, "Animator " + stateName);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public int playCount;

        public void Play()
        {
            playCount++;
            Engine.Log(gameObject, "AudioSource plays");
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<string> down = new HashSet<string>();

        public static bool GetKeyDown(string name) => down.Contains(name);

        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());

        /// <summary>The host's key press: down for the next frame only.</summary>
        public static void Press(string name) => down.Add(name);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write("Log: " + message);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s, unlike Unity, where deltaTime is the measured length of the last frame;
        /// here every second of game time is exactly 50 frames.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>The ray hits what the view points at (Engine.pointer), if it is there and shown.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            var target = Engine.pointer;
            bool hit = target != null && target.activeSelf && !target.destroyed;
            hitInfo = new RaycastHit { distance = hit ? Vector3.Distance(origin, target.transform.position) : 0f };
            return hit;
        }
    }

    /// <summary>
    /// The host's side: a fresh scene, the object the view points at, and frames run as Unity runs
    /// them, at a fixed Time.deltaTime.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes =
            new List<(MonoBehaviour, string, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static GameObject pointed;
        static bool running;
        internal static int frame;

        /// <summary>What the view points at; null for nothing.</summary>
        public static GameObject pointer;

        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            touching.Clear();
            Input.down.Clear();
            pointer = pointed = null;
            running = false;
            frame = 0;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        /// <summary>An object of the scene by name, shown or hidden; null once it is destroyed.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(o => o.name == name);

        public static void Run(float seconds)
        {
            for (int i = (int)MathF.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            running = true;
            foreach (var b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }

            var colliders = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Any two enabled colliders whose positions lie within 1 unit touch, whatever
                    // their shapes, and they fire OnTriggerEnter. Unity instead tests the collider
                    // shapes and sends trigger messages only when one of the colliders is marked
                    // as a trigger.
                    if (Vector3.Distance(a.transform.position, b.transform.position) > 1f) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a.gameObject, "OnTriggerEnter", b);
                    Send(b.gameObject, "OnTriggerEnter", a);
                }
            touching = now;

            if (pointed != pointer && pointed != null) Send(pointed, "OnMouseExit");
            pointed = pointer;
            // OnMouseOver goes to whatever shown object the pointer names, with no collider
            // needed, unlike Unity, which sends it only while the mouse is over the object's
            // collider.
            if (pointer != null && pointer.activeSelf) Send(pointer, "OnMouseOver");

            foreach (var b in Behaviours())
                if (b.started && b.enabled && b.gameObject.activeSelf) Call(b, "Update");

            bool Due((MonoBehaviour, string, float due) i) => i.due <= Time.time + 0.001f;
            var due = invokes.Where(Due).OrderBy(i => i.due).ToList();
            invokes.RemoveAll(Due);
            foreach (var (owner, method, _) in due) Call(owner, method);

            foreach (var o in doomed)
            {
                o.destroyed = true;
                objects.Remove(o);
                invokes.RemoveAll(i => i.owner.gameObject == o);
            }
            doomed.Clear();
            Input.down.Clear();
            frame++;
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Send(GameObject target, string method, params object[] args)
        {
            if (!target.destroyed)
                foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, method, args);
        }

        static void Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Log(GameObject source, string what) => Write(source.name + ": " + what);

        internal static void Write(string line)
        {
            if (running) Console.WriteLine(FormattableString.Invariant($"[{Time.time,7:F2}] {line}"));
        }
    }
}
