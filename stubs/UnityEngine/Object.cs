// Stand-in for the Unity engine, not the engine itself: objects, components, their messages and
// the frame loop, with only the members the project calls. One shared scene per process;
// EngineLoop.Frame() plays one frame the way the engine's player loop does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _lastId;
        private readonly int _id = ++_lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() => _id;

        /// <summary>Unity's null rule: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other == null ? IsNull(this) : other is Object o && this == o;

        public override int GetHashCode() => _id;

        public override string ToString() => name + " (" + GetType().FullName + ")";

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        /// <summary>Destroys at once (the engine waits for the end of the frame).</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) obj.DestroyNow();
        }

        internal virtual void DestroyNow() => destroyed = true;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        /// <summary>A deep copy of the GameObject tree; serialized fields are copied and references inside the tree remapped.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from) CopySerialized(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent, worldPositionStays);
            if (copy.live) copy.PropagateActive(true);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { layer = source.layer };
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            foreach (var component in source.components)
            {
                var c = component is Transform ? copy.AddComponent(component.GetType()) : copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                map[component] = c;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopySerialized(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity also leaves out readonly fields and public fields marked
                    // NonSerialized, but this stub copies both.
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(field.FieldType)) continue;
                    var value = field.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>
        /// Unity also serializes arrays, List&lt;T&gt; of serializable types and Serializable
        /// classes, and only Serializable structs; here every non-generic struct is copied, while
        /// collections and other classes keep the values the clone's constructor gave them.
        /// </summary>
        private static bool IsSerializable(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || (type.IsValueType && !type.IsGenericType);

        /// <summary>Active objects in the scene only, as in Unity.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var live = GameObject.Scene.Where(g => g.activeInHierarchy).ToList();
            if (typeof(T) == typeof(GameObject)) return live.Cast<T>().ToArray();
            return live.SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        /// <summary>Loaded from a bundle: not in the scene, gets no messages.</summary>
        internal readonly bool isAsset;

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components) AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Attach(new Transform());
            if (!asset) Scene.Add(this);
        }

        public int layer { get; set; }

        public Transform transform { get; private set; }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool live => !isAsset && !destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = live;
            _activeSelf = value;
            if (was != live) PropagateActive(live);
        }

        internal void SetActiveSilently(bool value) => _activeSelf = value;

        /// <summary>Awake and OnEnable, or OnDisable, for this object and its active children.</summary>
        internal void PropagateActive(bool active)
        {
            foreach (var component in components.ToArray())
            {
                if (component.destroyed) continue;
                if (active) component.Activate();
                else if (component is Behaviour b && b.enabled && b.awoken) b.Send("OnDisable");
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.PropagateActive(active);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform t) transform = t;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.ReplaceWith(new RectTransform());
                return transform;
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = Attach((Component)Activator.CreateInstance(type, true));
            if (live) component.Activate();
            return component;
        }

        internal void SwapTransform(Transform old, Transform replacement)
        {
            components[components.IndexOf(old)] = replacement;
            replacement.gameObject = this;
            transform = replacement;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(components.OfType<T>());
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        /// <summary>Self first, then depth first; inactive objects are skipped unless asked for.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children) Collect(child.gameObject, found, includeInactive);
        }

        /// <summary>
        /// Unity also treats a name containing '/' as a path through the hierarchy, but here the
        /// whole string must equal one object's name.
        /// </summary>
        public static GameObject Find(string name) => Scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        internal override void DestroyNow()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.DestroyNow();
            bool wasLive = live;
            foreach (var component in components.ToArray())
                if (wasLive && component is Behaviour b && b.enabled && b.awoken) b.Send("OnDisable");
            foreach (var component in components.ToArray())
            {
                if (component.awoken) component.Send("OnDestroy");
                component.destroyed = true;
            }
            transform.Detach();
            Scene.Remove(this);
            EngineLoop.Coroutines.RemoveAll(c => c.owner.gameObject == this);
            base.DestroyNow();
        }
    }

    public class Component : Object
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (this is Behaviour b && b.enabled && !destroyed) Send("OnEnable");
        }

        /// <summary>Calls the message method of that name, private ones of base classes included; an exception is logged, as the engine does.</summary>
        internal void Send(string message)
        {
            var type = GetType();
            if (!Messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(Component); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                var result = method.Invoke(this, null);
                // Any message returning IEnumerator becomes a coroutine here, while in Unity only
                // Start can be one, and Awake, OnEnable or Update written as coroutines are not
                // run that way.
                if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal override void DestroyNow()
        {
            // Unity logs an error and leaves the Transform in place rather than throwing.
            if (this is Transform) throw new InvalidOperationException("Can't destroy Transform component.");
            if (gameObject.live && this is Behaviour b && b.enabled && awoken) Send("OnDisable");
            if (awoken) Send("OnDestroy");
            gameObject.components.Remove(this);
            if (this is MonoBehaviour mb) EngineLoop.Coroutines.RemoveAll(c => c.owner == mb);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && gameObject.live) Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => m_Enabled && !destroyed && gameObject.live;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield now; the rest in later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity refuses to start a coroutine on an inactive GameObject and logs an error, but
            // this stub starts it anyway.
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step()) EngineLoop.Coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        private int _frame;
        private float _resumeAt;
        private AsyncOperation _operation;

        /// <summary>As the engine does, an exception ends this coroutine only, and is logged.</summary>
        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext()) return false;
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                return false;
            }
            _frame = Time.frameCount;
            // A yielded Coroutine waits only one frame here, while Unity resumes the caller once
            // that coroutine has finished.
            _operation = routine.Current as AsyncOperation;
            _resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return true;
        }

        internal bool Ready => Time.frameCount > _frame && Time.time >= _resumeAt && (_operation == null || _operation.isDone);
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            deltaTime = delta;
            time += delta;
            frameCount++;
        }
    }

    /// <summary>
    /// Not an engine API: the host's part. Frame() runs one frame: Start for components not yet
    /// started, Update, the coroutines that are due, then LateUpdate. Reset() destroys the scene.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                if (!b.isActiveAndEnabled) continue;
                b.started = true;
                b.Send("Start");
            }
            Run("Update");
            foreach (var coroutine in Coroutines.ToArray())
            {
                if (!Coroutines.Contains(coroutine) || !coroutine.Ready) continue;
                // Unity stops a GameObject's coroutines as soon as it is deactivated, but here a
                // coroutine is dropped only if its object is still not live when it is next due,
                // so deactivating and then reactivating in between lets it go on.
                if (!coroutine.owner.gameObject.live || !coroutine.Step()) Coroutines.Remove(coroutine);
            }
            Run("LateUpdate");
        }

        public static void Reset()
        {
            foreach (var root in GameObject.Scene.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(root);
            Coroutines.Clear();
        }

        private static void Run(string message)
        {
            foreach (var b in Behaviours().Where(b => b.started))
                if (b.isActiveAndEnabled) b.Send(message);
        }

        private static List<MonoBehaviour> Behaviours() =>
            GameObject.Scene.Where(g => g.live).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
    }
}
