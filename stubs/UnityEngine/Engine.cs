// Stand-in for the Unity engine's player loop, scene loading and physics (UnityEngine.Time, Input, Screen,
// Physics, UnityEngine.SceneManagement.SceneManager). Host is the host program's side: each Host.Frame runs
// one frame of 1/60 s: starts, physics, updates, coroutines, destroys, then a pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// A frame here sends only Start, Update and the coroutine steps, with one physics step of
        /// 1/60 s; unlike Unity, FixedUpdate, LateUpdate, OnEnable, OnDisable and OnDestroy are
        /// never sent.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            foreach (var behaviour in Engine.behaviours())
            {
                if (!behaviour.awoken || behaviour.started || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                Engine.call(behaviour, "Start");
            }

            Physics.step();
            foreach (var behaviour in Engine.behaviours())
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy) Engine.call(behaviour, "Update");

            foreach (var coroutine in Engine.coroutines.ToArray())
            {
                if (coroutine.owner.destroyed) coroutine.done = true;
                if (!coroutine.done && coroutine.ready) coroutine.step();
            }

            Engine.coroutines.RemoveAll(c => c.done);
            var doomed = Engine.doomed.ToArray();
            Engine.doomed.Clear();
            foreach (var obj in doomed) Engine.kill(obj);
            SceneManagement.SceneManager.loadPending();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loading;
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MonoBehaviour[] behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToArray();
        }

        /// <summary>Calls a message method by name, private or not, as the engine does.</summary>
        internal static void call(Component target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (var type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
                _methods[key] = method;
            }

            if (method != null)
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] {argument}, null);
        }

        internal static void send(GameObject target, string message, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray()) call(behaviour, message, argument);
        }

        /// <summary>Awake once, when the component is first active in the hierarchy; held back while a scene loads.</summary>
        internal static void awake(Component component)
        {
            if (component.awoken || loading) return;
            component.awoken = true;
            if (component is MonoBehaviour) call(component, "Awake");
        }

        internal static void awakeTree(GameObject obj)
        {
            if (!obj.activeInHierarchy) return;
            foreach (var component in obj.components.ToArray()) awake(component);
            foreach (var child in obj.transform.children.ToArray()) awakeTree(child.gameObject);
        }

        internal static void kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                components.Remove(component);
            }
            else if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) kill(child.gameObject);
                foreach (var part in go.components) part.destroyed = true;
                components.RemoveAll(c => c.destroyed);
                go.transform.attach(null);
                objects.Remove(go);
            }
        }

        /// <summary>A deep copy: components with their fields, references inside the original pointed at the copies.</summary>
        internal static GameObject instantiate(GameObject original, Transform parent)
        {
            // Copies every instance field, private and unserialized ones too, and remaps only
            // Object values and arrays of them; Unity copies just serialized fields, remapping
            // inside lists as well.
            var copies = new Dictionary<Object, Object>();
            var copy = cloneTree(original, copies);
            foreach (var pair in copies)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(pair.Value, remap(field.GetValue(pair.Key), copies));
            }

            copy.name = original.name + "(Clone)";
            copy.transform.attach(parent);
            awakeTree(copy);
            return copy;
        }

        static GameObject cloneTree(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) {layer = original.layer, active = original.active};
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                if (component is Transform) continue;
                var part = (Component) Activator.CreateInstance(component.GetType(), true);
                copy.add(part);
                copies[component] = part;
            }

            foreach (var child in original.transform.children) cloneTree(child.gameObject, copies).transform.attach(copy.transform);
            return copy;
        }

        static object remap(object value, Dictionary<Object, Object> copies)
        {
            Object copy;
            var obj = value as Object;
            if (obj != null) return copies.TryGetValue(obj, out copy) ? copy : obj;
            var array = value as Array;
            if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
            var result = (Array) array.Clone();
            for (int i = 0; i < array.Length; i++) result.SetValue(remap(array.GetValue(i), copies), i);
            return result;
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return frameCount / 60f; } }
        /// <summary>
        /// deltaTime and time here ignore timeScale, unlike Unity, where both scale with it and a
        /// value of 0 stops WaitForSeconds.
        /// </summary>
        public static float timeScale = 1;
    }

    /// <summary>Pointer input; the host sets it with Press, Move and Release between frames.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;
        static bool _held;
        static int _pressFrame = -1;

        public static bool GetMouseButtonDown(int button) { return button == 0 && _held && Time.frameCount == _pressFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && _held; }

        public static void Press(float x, float y)
        {
            Move(x, y);
            _held = true;
            _pressFrame = Time.frameCount + 1;
        }

        public static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0); }
        public static void Release() { _held = false; }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>Plain physics: velocity and gravity on the free axes, box overlaps for triggers, no collision response.</summary>
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        internal static void step()
        {
            foreach (var body in Engine.components.OfType<Rigidbody>().ToArray())
                if (body.gameObject.activeInHierarchy) body.move(Time.deltaTime);

            var colliders = Engine.components.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var touching = new HashSet<(Collider, Collider)>();
            // Pairs form only when the other collider's own object has a Rigidbody and neither is
            // the other trigger; Unity reports a pair when either side carries the Rigidbody,
            // trigger against trigger included.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            foreach (var other in colliders)
                if (!other.isTrigger && other.gameObject != trigger.gameObject && other.GetComponent<Rigidbody>() != null && trigger.bounds.Intersects(other.bounds))
                    touching.Add((trigger, other));

            foreach (var pair in touching) send(pair, _touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in _touching)
                if (!touching.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed) send(pair, "OnTriggerExit");
            _touching = touching;
        }

        static void send((Collider trigger, Collider other) pair, string message)
        {
            Engine.send(pair.trigger.gameObject, message, pair.other);
            Engine.send(pair.other.gameObject, message, pair.trigger);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        static string _pending;

        /// <summary>The host registers what creates a scene's objects, as the scene file would.</summary>
        public static void Register(string name, Action builder) { _builders[name] = builder; }

        public static void LoadScene(string name) { _pending = name; }

        /// <summary>
        /// Destroys every root object that DontDestroyOnLoad does not keep, runs the builder, then awakes the new
        /// objects, every Awake before any Start.
        /// </summary>
        internal static void loadPending()
        {
            if (_pending == null) return;
            var name = _pending;
            _pending = null;
            foreach (var obj in Engine.objects.ToArray())
                if (!obj.destroyed && obj.transform.parent == null && !obj.keep) Engine.kill(obj);
            Engine.loading = true;
            try
            {
                // A name with no registered builder throws KeyNotFoundException here, while Unity
                // logs an error and loads nothing.
                _builders[name]();
            }
            finally
            {
                Engine.loading = false;
            }

            foreach (var obj in Engine.objects.ToArray())
                if (obj.transform.parent == null) Engine.awakeTree(obj);
        }
    }
}
