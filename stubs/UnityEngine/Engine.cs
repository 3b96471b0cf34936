// The stand-in engine's host surface (not part of Unity's API): the frame loop, Invoke, scene
// builders, the log, input, object bookkeeping, and the settings of the plugin stand-ins. The
// host (the example or a test) drives the game through this class as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static partial class Engine
    {
        public struct LogEntry
        {
            public LogType type;
            public string message;
        }

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        public static readonly List<LogEntry> Log = new List<LogEntry>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The seconds one frame lasts before Time.timeScale.</summary>
        public static float FrameTime = 0.02f;
        public static int ActiveScene = -1;
        public static bool QuitRequested;
        /// <summary>The host's physics, run each frame before FixedUpdate: it moves bodies and
        /// delivers collisions, as the engine's physics would.</summary>
        public static Action Physics;

        // Settings of the plugin stand-ins.
        public static bool SignInSucceeds = Environment.GetEnvironmentVariable("PLAY_GAMES_SIGNIN") != "fail";
        public static string UserName = Environment.GetEnvironmentVariable("PLAY_GAMES_USER") ?? "Player One";

        public static IEnumerable<LogEntry> Errors { get { return Log.Where(e => e.type == LogType.Error || e.type == LogType.Exception); } }

        /// <summary>Destroys every object and forgets time, input and the log; scene builders stay.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            Log.Clear();
            keysDown.Clear();
            axes.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            ActiveScene = -1;
            QuitRequested = false;
            PlayerPrefs.Reload();
            Resources.Clear();
            GooglePlayGames.PlayGamesPlatform.ResetStandIn();
        }

        public static void RegisterScene(int buildIndex, string name, Action builder)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, builder);
        }

        /// <summary>The scenes in the build: one past the highest registered index.</summary>
        internal static int SceneCountInBuild { get { return scenes.Keys.DefaultIfEmpty(-1).Max() + 1; } }

        internal static string SceneName(int index) { return scenes.TryGetValue(index, out var s) ? s.Key : ""; }

        internal static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out var scene))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded: it has no builder registered.");
                return;
            }
            foreach (GameObject g in objects.ToArray())
                if (!g.transform.root.gameObject.dontDestroy) Remove(g);
            ActiveScene = index;
            // The old scene is cleared and the builder runs at once, inside the call; Unity
            // finishes a LoadScene only in the next frame, so code after the call still sees the
            // old scene there.
            scene.Value();
        }

        internal static void LoadScene(string name)
        {
            foreach (var s in scenes)
                if (s.Value.Key == name) { LoadScene(s.Key); return; }
            Debug.LogError("Scene '" + name + "' couldn't be loaded: it has no builder registered.");
        }

        /// <summary>Takes an object built by the host out of the scene, as a prefab asset that
        /// inspector fields can name and Instantiate can copy.</summary>
        public static GameObject AsPrefab(GameObject g)
        {
            foreach (GameObject h in g.Hierarchy())
            {
                h.asset = true;
                objects.Remove(h);
            }
            return g;
        }

        /// <summary>Particles of a system hit an object: it gets OnParticleCollision with that many
        /// collision events.</summary>
        public static void DeliverParticleHits(ParticleSystem particles, GameObject target, int count)
        {
            particles.hits[target] = count;
            // Only scripts on the particle system's object get the message here; Unity also sends
            // OnParticleCollision to the scripts on the object that was hit, passing the particle
            // system's object.
            particles.gameObject.SendMessage("OnParticleCollision", target, SendMessageOptions.DontRequireReceiver);
            particles.hits.Remove(target);
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed); }

        /// <summary>The components of a type on the active objects of the scene.</summary>
        public static T[] Active<T>() { return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }

        /// <summary>
        /// Removed behaviours get no OnDestroy here, and enabled, active ones no OnDisable, whereas
        /// Unity sends these when it destroys an object.
        /// </summary>
        static void Remove(GameObject g)
        {
            foreach (GameObject h in g.Hierarchy().ToArray())
            {
                h.destroyed = true;
                foreach (Component c in h.components) c.destroyed = true;
                objects.Remove(h);
            }
            g.transform.SetParent(null, true);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void AwakeAll(GameObject g)
        {
            foreach (GameObject h in g.Hierarchy().ToArray())
                if (h.activeInHierarchy)
                    foreach (Component c in h.components.ToArray()) Awake(c);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
        }

        /// <summary>Calls a method by name, private ones too, as the engine's messages do; an
        /// exception is logged and the caller goes on.</summary>
        internal static bool Call(MonoBehaviour b, string name, object arg)
        {
            Type type = b.GetType();
            string key = type.FullName + "." + name + (arg == null ? "" : "/1");
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= (arg == null ? 0 : 1))
                        .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float delay)
        {
            invokes.Add(new Invocation { target = b, method = method, time = Time.time + delay });
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && b.enabled && b.awoken);
        }

        /// <summary>Runs frames, each one FrameTime long (times Time.timeScale).</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Runs frames until the given seconds of game time have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            Step(Math.Max(frames, 1));
        }

        static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running().Where(b => !b.started).ToArray())
            {
                b.started = true;
                Call(b, "Start", null);
            }
            Physics?.Invoke();
            // FixedUpdate runs exactly once per frame, with the frame's deltaTime; Unity runs it
            // on a fixed timestep, zero or more times per frame, with deltaTime there set to
            // fixedDeltaTime.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Running().Where(b => b.started).ToArray())
                    if (!b.destroyed) Call(b, message, null);
            foreach (Invocation inv in invokes.Where(x => x.time <= Time.time).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, inv.method, null);
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started).ToArray())
                if (!b.destroyed) Call(b, "LateUpdate", null);
            keysDown.Clear();
            foreach (var d in pendingDestroys.Where(d => d.Value <= Time.time).ToArray())
            {
                pendingDestroys.Remove(d);
                if (d.Key is GameObject g) Remove(g);
                else if (d.Key is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else d.Key.destroyed = true;
            }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        // Instantiate: copies the object with its children and components; a reference that points
        // inside the copied hierarchy points at the copy, as in the engine.
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (GameObject g in copy.Hierarchy())
            {
                g.asset = false;
                Register(g);
            }
            if (copy.activeInHierarchy) AwakeAll(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(source.name, true) { tag = source.tag, layer = source.layer, active = source.active };
            if (source.transform is RectTransform rect) g.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        internal static bool Serialized(FieldInfo f)
        {
            // Any field type passes here, so a public Dictionary or another type Unity does not
            // serialize is still carried to the clone by reference, whereas in Unity the clone
            // keeps what its own initializer made.
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Serialized))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : v;
            if (v is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, map));
                return copy;
            }
            // Other values, including instances of plain serializable classes, are shared with the
            // original rather than copied; Unity's Instantiate deep-copies serializable class
            // fields, so its clone gets its own instance.
            return v;
        }
    }
}
