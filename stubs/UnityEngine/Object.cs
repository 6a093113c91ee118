// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour and MonoBehaviour: plain
// objects whose messages the Engine stand-in sends; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        string m_Name;

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Copy(original as GameObject, null);
            copy.transform.position = position;
            Engine.Wake(copy);
            return copy as T;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copy = Engine.Copy(original as GameObject, parent);
            Engine.Wake(copy);
            return copy as T;
        }

        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, live, keep;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            var t = components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform);
            transform = (Transform)Attach(t);
            foreach (var c in components.Where(c => c != t))
                AddComponent(c);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Only creates and attaches the component here, unlike Unity, which also runs its Awake
        /// and OnEnable at once on an active object.
        /// </summary>
        public Component AddComponent(Type type) => Attach(type);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive children too, unlike Unity, whose GetComponentInChildren without
        /// includeInactive returns components only from active objects.
        /// </summary>
        public T GetComponentInChildren<T>() => Subtree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        internal IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Subtree()));

        public void SetActive(bool value)
        {
            if (m_Active == value)
                return;
            var before = Subtree().Where(g => g.activeInHierarchy).ToList();
            m_Active = value;
            if (!live)
                return;
            if (value)
                Engine.Wake(this);
            else
                foreach (var g in before)
                    Engine.SendAll(g, "OnDisable", null, c => c.awoken && Engine.Enabled(c));
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
                Engine.SendAll(this, methodName, value, c => true);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (awoken && gameObject.activeInHierarchy)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => m_Parent;
            // Keeps localPosition, so the world position shifts with the new parent, unlike Unity,
            // which keeps the world position and changes the local one.
            set
            {
                m_Parent?.children.Remove(this);
                m_Parent = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Adds only the parents' offsets and ignores their scale and rotation, unlike Unity,
            // which applies both.
            get => m_Parent is null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent is null ? value : value - m_Parent.position;
        }

        internal Vector3 lossyScale
        {
            get
            {
                var s = m_Parent is null ? Vector3.one : m_Parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
    }
}
