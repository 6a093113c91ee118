// Replacement for MoreMountains' Tools: the singletons, the event manager behind
// MMEventStartListening/StopListening, and MMDebug's gizmo point.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MoreMountains.Tools
{
    /// <summary>Instance is set in Awake, or found in the scene when unset or destroyed.</summary>
    public class MMSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                // When the scene holds no T, this stub returns null, unlike MoreMountains'
                // MMSingleton, which creates a new GameObject carrying a T.
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }
    }

    /// <summary>The first instance is kept across scene loads; later copies destroy their object.</summary>
    public class MMPersistentSingleton<T> : MMSingleton<T> where T : Component
    {
        protected override void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }
    }

    public interface MMEventListener<T>
    {
        void OnMMEvent(T eventType);
    }

    public static class MMEventManager
    {
        static readonly Dictionary<Type, List<object>> listeners = new Dictionary<Type, List<object>>();

        public static void AddListener<T>(MMEventListener<T> listener) where T : struct
        {
            if (!listeners.TryGetValue(typeof(T), out var list))
                listeners[typeof(T)] = list = new List<object>();
            if (!list.Contains(listener))
                list.Add(listener);
        }

        public static void RemoveListener<T>(MMEventListener<T> listener) where T : struct
        {
            if (listeners.TryGetValue(typeof(T), out var list))
                list.Remove(listener);
        }

        /// <summary>Sends the event to each listener still registered when its turn comes.</summary>
        public static void TriggerEvent<T>(T newEvent) where T : struct
        {
            if (!listeners.TryGetValue(typeof(T), out var list))
                return;
            foreach (var listener in list.ToList())
                if (list.Contains(listener))
                    ((MMEventListener<T>)listener).OnMMEvent(newEvent);
        }
    }

    public static class EventRegister
    {
        public static void MMEventStartListening<T>(this MMEventListener<T> caller) where T : struct => MMEventManager.AddListener(caller);

        public static void MMEventStopListening<T>(this MMEventListener<T> caller) where T : struct => MMEventManager.RemoveListener(caller);
    }

    public static class MMDebug
    {
        /// <summary>
        /// Ignores size and color and only prints the position to the console, where the library
        /// draws the point as a gizmo in the editor.
        /// </summary>
        public static void DrawGizmoPoint(Vector3 position, float size, Color color) => Console.WriteLine($"Gizmo point {position}");
    }
}
