// Stand-in for the Unity engine (UnityEngine): objects, components and the Transform tree, engine messages
// called by name, Instantiate and Destroy, coroutines and the frame loop on simulated time. Nothing is drawn.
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
        public virtual string name { get; set; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here (Unity also accepts a component), and the
            // rotation argument is ignored.
            GameObject copy = Engine.Clone((GameObject)original);
            copy.transform.position = position;
            Engine.Spawn(copy);
            return copy;
        }

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
        public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
        public static T[] FindObjectsOfType<T>() => Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public bool activeSelf { get; private set; } = true;
        public string tag = "Untagged";
        public Transform transform { get; internal set; }

        /// <summary>A new object of the scene; with typeof(RectTransform) among the types it is a UI object.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) Attach(type);
            Engine.scene.Add(this);
        }

        internal GameObject(GameObject original, string name)
        {
            this.name = name;
            tag = original.tag;
            activeSelf = original.activeSelf;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this, false).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public bool CompareTag(string other) => tag == other;

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (Engine.Live(this) && activeInHierarchy && component is MonoBehaviour mb) Engine.Wake(new[] { mb });
            return component;
        }

        Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && Engine.Live(this)) Engine.Toggle(new[] { this }, value);
        }

        /// <summary>
        /// Only a plain name is matched; Unity's GameObject.Find also takes a path such as "a/b".
        /// </summary>
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Send(this, methodName, value)) Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it does not call OnEnable or OnDisable as Unity's enabled
        /// property does; the frame loop only reads it.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Position, scale and angles are kept; a parent's scale applies to its children's positions, rotation does not.</summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? d.x : d.x / s.x, s.y == 0 ? d.y : d.y / s.y, s.z == 0 ? d.z : d.z / s.z);
            }
        }

        /// <summary>
        /// Only the world position is kept; localScale is left as it is, so the lossy scale changes
        /// with the new parent, while Unity's SetParent keeps the world scale too.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        /// <summary>A direct child by name, or a path of names such as "a/b".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }

        public Transform FindChild(string path) => Find(path);
    }

    /// <summary>anchoredPosition is the local position; the pivot is the centre, so the offsets are half the size away.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        public Vector2 offsetMin => anchoredPosition - sizeDelta * 0.5f;
        public Vector2 offsetMax => anchoredPosition + sizeDelta * 0.5f;
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The engine's loop. The host registers a builder per scene index and calls Frame; objects built by a
    /// builder get Awake and OnEnable once it returns, Start before their first Update.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this, scaled by timeScale, unlike Unity's measured frame
        /// times.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int frame;
        static int? pending;
        static bool building;

        class Routine { public MonoBehaviour owner; public IEnumerator it; public float until; public WWW www; public int frame; }

        public static IEnumerable<GameObject> Objects => scene;
        public static void Register(int index, Action builder) => builders[index] = builder;
        internal static void Load(int index) => pending = index;
        /// <summary>Runs the action at the start of the next frame, as a plug-in's callback comes.</summary>
        internal static void Later(Action action) => later.Add(action);
        internal static bool Live(GameObject go) => !building && !go.prefab && !go.destroyed;

        /// <summary>Takes a built object out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go, true)) { scene.Remove(g); g.prefab = true; }
            return go;
        }

        internal static IEnumerable<GameObject> Tree(GameObject go, bool inactive)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (inactive || child.gameObject.activeSelf)
                    foreach (GameObject g in Tree(child.gameObject, inactive)) yield return g;
        }

        internal static void Toggle(GameObject[] roots, bool on)
        {
            MonoBehaviour[] all = roots.SelectMany(r => Tree(r, false)).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
            if (on) Wake(all);
            else foreach (MonoBehaviour mb in all.Where(m => m.awoken && m.enabled)) Call(mb, "OnDisable");
        }

        internal static void Wake(MonoBehaviour[] all)
        {
            foreach (MonoBehaviour mb in all.Where(m => !m.awoken)) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (MonoBehaviour mb in all.Where(m => m.enabled && !m.destroyed)) Call(mb, "OnEnable");
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject Copy(GameObject g, string name)
            {
                var copy = new GameObject(g, name);
                map[g] = copy;
                foreach (Component c in g.components)
                {
                    Component cc = c.Copy();
                    map[c] = cc;
                    copy.components.Add(cc);
                }
                copy.transform = (Transform)map[g.transform];
                foreach (Transform child in g.transform.children) Copy(child.gameObject, child.name);
                return copy;
            }
            GameObject root = Copy(original, original.name + "(Clone)");
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c), mapped = Remap(value, map);
                        if (!ReferenceEquals(value, mapped)) f.SetValue(c, mapped);
                    }
            root.transform._parent = null;
            return root;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void Spawn(GameObject go)
        {
            scene.AddRange(Tree(go, true));
            if (Live(go) && go.activeInHierarchy) Toggle(new[] { go }, true);
        }

        /// <summary>Calls the named method (any visibility, none or one parameter) on each script of the object.</summary>
        public static bool Send(GameObject go, string method, object value = null)
        {
            bool found = false;
            if (go.activeInHierarchy)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) found |= Call(mb, method, value);
            return found;
        }

        internal static bool Call(MonoBehaviour mb, string name, object value = null)
        {
            if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = mb.GetType(); t != typeof(Behaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(mb.GetType(), name)] = found = list.ToArray();
            }
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return false;
            try
            {
                if (method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        internal static void Report(Exception e) => Console.WriteLine("Exception: " + e);

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            try { if (!r.it.MoveNext()) return false; }
            catch (Exception e) { Report(e); return false; }
            r.frame = frame;
            r.until = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.www = r.it.Current as WWW;
            return true;
        }

        /// <summary>The enabled scripts of active objects, each checked again when its turn comes.</summary>
        static IEnumerable<MonoBehaviour> Running() => scene.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => m.enabled).ToList()
            .Where(m => !m.destroyed && m.gameObject.activeInHierarchy);

        /// <summary>One frame: Start, Update, triggers, coroutines, tweens, then destruction and a scene load.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action action in due) action();
            foreach (MonoBehaviour mb in Running().Where(m => !m.started)) { mb.started = true; Call(mb, "Start"); }
            foreach (MonoBehaviour mb in Running().Where(m => m.started)) Call(mb, "Update");
            // Trigger messages come after Update here; in Unity, physics and its trigger messages
            // run before Update in the frame.
            Physics.Step();
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until && (r.www == null || r.www.isDone) && !Advance(r)) routines.Remove(r);
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Flush();
            if (pending is int index)
            {
                pending = null;
                foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
                var old = new HashSet<GameObject>(scene);
                building = true;
                // A scene index with no registered builder throws KeyNotFoundException here, with
                // pending already cleared, where Unity logs an error and loads nothing.
                builders[index]();
                building = false;
                Debug.Log("[scene " + index + " loaded]");
                Toggle(scene.Where(g => !old.Contains(g) && g.transform.parent == null && g.activeSelf).ToArray(), true);
                Flush();
            }
        }

        static void Flush()
        {
            foreach (Object o in doomed.ToList())
            {
                doomed.Remove(o);
                if (o is GameObject go) Kill(go);
                else if (o is Component c && !c.destroyed)
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            if (Live(go) && go.activeInHierarchy) Toggle(new[] { go }, false);
            foreach (GameObject g in Tree(go, true).ToList())
            {
                // No OnDestroy is ever called, on a destroyed object or on a removed component,
                // unlike Unity.
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                scene.Remove(g);
            }
            go.transform._parent?.children.Remove(go.transform);
        }
    }
}
