// Stand-in for Unity's engine (UnityEngine): objects, components, messages and the frame loop,
// with only the members that src/ calls, written from those calls. Not Unity's code.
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
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        static bool Alive(Object o) => !(o is null) && !o.destroyed;

        /// <summary>
        /// Only a Prefab can be copied here, and any other object throws an InvalidCastException,
        /// whereas Unity's Instantiate clones any object.
        /// </summary>
        public static Object Instantiate(Object original) => ((Prefab)original).Copy();
        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            // A zero delay destroys at once here, so the object equals null right after the call;
            // Unity delays the destruction until after the current frame's update loop.
            if (t > 0) Engine.Later(t, () => Destroy(obj));
            else if (obj) obj.Kill();
        }
        internal virtual void Kill() => destroyed = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(transform = new Transform());
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only awakes new scripts; no OnEnable or OnDisable is sent, unlike Unity.
            Engine.AwakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Engine.AwakeAll();
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Inactive children are searched too here, unlike Unity, whose default skips them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() where T : Component =>
            transform.Walk().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        public void SendMessage(string methodName) => Send(methodName, null, true);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);
        public void SendMessage(string methodName, object value, SendMessageOptions options) =>
            Send(methodName, value, options == SendMessageOptions.RequireReceiver);

        // Calls the method on every script of the object, whatever its access.
        internal void Send(string methodName, object value, bool requireReceiver)
        {
            bool found = false;
            foreach (var behaviour in components.OfType<Behaviour>().ToList())
                found |= behaviour.Call(methodName, value);
            if (!found && requireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        /// <summary>
        /// A tag that matches nothing gives null here; Unity throws when the tag is not defined in
        /// its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        internal override void Kill()
        {
            transform.parent?.children.Remove(transform);
            foreach (var t in transform.Walk().ToList())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(t.gameObject);
            }
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();

        internal override void Kill()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        // Keeps the world position and rotation, as Unity does.
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child's exact name matches here; Unity also accepts a path with slashes.
        /// </summary>
        public Transform FindChild(string childName) => children.FirstOrDefault(c => c.name == childName);
        public void DetachChildren() => children.ToList().ForEach(c => c.SetParent(null));

        public Vector3 position
        {
            // The parents' scale is ignored here, unlike Unity, whose world position includes it.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        // Self first, then the children depth first.
        internal IEnumerable<Transform> Walk() =>
            new[] { this }.Concat(children.ToList().SelectMany(c => c.Walk()));
    }

    public class Behaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public bool enabled = true;

        internal MethodInfo Method(string methodName)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName);
            return method;
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        internal object Run(MethodInfo method, object value)
        {
            try
            {
                return method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + GetType().Name + "." + method.Name);
                return null;
            }
        }

        internal bool Call(string methodName, object value = null)
        {
            var method = Method(methodName);
            if (method != null) Run(method, value);
            return method != null;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Later(time, () => { if (this) Call(methodName); });

        // Runs the coroutine up to its first yield at once; the frame loop resumes it.
        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)Run(Method(methodName), null);
            if (routine != null && routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    // Unity's part that no script calls: the scenes, the frame and the editor's gizmo pass.
    // The example and the tests drive it.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(float due, Action action)> timers = new List<(float, Action)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int building;
        internal static AsyncOperation loading;

        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        // Builds a scene or a prefab's copy whole before any of its scripts awakes.
        public static T Build<T>(Func<T> build)
        {
            building++;
            try { return build(); }
            finally { building--; AwakeAll(); }
        }

        // A fresh start of the program at the given scene.
        public static void Start(int scene)
        {
            Time.timeScale = 1;
            Time.time = 0;
            AudioListener.pause = false;
            AudioListener.volume = 1;
            LoadScene(scene);
        }

        static void LoadScene(int index)
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            timers.Clear();
            routines.Clear();
            loading = null;
            Physics.Reset();
            Time.timeSinceLevelLoad = 0;
            Build(() => { if (scenes.TryGetValue(index, out var scene)) scene(); return 0; });
        }

        internal static void Later(float t, Action action) => timers.Add((Time.time + t, action));

        internal static void AwakeAll()
        {
            if (building > 0) return;
            foreach (var b in Scripts(false).Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Call("Awake");
            }
        }

        static List<Behaviour> Scripts(bool enabledOnly) => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.enabled || !enabledOnly).ToList();

        static void Each(List<Behaviour> scripts, string message)
        {
            foreach (var b in scripts)
                if (b && b.enabled && b.gameObject.activeInHierarchy) b.Call(message);
        }

        public static void Frame(float step)
        {
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            var scripts = Scripts(true);
            foreach (var b in scripts.Where(b => !b.started))
            {
                b.started = true;
                if (b) b.Call("Start");
            }
            Each(scripts, "Update");
            // FixedUpdate runs once per frame with the frame's step here, not at Unity's fixed
            // timestep.
            if (Time.deltaTime > 0) Each(scripts, "FixedUpdate");
            Each(scripts, "LateUpdate");

            foreach (var timer in timers.Where(t => t.due <= Time.time).ToList())
            {
                timers.Remove(timer);
                timer.action();
            }
            foreach (var r in routines.ToList())
            {
                // Only an unfinished AsyncOperation holds a coroutine back here; any other yielded
                // value resumes it on the next frame, unlike Unity, where for example a
                // WaitForSeconds waits its time.
                if (r.routine.Current is AsyncOperation op && !op.isDone) continue;
                if (!r.owner || !r.routine.MoveNext()) routines.Remove(r);
            }
            if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);

            // The load waits for the frames in which its progress rises, then replaces the scene.
            if (loading != null)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
                if (loading.progress >= 0.9f)
                {
                    loading.isDone = true;
                    LoadScene(loading.scene);
                }
            }
        }

        // The editor's pass: OnDrawGizmos of every script, with isPlaying false.
        public static void DrawGizmos()
        {
            Application.isPlaying = false;
            Each(Scripts(true), "OnDrawGizmos");
            Application.isPlaying = true;
        }
    }
}
