// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, Coroutine and the yield instructions). No rendering: objects live in memory and
// the host drives them one frame at a time through Host.Frame (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool pendingDestroy;

        public virtual string name { get; set; }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object) a == null || a.destroyed;
            bool bNull = (object) b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Unlike ==, Equals compares references only, so a destroyed object is not Equal to null;
        /// Unity's Equals applies the same null rule as ==.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            return Engine.instantiate(original, parent);
        }

        /// <summary>Takes effect at the end of the frame; a no-op on null or on a destroyed object.</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component) target).gameObject;
            go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        internal bool active = true;
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        internal bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only Awake of components that become active runs here; Unity would also send
            // OnEnable, or OnDisable when the object goes inactive.
            active = value;
            Engine.awakeTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T) Activator.CreateInstance(typeof(T), true);
            add(component);
            if (activeInHierarchy) Engine.awake(component);
            return component;
        }

        internal void add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found) return found;
            return default(T);
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(type.IsInstanceOfType).ToArray();
        }

        /// <summary>This object and its children, active ones only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            collect(found);
            return found.ToArray();
        }

        void collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.collect(found);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once, then on the frames it waits for.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine {owner = this, routine = routine};
            Engine.coroutines.Add(coroutine);
            coroutine.step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.done = true;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        int _frame;
        float _until;

        internal bool ready { get { return Time.frameCount >= _frame && Time.time >= _until; } }

        internal void step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }

            var wait = routine.Current;
            // Any other yielded value, a nested Coroutine included, waits just one frame here;
            // Unity would wait for that coroutine to finish.
            _frame = wait is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            _until = wait is WaitForSeconds ? Time.time + ((WaitForSeconds) wait).seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame
    {
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        /// <summary>Keeps the world position, rotation and scale.</summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            attach(newParent);
            position = worldPosition;
            rotation = worldRotation;
            var parentScale = newParent is null ? Vector3.one : newParent.lossyScale;
            localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
        }

        /// <summary>Keeps the local values.</summary>
        internal void attach(Transform newParent)
        {
            if (_parent is not null) _parent.children.Remove(this);
            _parent = newParent;
            if (newParent is not null) newParent.children.Add(this);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent is null ? value : _parent.inversePoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return _parent is null ? local : _parent.TransformPoint(local);
        }

        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

        Vector3 inversePoint(Vector3 world)
        {
            if (_parent is not null) world = _parent.inversePoint(world);
            var p = Quaternion.Inverse(localRotation) * (world - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        /// <summary>Turns the object in place about the axis through its position; the angle is in radians.</summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * 180 / Mathf.PI, axis) * rotation;
        }
    }
}
