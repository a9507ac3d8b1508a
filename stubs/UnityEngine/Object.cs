// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain scene graph kept in memory, nothing is drawn.
// Lifecycle and coroutines are run by Engine (Engine.cs) on a simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : (o == null && this == null); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object o) { Engine.Destroy(o, false); }
        /// <summary>
        /// The delay t is ignored and the call does the same as Destroy(o), whereas Unity waits t
        /// seconds before destroying the object.
        /// </summary>
        public static void Destroy(Object o, float t) { Engine.Destroy(o, false); }
        public static void DestroyImmediate(Object o) { Engine.Destroy(o, true); }
        public static void DontDestroyOnLoad(Object o)
        {
            // The root of the object's hierarchy is marked whatever object is passed, whereas
            // Unity only accepts a root object or a component on one, and otherwise warns and does
            // nothing.
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        /// <summary>
        /// worldPositionStays is ignored here, whereas Unity uses it to choose between keeping the
        /// clone's world position and keeping its local one under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Engine.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T c = (T)Engine.Clone(original, null);
            Transform t = (c as GameObject)?.transform ?? (c as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return c;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T c = Instantiate(original, position, rotation);
            ((c as GameObject)?.transform ?? (c as Component)?.transform)?.SetParent(parent);
            return c;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type t)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && c != null).ToArray();
        }
    }

    [Flags] public enum HideFlags { None = 0, HideAndDontSave = 61 }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, keep, isAsset, complete;
        internal Transform transformValue;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, (bool?)null) { }
        public GameObject(string name, params Type[] types) : this(name, (bool?)null)
        {
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool? asset)
        {
            this.name = name;
            isAsset = asset ?? false;
            // Every object gets a RectTransform here, whereas Unity gives a plain Transform to
            // objects outside UI, so code that tests for a RectTransform finds one on each object.
            transformValue = new RectTransform();
            transformValue.gameObjectValue = this;
            components.Add(transformValue);
            if (!isAsset) Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return transformValue; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transformValue.parentValue == null || transformValue.parentValue.gameObject.activeInHierarchy); }
        }
        public bool isStatic { get; set; }
        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public Component AddComponent(Type t) { return Engine.AddComponent(this, t); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component Find(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type t)
        {
            Component c = Find(t);
            // When nothing matches, a concrete component type is added to the object and returned,
            // whereas Unity returns null.
            if (c == null && !t.IsAbstract && !t.IsInterface && typeof(Component).IsAssignableFrom(t)) c = AddComponent(t);
            return c;
        }
        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            // A blank object lacks the child with an engine component (a Text, an Image...) that the
            // prefab would have held; the game's own components are where the host registered them.
            T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            if (found != null || !(typeof(T).Namespace ?? "").StartsWith("UnityEngine")) return found;
            return Engine.Blank(typeof(T).Name, transformValue).GetComponent<T>();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool inactive, List<T> list)
        {
            if (!inactive && !g.activeSelfValue) return;
            list.AddRange(g.components.Where(c => c is T && !c.destroyed).Cast<T>());
            foreach (Transform c in g.transformValue.children.ToArray()) Collect(c.gameObject, inactive, list);
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, whereas Unity's GetComponentInParent skips
            // components on inactive objects by default.
            for (Transform t = transformValue; t != null; t = t.parentValue)
            {
                T c = t.gameObject.GetComponents<T>().FirstOrDefault();
                if (c != null) return c;
            }
            return default(T);
        }
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (Transform t = transformValue; t != null; t = t.parentValue) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }
        public bool CompareTag(string t) { return tag == t; }
        public void SendMessage(string method) { SendMessage(method, null); }
        public void SendMessage(string method, object value, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            // The options are ignored, so no error is logged when no behaviour has the method, as
            // Unity does with RequireReceiver; CallByName just skips a behaviour without it.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m) m.CallByName(method, value);
        }
        public void BroadcastMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>(true)) m.CallByName(method, value);
        }

        /// <summary>Unity's search by name; a name with '/' is a hierarchy path ending at the object, from a root when it starts with '/'.</summary>
        public static GameObject Find(string name)
        {
            if (!name.Contains("/")) return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && Matches(g.transformValue, parts, fromRoot));
        }
        static bool Matches(Transform t, string[] parts, bool fromRoot)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parentValue)
                if (t == null || t.name != parts[i]) return false;
            return !fromRoot || t == null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
        /// <summary>
        /// Only an empty object named after the type is made, whereas Unity also adds a mesh
        /// filter, a renderer and a collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
    }

    public class Component : Object
    {
        internal GameObject gameObjectValue;
        public GameObject gameObject { get { return gameObjectValue; } }
        public Transform transform { get { return gameObjectValue?.transformValue; } }
        public new string name { get { return gameObjectValue?.name; } set { if (gameObjectValue != null) gameObjectValue.name = value; } }
        public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
        public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
        public Component GetComponent(Type t) { return gameObjectValue.GetComponent(t); }
        public Component GetComponent(string t) { return gameObjectValue.GetComponent(t); }
        public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return gameObjectValue.GetComponentsInParent<T>(); }
        public bool CompareTag(string t) { return gameObjectValue.tag == t; }
        public void SendMessage(string method, object value = null) { gameObjectValue.SendMessage(method, value); }
        public void BroadcastMessage(string method, object value = null) { gameObjectValue.BroadcastMessage(method, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObjectValue != null && gameObjectValue.activeInHierarchy) Engine.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && gameObjectValue != null && gameObjectValue.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> routines = new List<Coroutine>();
        internal bool started, awoken;
        internal void Reinit() { routines = new List<Coroutine>(); enabledValue = true; }

        public bool useGUILayout { get; set; }
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            var r = CallByName(method, value) as IEnumerator;
            if (r == null) return null;
            Coroutine c = StartCoroutine(r);
            c.method = method;
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.Where(c => c.Runs(routine))) c.stopped = true; }
        public void StopCoroutine(string method) { foreach (Coroutine c in routines.Where(c => c.method == method)) c.stopped = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in routines) c.stopped = true; }

        public void Invoke(string method, float time) { Engine.Schedule(this, method, time, -1); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Engine.Schedule(this, method, time, repeatRate); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.target == this && i.method == method); }
        public bool IsInvoking(string method) { return Engine.invokes.Any(i => i.target == this && i.method == method); }

        internal object CallByName(string method, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method);
            if (m == null) return null;
            return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float h = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { public TextAreaAttribute(int a = 3, int b = 3) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
}
