// Stand-in for the game engine's (Unity's) player loop. This is the small API that the host program
// and the tests drive: LoadScene builds a scene through the registered builder, Step runs one frame
// (Start, FixedUpdate with physics, Update, coroutines, LateUpdate, OnGUI, destroys, scene loads),
// and Input.SetPointer / Input.PressKey feed the player's input before a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame of real time, in seconds.</summary>
        public const float FrameStep = 0.02f;

        /// <summary>Builds the named scene's objects and returns the scene's own name, or null when there is no such scene.</summary>
        public static Func<string, string> SceneBuilder;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static string pendingScene;
        static int loading;
        static float fixedAccumulator;

        /// <summary>Clears every object, the clock, input, saved values and the scene: a fresh start for a test.</summary>
        public static void Reset()
        {
            // The scene is torn down as on quitting: OnDisable and OnDestroy run, so static event handlers go.
            foreach (GameObject g in Roots().ToList()) DestroyNow(g);
            foreach (GameObject g in objects.ToArray()) g.destroyed = true;
            objects.Clear(); delayedDestroys.Clear(); pendingDestroys.Clear();
            pendingScene = null; loading = 0; fixedAccumulator = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Physics.Reset();
            SceneManagement.SceneManager.activeName = "";
        }

        /// <summary>Destroys the current scene's objects and builds the named one; false when it is unknown.</summary>
        public static bool LoadScene(string name)
        {
            if (SceneBuilder == null) return false;
            List<GameObject> old = objects.ToList();
            loading++;
            int first = objects.Count;
            string built;
            try { built = SceneBuilder(name); }
            finally { loading--; }
            if (built == null)
            {
                foreach (GameObject g in objects.Skip(first).ToArray()) { g.destroyed = true; objects.Remove(g); }
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not in the build.");
                return false;
            }
            foreach (GameObject g in old) DestroyNow(g);
            SceneManagement.SceneManager.activeName = built;
            Time.LevelLoaded();
            Physics.Reset();
            foreach (GameObject g in objects.ToArray()) AwakenObject(g);
            return true;
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.BeginFrame();
            StartPending();
            fixedAccumulator += Time.deltaTime;
            int steps = 0;
            // At most ten fixed steps run in one frame, and any time still left stays in the
            // accumulator for later frames; Unity instead limits how far it catches up by
            // Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && steps++ < 10)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    foreach (Behaviour b in LiveBehaviours()) Invoke(b, "FixedUpdate", null);
                    Physics.Simulate();
                }
                finally { Time.inFixedStep = false; }
            }
            if (Input.GetMouseButtonDown(0)) MouseDown();
            StartPending();
            foreach (Behaviour b in LiveBehaviours()) Invoke(b, "Update", null);
            StepCoroutines();
            foreach (Behaviour b in LiveBehaviours()) Invoke(b, "LateUpdate", null);
            // OnGUI is called once per frame here; Unity calls it at least twice per frame, once
            // for each GUI event such as layout and repaint.
            foreach (Behaviour b in LiveBehaviours()) Invoke(b, "OnGUI", null);
            foreach (var d in delayedDestroys.ToArray())
                if (d.Value <= Time.time) { delayedDestroys.Remove(d); pendingDestroys.Add(d.Key); }
            foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
            pendingDestroys.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for that many seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameStep); i < n; i++) Step();
        }

        static void MouseDown()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            RaycastHit hit;
            if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane))
                hit.collider.gameObject.SendMessage("OnMouseDown");
        }

        // ---- registry ----
        internal static void Register(GameObject g) { objects.Add(g); }
        internal static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }
        internal static IEnumerable<GameObject> Roots() { return Objects().Where(g => g.transform.parent == null); }
        internal static IEnumerable<Component> ActiveComponents()
        {
            return Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
        }
        static List<Behaviour> LiveBehaviours()
        {
            return ActiveComponents().OfType<Behaviour>().Where(b => b.enabledFlag && b.awoken && !b.destroyed).ToList();
        }
        /// <summary>Runs the Starts of behaviours enabled since the last frame, as the engine does before it handles input.</summary>
        public static void StartPending()
        {
            foreach (Behaviour b in LiveBehaviours())
            {
                // A behaviour turned off by an earlier Start in this pass does not start (as in the engine).
                if (b.started || !b.enabledFlag || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                object r = Invoke(b, "Start", null);
                if (r is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)r, null);
            }
        }

        // ---- messages ----
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type c = t; c != null && m == null; c = c.BaseType)
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message by name; an exception is printed and the frame goes on, as in the engine.</summary>
        internal static object Invoke(Component c, string name, object arg)
        {
            if (c.destroyed) return null;
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static void Awaken(Component c)
        {
            var b = c as Behaviour;
            if (b == null || loading > 0 || b.awoken || !c.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Invoke(b, "Awake", null);
            if (b.enabledFlag && !b.destroyed) Invoke(b, "OnEnable", null);
        }
        static void AwakenObject(GameObject g)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray()) Awaken(c);
        }

        internal static List<GameObject> ActiveSubtree(GameObject g)
        {
            return g.GetComponentsInChildren<Transform>(false).Select(t => t.gameObject).ToList();
        }
        internal static void Activate(GameObject g, List<GameObject> before)
        {
            if (loading > 0) return;
            foreach (Transform t in g.GetComponentsInChildren<Transform>(false))
            {
                if (before.Contains(t.gameObject)) continue;
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().ToArray())
                {
                    if (!b.awoken) Awaken(b);
                    else if (b.enabledFlag) Invoke(b, "OnEnable", null);
                }
            }
        }
        internal static void Deactivate(List<GameObject> before)
        {
            foreach (GameObject o in before)
            {
                if (o.activeInHierarchy) continue;
                foreach (Behaviour b in o.components.OfType<Behaviour>().ToArray())
                {
                    if (b.awoken && b.enabledFlag) Invoke(b, "OnDisable", null);
                    var mb = b as MonoBehaviour;
                    if (mb != null) mb.StopAllCoroutines();
                }
            }
        }

        // ---- destroying ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            if (t > 0f) delayedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
            else if (!pendingDestroys.Contains(o)) pendingDestroys.Add(o);
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var g = o as GameObject;
            if (g != null)
            {
                foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray()) DestroyComponent(c, active);
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
                return;
            }
            var comp = o as Component;
            if (comp != null && !(comp is Transform))
            {
                DestroyComponent(comp, comp.gameObject.activeInHierarchy);
                comp.gameObject.components.Remove(comp);
            }
            else o.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            var b = c as Behaviour;
            if (b != null && b.awoken)
            {
                if (active && b.enabledFlag) Invoke(b, "OnDisable", null);
                Invoke(b, "OnDestroy", null);
                var mb = b as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
            }
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, methodName);
            owner.coroutines.Add(co);
            co.Advance();
            return co;
        }
        static void StepCoroutines()
        {
            var all = Objects().SelectMany(g => g.components).OfType<MonoBehaviour>().SelectMany(m => m.coroutines).ToList();
            foreach (Coroutine co in all)
                if (!co.done && co.Ready()) co.Advance();
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            loading++;
            GameObject copy;
            try
            {
                copy = CopyHierarchy(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            }
            finally { loading--; }
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Transform t in copy.GetComponentsInChildren<Transform>(true)) AwakenObject(t.gameObject);
            return original is GameObject ? copy : map[original];
        }
        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source is GameObject && map.Count == 0 ? source.name + "(Clone)" : source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag; copy.layer = source.layer;
            if (!source.activeSelf) copy.SetActive(false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The engine's own bookkeeping (life-cycle flags, running coroutines) is not copied; the enabled state is.
                    if (t == typeof(MonoBehaviour) || (t == typeof(Behaviour) && f.Name != "enabledFlag")) continue;
                    // Every instance field is copied, private and non-serialized ones too, and
                    // objects of plain classes are shared with the original rather than copied;
                    // Unity's Instantiate copies only serialized fields and gives fields of
                    // serializable classes their own copies.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            var o = value as Object;
            if (o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float wakeTime;
        internal bool done;
        int lastFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; this.routine = routine; this.methodName = methodName;
            stack.Push(routine);
        }
        internal void Stop() { done = true; owner.coroutines.Remove(this); }
        internal bool Ready()
        {
            // A coroutine that ran this frame (just started, say) goes on in a later one, as in the engine.
            if (lastFrame == Time.frameCount) return false;
            if (waitFor is WaitForSeconds) return Time.time >= wakeTime;
            if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
            if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
            return true;
        }
        internal void Advance()
        {
            lastFrame = Time.frameCount;
            try
            {
                while (stack.Count > 0)
                {
                    IEnumerator top = stack.Peek();
                    if (!top.MoveNext()) { stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                    waitFor = y;
                    if (y is WaitForSeconds) wakeTime = Time.time + ((WaitForSeconds)y).seconds;
                    return;
                }
            }
            catch (Exception e) { Debug.LogException(e); }
            Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Nothing sets isDone here, so it stays false and a coroutine that yields an
        /// AsyncOperation never resumes; in Unity it turns true when the operation finishes.
        /// </summary>
        public bool isDone { get; }
    }
}
