// Stand-in for the Unity player (not the real engine): the frame loop, scene loading, cloning and the host's own calls.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// What the host program does around the scripts: runs frames in real time, feeds the mouse,
    /// clicks UI buttons, sets inspector fields, builds scenes and lists what is on screen.
    /// </summary>
    public static class Host
    {
        public static TextWriter Output = Console.Out;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Loop loop = new Loop();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;
        static bool building;
        internal static string activeScene, pendingScene;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Marks a built object as an asset: outside the scene, it gets no calls.</summary>
        public static T Prefab<T>(T asset) where T : Object
        {
            void Remove(GameObject g) { scene.Remove(g); foreach (Transform c in g.transform) Remove(c.gameObject); }
            Remove(asset as GameObject ?? ((Component)(object)asset).gameObject);
            return asset;
        }

        /// <summary>Loads a scene between frames.</summary>
        public static void Load(string sceneName) => InLoop(() =>
        {
            pendingScene = sceneName;
            LoadNow();
        });

        static void InLoop(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(loop);
            try { action(); }
            finally { SynchronizationContext.SetSynchronizationContext(previous); }
        }

        /// <summary>One frame: input, Start, Update, coroutines, tweens, async continuations, destroys, scene load.</summary>
        public static void Frame(Action input = null) => InLoop(() =>
        {
            double now = clock.Elapsed.TotalSeconds;
            Time.deltaTime = (float)Math.Min(now - lastFrame, 1 / 3.0);
            lastFrame = now;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            if (input != null) Call(input);
            var behaviours = FindBehaviours();
            foreach (var b in behaviours.Where(b => !b.started && Live(b))) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.Where(b => b.started && Live(b))) Call(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.resumeWhen()) Advance(r);
            }
            DG.Tweening.Tweener.Step(Time.deltaTime);
            loop.Run();
            Input.buttonDown = false;
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); Kill(d.obj); }
            if (pendingScene != null) LoadNow();
        });

        /// <summary>Runs frames, about sixty a second, for the given seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.time + seconds;
            do { Thread.Sleep(15); Frame(); } while (Time.time < end);
        }

        /// <summary>Moves the mouse to a world point (the screen maps one to one).</summary>
        public static void Move(float x, float y) => Input.mousePosition = new Vector3(x, y);

        public static void Click(float x, float y)
        {
            Move(x, y);
            Input.buttonDown = true;
            Frame();
        }

        /// <summary>Clicks the active, interactable button of that name, as the event system would.</summary>
        public static bool Press(string buttonName)
        {
            var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == buttonName && b.interactable && b.enabled);
            if (button is null) return false;
            Frame(button.onClick.Invoke);
            return true;
        }

        /// <summary>Sets a field as the inspector would, private serialized ones included.</summary>
        public static void Set(object target, string field, object value) => FindField(target.GetType(), field).SetValue(target, value);

        /// <summary>One line per active object: name, position, rotation, text, sprite, colour, particles.</summary>
        public static IEnumerable<string> Look()
        {
            var lines = new List<string>();
            void Describe(GameObject g, string indent)
            {
                if (!g.activeSelf) return;
                var t = g.transform;
                var line = indent + g.name + " " + t.position;
                if (t.eulerAngles.magnitude > 0.01f) line += " rot" + t.eulerAngles;
                foreach (var c in g.components)
                {
                    if (c is TMPro.TMP_Text text && text.text != "") line += $" \"{text.text}\"";
                    if (c is Image i) line += Paint(i.sprite, i.color) + (i.material is null ? "" : " material=" + i.material);
                    if (c is SpriteRenderer s) line += Paint(s.sprite, s.color);
                    if (c is Button b && !b.interactable) line += " disabled";
                    if (c is ParticleSystem p) line += p.isPlaying ? " playing" : " stopped";
                }
                lines.Add(line);
                foreach (Transform child in t) Describe(child.gameObject, indent + "  ");
            }
            foreach (var root in scene.Where(g => g.transform.parent is null).ToList()) Describe(root, "");
            return lines;
        }

        static string Paint(Sprite sprite, Color color) =>
            (sprite is null ? "" : " sprite=" + sprite.name) + (color.Equals(Color.white) ? "" : " " + color);

        static List<MonoBehaviour> FindBehaviours() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.awoken).ToList();

        static bool Live(Behaviour b) => b != null && b.enabled && b.gameObject.activeInHierarchy;

        internal static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!builders.TryGetValue(name, out var build)) { Debug.Log("Scene '" + name + "' couldn't be loaded"); return; }
            foreach (var g in scene.Where(g => g.transform.parent is null).ToList()) Kill(g);
            routines.Clear();
            activeScene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var g in scene.Where(g => g.transform.parent is null && g.activeSelf).ToList()) Wake(g);
            SceneManagement.SceneManager.Loaded(name);
        }

        /// <summary>Awake and OnEnable for a component, or for every component of an object that became active.</summary>
        internal static void Wake(object target)
        {
            if (building) return;
            if (target is Component c)
            {
                if (c.destroyed || !scene.Contains(c.gameObject)) return;
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
                if (!(c is Behaviour b) || b.enabled) Call(c, "OnEnable");
                return;
            }
            var g = (GameObject)target;
            foreach (var component in g.components.ToList()) Wake(component);
            foreach (Transform child in g.transform) if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        /// <summary>
        /// Marks the object dead and unlinks it without calling OnDisable or OnDestroy on any
        /// component, whereas Unity sends both when it destroys a live object.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component c) { c.gameObject.components.Remove(c); return; }
            var g = (GameObject)obj;
            foreach (var component in g.components) component.destroyed = true;
            foreach (Transform child in g.transform) Kill(child.gameObject);
            g.transform.parent = null;
            scene.Remove(g);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Call(Component target, string message)
        {
            var m = Method(target.GetType(), message);
            if (m != null) Call(() => m.Invoke(target, null));
        }

        /// <summary>Like Unity, an exception in a script is logged and the frame goes on.</summary>
        static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        class Routine { public MonoBehaviour owner; public IEnumerator body; public Func<bool> resumeWhen; }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Call(() => more = r.body.MoveNext());
            if (!more) { routines.Remove(r); return; }
            int frame = Time.frameCount;
            // Any yielded value that is not a YieldInstruction, a nested IEnumerator included,
            // resumes one frame later in this stub; Unity waits for a yielded IEnumerator to run
            // to its end.
            r.resumeWhen = r.body.Current is YieldInstruction y ? y.done : () => Time.frameCount > frame;
        }

        /// <summary>Serialized fields: public or [SerializeField], not static, readonly or delegates.</summary>
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (; type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static FieldInfo FindField(Type type, string name) =>
            type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? FindField(type.BaseType, name);

        /// <summary>Copies a whole hierarchy; references inside it point at the copy.</summary>
        internal static T Clone<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject Copy(GameObject source)
            {
                var copy = new GameObject(source.name);
                copy.SetActive(source.activeSelf);
                map[source] = copy;
                foreach (var c in source.components)
                    map[c] = c is Transform ? copy.transform : copy.Add(c.GetType(), false);
                foreach (Transform child in source.transform) Copy(child.gameObject).transform.parent = copy.transform;
                return copy;
            }
            object Map(object value)
            {
                if (value is Object o) return map.TryGetValue(o, out var inCopy) ? inCopy : o;
                if (value is Array a)
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i)), i);
                    return copy;
                }
                if (value is IList list && value.GetType().IsGenericType)
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Map(item));
                    return copy;
                }
                return value;
            }
            var sourceRoot = original as GameObject ?? ((Component)(object)original).gameObject;
            var root = Copy(sourceRoot);
            foreach (var (from, to) in map.Where(p => p.Key is Component).ToList())
                foreach (var f in Serialized(from.GetType())) f.SetValue(to, Map(f.GetValue(from)));
            root.name = sourceRoot.name + "(Clone)";
            root.transform.parent = parent;
            place?.Invoke(root.transform);
            if (root.activeInHierarchy) Wake(root);
            return (T)map[original];
        }

        /// <summary>Runs async continuations on the frame loop, as Unity's synchronization context does.</summary>
        class Loop : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
            public void Run()
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out var work); n--) Call(() => work.callback(work.state));
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool buttonDown;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can report a press in this stub; Unity reports a press of whichever mouse
        /// button index it is asked about.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Output.WriteLine(message);
        public static void LogException(Exception e) => Host.Output.WriteLine(e);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max itself never comes back here, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f);
    }

    public class YieldInstruction
    {
        internal Func<bool> done;
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
            float at = Time.time + seconds;
            done = () => Time.time >= at;
        }
    }
}
