// Stand-in for the Unity engine's player loop: scene loads, the Awake/OnEnable/Start/Update order,
// Instantiate and Destroy, Invoke and coroutines, trigger messages and the pointer. The start (play/)
// supplies the scene builders and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Builds a scene by name; each builder makes the scene's objects and sets their fields.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>
        /// Where log lines and sounds go as they happen.
        /// </summary>
        public static Action<string> output = Console.WriteLine;
        public static string sceneName;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string sceneToLoad;
        static GameObject pressed;
        static bool pressing, releasing;

        public static IEnumerable<GameObject> Roots => objects.Where(o => IsLive(o) && o.transform.parent is null);

        /// <summary>
        /// Marks an object that the start made as a prefab: outside the scene, it never runs and is
        /// never hit by the pointer; Instantiate makes live copies of it.
        /// </summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            (obj as GameObject ?? (obj as Component).gameObject).isPrefab = true;
            return obj;
        }

        internal static bool IsLive(GameObject o)
        {
            var root = o.transform;
            while (root.parent is object) root = root.parent;
            return !building && !o.destroyed && !root.gameObject.isPrefab;
        }

        static bool IsRunning(Behaviour b) => b.enabled && !b.destroyed && IsLive(b.gameObject) && b.gameObject.activeInHierarchy;

        /// <summary>
        /// Destroys the current scene and builds the named one: every field is set before anything
        /// runs, then Awake and OnEnable run on each active object.
        /// </summary>
        public static void Load(string name)
        {
            // The old objects are only marked destroyed, so neither OnDisable nor OnDestroy runs,
            // whereas Unity sends both when it unloads a scene.
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            pressed = null;
            sceneName = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (var o in objects.ToList())
            {
                if (o.transform.parent is null && IsLive(o) && o.activeInHierarchy) Activate(o);
            }
        }

        internal static void LoadScene(string name) => sceneToLoad = name;

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime) Frame();
        }

        /// <summary>
        /// One frame: Start, pointer messages, Update, due invokes and coroutines, trigger
        /// messages, then destruction and a scene load that were asked for, started at once.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            StartAll();
            Pointer();
            foreach (var b in behaviours.ToList())
            {
                if (b.started && IsRunning(b)) Send(b, "Update");
            }
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.destroyed) Send(invoke.owner, invoke.method);
            }
            foreach (var coroutine in coroutines.Where(c => c.resumeTime <= Time.time).ToList())
            {
                if (coroutines.Contains(coroutine)) Step(coroutine);
            }
            // Triggers are checked once per frame, after Update and coroutines; Unity sends
            // trigger messages from its physics step before Update. FixedUpdate and LateUpdate are
            // never sent here.
            Triggers();
            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                DestroyNow(destroy.obj);
            }
            if (sceneToLoad is object)
            {
                var name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
                StartAll();
            }
        }

        /// <summary>
        /// Start runs on each running behaviour that has not started, those that Start makes
        /// included.
        /// </summary>
        static void StartAll()
        {
            List<Behaviour> due;
            while ((due = behaviours.Where(b => !b.started && b.awoken && IsRunning(b)).ToList()).Count > 0)
            {
                foreach (var b in due)
                {
                    if (b.started || !IsRunning(b)) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        public static void Press(Vector3 point)
        {
            Input.mousePosition = point;
            pressing = true;
        }

        public static void MovePointer(Vector3 point) => Input.mousePosition = point;

        public static void Release() => releasing = true;

        /// <summary>
        /// A press goes to the collider under the pointer, the last-made one when several overlap;
        /// that object gets OnMouseDrag every frame while held and OnMouseUp on release.
        /// </summary>
        static void Pointer()
        {
            if (pressing)
            {
                pressing = false;
                var point = Input.mousePosition;
                pressed = behaviours.OfType<Collider2D>().LastOrDefault(c => IsRunning(c) && c.OverlapPoint(point))?.gameObject;
                SendMouse("OnMouseDown");
            }
            else if (releasing)
            {
                releasing = false;
                SendMouse("OnMouseUp");
                pressed = null;
            }
            else
            {
                SendMouse("OnMouseDrag");
            }
        }

        static void SendMouse(string message)
        {
            if (pressed is null || !IsLive(pressed) || !pressed.activeInHierarchy) return;
            foreach (var b in pressed.components.OfType<Behaviour>().ToList())
            {
                if (IsRunning(b)) Send(b, message);
            }
        }

        /// <summary>
        /// A trigger collider that starts or stops overlapping another collider sends
        /// OnTriggerEnter2D or OnTriggerExit2D to the behaviours of both objects.
        /// </summary>
        static void Triggers()
        {
            var colliders = behaviours.OfType<Collider2D>().Where(IsRunning).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (var other in colliders)
                {
                    if (other.gameObject == trigger.gameObject || now.Contains((other, trigger))) continue;
                    // Overlap is tested with axis-aligned boxes, so circles can meet here where
                    // Unity's shapes would not. Unlike Unity, neither object needs a Rigidbody2D.
                    if (trigger.bounds.Intersects(other.bounds)) now.Add((trigger, other));
                }
            }
            foreach (var pair in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))))
            {
                SendAll(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                SendAll(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
            }
            foreach (var pair in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))))
            {
                SendAll(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2);
                SendAll(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1);
            }
            touching = now;
        }

        static void SendAll(GameObject o, string message, object argument)
        {
            if (o.destroyed) return;
            foreach (var b in o.components.OfType<Behaviour>().ToList()) Send(b, message, argument);
        }

        /// <summary>
        /// Calls a message method found by name on the most derived class that declares one; an
        /// exception is logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = target.GetType(); method is null && type != typeof(Component); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method is null) return;
            // The method's return value is dropped, so a Start or other message written as an
            // IEnumerator never runs its body here, whereas Unity runs it as a coroutine.
            Catch(() => method.Invoke(target, args));
        }

        internal static void Catch(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
            }
        }

        internal static void Added(Component component)
        {
            if (!(component is Behaviour behaviour)) return;
            behaviours.Add(behaviour);
            if (IsLive(component.gameObject) && component.gameObject.activeInHierarchy) Wake(behaviour);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Send(b, "OnEnable");
            }
        }

        static void Activate(GameObject o)
        {
            foreach (var b in o.components.OfType<Behaviour>().ToList())
            {
                if (o.activeInHierarchy) Wake(b);
            }
            foreach (var child in o.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        static void Deactivate(GameObject o)
        {
            foreach (var child in o.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
            coroutines.RemoveAll(c => c.owner.gameObject == o);
            foreach (var b in o.components.OfType<Behaviour>().ToList())
            {
                if (!b.onEnableCalled) continue;
                b.onEnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void SetActive(GameObject o, bool value)
        {
            if (o.activeSelf == value) return;
            bool wasActive = o.activeInHierarchy;
            o.inactive = !value;
            if (!IsLive(o)) return;
            if (value && o.activeInHierarchy) Activate(o);
            if (!value && wasActive) Deactivate(o);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.enabled == value) return;
            b.disabled = !value;
            if (!b.awoken || !IsLive(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (value) Wake(b);
            else if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

        /// <summary>
        /// Runs the routine at once up to its first yield; it goes on the next frame, and stops when
        /// its object is deactivated.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            bool more = false;
            Catch(() => more = coroutine.routine.MoveNext());
            if (!more) coroutines.Remove(coroutine);
            // The value the routine yields is never read, so every yield, WaitForSeconds included,
            // waits exactly one frame, whereas Unity waits the time asked for. Adding half a frame
            // places the resume time between this frame's time and the next one, so the routine
            // always resumes on the next frame despite float error.
            coroutine.resumeTime = Time.time + Time.deltaTime / 2;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is object) destroys.Add((obj, Time.time + delay));
        }

        /// <summary>
        /// OnDestroy is never sent here, while Unity calls it on each behaviour that is destroyed.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var o = obj as GameObject;
            if (o is object)
            {
                if (o.activeInHierarchy && IsLive(o)) Deactivate(o);
                o.transform.parentTransform?.children.Remove(o.transform);
                MarkDestroyed(o);
                return;
            }
            if (obj is Behaviour b && b.onEnableCalled) Send(b, "OnDisable");
            obj.destroyed = true;
            (obj as Component)?.gameObject.components.Remove((Component)obj);
        }

        static void MarkDestroyed(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (var c in o.components) c.destroyed = true;
            foreach (var child in o.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static Component Create(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is null
                ? (Component)RuntimeHelpers.GetUninitializedObject(type)
                : (Component)Activator.CreateInstance(type, true);

        /// <summary>
        /// Copies the whole hierarchy. Each new component gets the original's public and
        /// [SerializeField] fields (engine components all their own), lists and arrays copied, and
        /// references into the copied hierarchy pointed at the copies; Awake and OnEnable run at
        /// once on the active copy.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            if (IsLive(copy) && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { inactive = source.inactive };
            map[source] = copy;
            foreach (var component in source.components)
            {
                var made = component is Transform ? copy.transform : Create(component.GetType());
                if (component is RectTransform) made = copy.AddComponent<RectTransform>();
                if (!(component is Transform)) copy.Attach(made);
                if (made is Behaviour b) behaviours.Add(b);
                map[component] = made;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = Clone(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            for (var type = source.GetType(); type != typeof(object); type = type.BaseType)
            {
                bool engine = type.Namespace?.StartsWith("UnityEngine") == true;
                foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    if (!engine && !field.IsPublic && field.GetCustomAttribute<SerializeField>() is null) continue;
                    field.SetValue(copy, Remap(field.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case UnityEvent unityEvent:
                    return unityEvent.Copy(target => map.TryGetValue(target, out var mapped) ? mapped : target);
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) listCopy.Add(Remap(item, map));
                    return listCopy;
                default:
                    // Any other object is shared with the original, including an instance of a
                    // [Serializable] class, whereas Unity gives the copy its own instance of such
                    // a field.
                    return map.TryGetValue(value, out var copy) ? copy : value;
            }
        }
    }
}
