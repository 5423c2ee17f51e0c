// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): written from what the game calls; the life cycle itself runs in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// A destroyed object equals null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Instantiate(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Instantiate(original, parent, true, position, rotation);

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static void DestroyObject(Object obj, float t = 0) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool inactive;
        [NonSerialized] internal bool isPrefab;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf => !inactive;
        public bool activeInHierarchy => !inactive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => Engine.SetActive(this, value);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds what the type's RequireComponent attributes name first, as the editor does; a
        /// RectTransform takes the place of the Transform.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.type) is null) AddComponent(require.type);
            }
            if (type == typeof(RectTransform))
            {
                var rect = new RectTransform();
                transform.MoveTo(rect);
                components.Remove(transform);
                Attach(rect);
                return rect;
            }
            var component = Engine.Create(type);
            Attach(component);
            Engine.Added(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            if (component is Transform t) transform = t;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        internal Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c));

        /// <summary>
        /// Depth first through the object and its children, inactive ones included.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // Unlike Unity, whose GetComponentInChildren skips inactive objects unless told
            // otherwise, this stub also searches inactive children, and it takes the object's own
            // component first even when that object is inactive.
            var found = GetComponent(typeof(T));
            foreach (var child in transform.children)
            {
                if (found is object) break;
                found = (Component)(object)child.gameObject.GetComponentInChildren<T>();
            }
            return (T)(object)found;
        }

        /// <summary>
        /// Only the name itself is compared here, so a path such as "Canvas/Image" finds nothing.
        /// Unity's GameObject.Find walks the hierarchy when the name contains a slash.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => Engine.IsLive(o) && o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool awoken, started, onEnableCalled;
        /// <summary>
        /// Stored negated so that an object made without its constructor (Engine.Create) starts
        /// enabled.
        /// </summary>
        internal bool disabled;

        public bool enabled
        {
            get => !disabled;
            set => Engine.SetEnabled(this, value);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;
    }
}
