// Stand-in for Unity's events (UnityEngine.Events, UnityEngine.EventSystems) and scene loading
// (UnityEngine.SceneManagement).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>
        /// Calls each listener; an exception is logged and the rest still run.
        /// </summary>
        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) Engine.Catch(() => listener());
        }

        /// <summary>
        /// For Instantiate: a listener that is a method of a copied object is pointed at its copy.
        /// </summary>
        internal UnityEvent Copy(Func<object, object> map)
        {
            var copy = new UnityEvent();
            foreach (var listener in listeners)
            {
                var target = listener.Target is null ? null : map(listener.Target);
                copy.listeners.Add(target == listener.Target ? listener : (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, listener.Method));
            }
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
