// Stand-in for the Unity player loop: the host registers scenes and steps frames; the engine
// sends Unity's messages by reflection, runs coroutines, moves bodies and reports triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<string> scenes = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool inFrame, loadedOnce;
        static string pendingLoad;
        internal static string activeScene = "";

        /// <summary>Registers a scene in build order; build makes its objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(name);
            builders[name] = build;
        }

        /// <summary>Destroys every object and forgets the scenes, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent is null).ToList())
                Kill(go);
            scenes.Clear();
            builders.Clear();
            Resources.assets.Clear();
            destroyQueue.Clear();
            touching.Clear();
            loadedOnce = false;
            pendingLoad = null;
            Time.timeScale = 1;
            Time.time = 0;
            Time.deltaTime = 0;
        }

        /// <summary>One frame: Start, physics, Update, tweens, coroutines, LateUpdate, destroys.</summary>
        public static void Step(float deltaTime)
        {
            inFrame = true;
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            foreach (var c in Live())
                if (!c.started && c.awoken && Enabled(c) && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, "Start", null);
                }
            // Physics steps once per frame with the frame's scaled delta, whereas Unity steps 2D
            // physics in fixed time steps.
            Physics(Time.deltaTime);
            Phase("Update");
            LeanTween.update(Time.deltaTime);
            foreach (var co in coroutines.ToList())
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(co);
                else if (co.frame != Time.frameCount && (co.wait -= Time.deltaTime) <= 1e-5f && !Advance(co))
                    coroutines.Remove(co);
            Phase("LateUpdate");
            inFrame = false;
            Flush();
            if (pendingLoad != null)
            {
                var name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        static List<Component> Live() => objects.ToList().SelectMany(g => g.components.ToList()).ToList();

        static void Phase(string message)
        {
            foreach (var c in Live())
                if (c.started && !c.destroyed && Enabled(c) && c.gameObject.activeInHierarchy)
                    Send(c, message, null);
        }

        internal static bool Enabled(Component c) => !(c is Behaviour b) || b.enabled;

        internal static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingLoad = name;
                return;
            }
            foreach (var go in objects.Where(g => g.transform.parent is null && !g.keep).ToList())
                Kill(go);
            activeScene = name;
            int first = objects.Count;
            builders[name]();
            foreach (var go in objects.Skip(first).Where(g => g.transform.parent is null).ToList())
                Wake(go);
            if (loadedOnce)
                foreach (var go in objects.ToList())
                    if (go.activeInHierarchy)
                        SendAll(go, "OnLevelWasLoaded", scenes.IndexOf(name), c => true);
            loadedOnce = true;
            Flush();
        }

        /// <summary>Awake and OnEnable for the active part of a new or newly shown hierarchy.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (var go in root.Subtree().ToList())
            {
                go.live = true;
                if (!go.activeInHierarchy || go.destroyed)
                    continue;
                foreach (var c in go.components.ToList())
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake", null);
                    }
                    if (Enabled(c) && go.activeInHierarchy)
                        Send(c, "OnEnable", null);
                }
            }
        }

        static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj is GameObject go && !go.destroyed)
                    Kill(go);
            }
        }

        static void Kill(GameObject root)
        {
            var all = root.Subtree().ToList();
            // Only OnDisable is sent. Unity also sends OnDestroy to destroyed components, which
            // this stub never does.
            foreach (var go in all.Where(g => g.activeInHierarchy))
                SendAll(go, "OnDisable", null, c => c.awoken && Enabled(c));
            root.transform.parent = null;
            foreach (var go in all)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
                objects.Remove(go);
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            // Only public instance fields are carried over to the clone, whereas Unity's
            // Instantiate also copies private fields marked SerializeField.
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray());
            go.transform.parent = parent;
            go.tag = original.tag;
            go.m_Active = original.m_Active;
            map[original] = go;
            for (int i = 0; i < go.components.Count; i++)
            {
                map[original.components[i]] = go.components[i];
                if (go.components[i] is Behaviour b)
                    b.m_Enabled = ((Behaviour)original.components[i]).m_Enabled;
            }
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
                return mapped;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void SendAll(GameObject go, string message, object arg, Func<Component, bool> which)
        {
            foreach (var c in go.components.ToList())
                if (which(c))
                    Send(c, message, arg);
        }

        internal static void Send(Component c, string message, object arg)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, message), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message);
                methods[(type, message)] = m;
            }
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine, frame = Time.frameCount };
            if (Advance(co))
                coroutines.Add(co);
            return co;
        }

        static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
            co.wait = co.routine.Current is WaitForSeconds w ? w.seconds : 0;
            return true;
        }

        // Plain 2D physics: gravity on dynamic bodies, then trigger enter, stay and exit for
        // overlapping boxes where one side is a trigger.
        static void Physics(float dt)
        {
            var live = Live();
            foreach (var rb in live.OfType<Rigidbody2D>().Where(r => !r.isKinematic && r.gameObject.activeInHierarchy))
            {
                rb.velocity.y += -9.81f * rb.gravityScale * dt;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var boxes = live.OfType<BoxCollider2D>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = boxes[i].id < boxes[j].id ? (boxes[i], boxes[j]) : (boxes[j], boxes[i]);
                    // Trigger messages fire between any two boxes where one is a trigger, with no
                    // Rigidbody2D needed. Unity sends 2D trigger messages only when at least one
                    // side has a Rigidbody2D.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now.ToList())
                Touch(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
                Touch(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static void Touch(Collider2D a, Collider2D b, string message)
        {
            if (a == null || b == null)
                return;
            SendAll(a.gameObject, message, b, c => true);
            SendAll(b.gameObject, message, a, c => true);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float wait;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
