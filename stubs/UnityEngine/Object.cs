// Stand-in for the game engine's (Unity's) object model: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) Engine.ScheduleDestroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation, null);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfFlag = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            components.Add(new Transform { gameObjectRef = this });
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfFlag) return;
            List<GameObject> before = Engine.ActiveSubtree(this);
            activeSelfFlag = value;
            if (value) Engine.Activate(this, before);
            else Engine.Deactivate(before);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            Engine.Awaken(c);
            return c;
        }
        internal void Attach(Component c)
        {
            c.gameObjectRef = this;
            components.Add(c);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var result = new List<T>();
            Collect(transform, includeInactive, result);
            return result.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            result.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children.ToArray()) Collect(child, includeInactive, result);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Inactive ancestors are searched too, whereas Unity's GetComponentInParent
                // without includeInactive skips components on inactive game objects.
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>Calls the named method on every behaviour of this object, as the engine's messages do.</summary>
        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Invoke(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Engine.Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef == null ? null : gameObjectRef.transform; } }
        public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined in its tag
        /// list; CompareTag likewise gives false instead of the error Unity logs for an undefined
        /// tag.
        /// </summary>
        public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
        public bool CompareTag(string t) { return gameObjectRef.tag == t; }
        public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObjectRef.GetComponent(t); }
        public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (!awoken || gameObject == null || !gameObject.activeInHierarchy) return;
                Engine.Invoke(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.routine == routine) c.Stop(); }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in coroutines.ToArray()) if (c.methodName == methodName) c.Stop(); }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); }
        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>
    /// Only Self exists, so the world-space branches in Rotate and Translate are never taken; Unity
    /// also defines Space.World.
    /// </summary>
    public enum Space { Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (parentRef != null) parentRef.children.Remove(this);
            parentRef = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScl = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) { return Math.Abs(b) < 1e-8f ? a : a / b; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentRef == null ? localPos : parentRef.TransformPoint(localPos); }
            set { localPos = parentRef == null ? value : parentRef.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentRef == null ? localRot : parentRef.rotation * localRot; }
            set { localRot = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return parentRef == null ? localScl : Vector3.Scale(parentRef.lossyScale, localScl); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 euler, Space space)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (space == Space.Self) localRot = localRot * q;
            else rotation = q * rotation;
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(Vector3 t, Space space) { position += space == Space.Self ? TransformDirection(t) : t; }
    }
}
