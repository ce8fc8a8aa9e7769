// Stand-in for the Unity engine's player loop: the frames, messages, coroutines, destruction and
// scene loads that Unity runs. The host drives it with Frame, Run and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

        internal class Repeat { public MonoBehaviour owner; public string method; public double at; public float rate; }
        internal class Removal { public Object target; public double at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        static readonly List<Removal> removals = new List<Removal>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double time;
        internal static int frameCount;
        internal static string sceneToLoad;
        static bool building;

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.transform.root.gameObject.prefab).ToArray(); }

        /// <summary>Keeps an object out of the scene, as a prefab asset: no search finds it and no frame runs it.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        /// <summary>Runs the frames of the given unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Ceiling(seconds / FrameTime - 0.001); i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
            {
                if (!b || !b.enabled || !b.awake || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
                // Only Start and Update are sent each frame, so scripts get no FixedUpdate,
                // LateUpdate, collision or trigger messages, unlike Unity's player loop.
                Call(b, "Update", null);
            }
            foreach (Repeat r in invokes.ToArray())
            {
                if (!r.owner) { invokes.Remove(r); continue; }
                for (; r.owner && time >= r.at - 1e-6; r.at += r.rate) Call(r.owner, r.method, null);
            }
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && c.frame < frameCount && time >= c.resumeAt - 1e-6) Step(c);
            routines.RemoveAll(c => c.done);
            foreach (Removal r in removals.ToArray())
                if (time >= r.at - 1e-6) { removals.Remove(r); DestroyNow(r.target); }
            if (sceneToLoad != null) LoadNow();
        }

        /// <summary>A fresh start: every object destroyed, saved values cleared, time reset.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(g => !g.transform.parent).ToArray()) DestroyNow(go);
            objects.Clear(); routines.Clear(); invokes.Clear(); removals.Clear(); Held.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            time = 0;
            sceneToLoad = null;
            SceneManager.active = "";
        }

        static void LoadNow()
        {
            string scene = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject go in objects.Where(g => !g.transform.parent && !g.keep).ToArray()) DestroyNow(go);
            SceneManager.active = scene;
            building = true;
            try { SceneManager.Loaded(scene); }
            finally { building = false; }
            foreach (GameObject go in Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray()) Wake(c);
        }

        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
                if (active) Wake(c); else Sleep(c, true);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.self) Propagate(child.gameObject, active);
        }

        internal static void Wake(Component c)
        {
            if (building || c.destroyed) return;
            if (!c.awake)
            {
                c.awake = true;
                Call(c, "Awake", null);
            }
            Behaviour b = c as Behaviour;
            if (b && b.enabled && !b.onEnabled && b.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Sleep(Component c, bool deactivated)
        {
            Behaviour b = c as Behaviour;
            if (b != null && b.onEnabled)
            {
                b.onEnabled = false;
                Call(b, "OnDisable", null);
            }
            if (deactivated && c is MonoBehaviour) StopRoutines((MonoBehaviour)c);
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a message on a component as Unity does: an IEnumerator result runs as a coroutine, an exception is logged.</summary>
        internal static void Call(Component c, string name, object value)
        {
            MethodInfo m = Method(c.GetType(), name, 1);
            object[] args = new[] { value };
            if (value == null || m == null)
            {
                m = Method(c.GetType(), name, 0);
                args = null;
            }
            if (m == null) return;
            try
            {
                IEnumerator routine = m.Invoke(c, args) as IEnumerator;
                if (routine != null) StartRoutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return;
            }
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Console.Error.WriteLine(e);
                return;
            }
            // Only WaitForSeconds delays a routine. Any other yielded value, including a nested
            // Coroutine, resumes it on the next frame, whereas Unity waits for a yielded coroutine
            // to finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = time + (wait != null ? wait.seconds : 0);
            c.frame = frameCount;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in routines) if (c.owner == owner) c.done = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) removals.Add(new Removal { target = obj, at = time + t });
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                Sleep(c, true);
                if (c.awake) Call(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyNow(c);
            if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Instantiate: copies the object with its children and components; references inside the copy point into it.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (copy.activeInHierarchy) Propagate(copy, true);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent ? original.name : original.name + "(Clone)") { tag = original.tag, self = original.self };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            if (parent) copy.transform.SetParent(parent);
            foreach (Component c in original.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Copies what Unity serializes: public fields and [SerializeField] ones, and whether a behaviour is enabled.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] are copied too, unlike Unity, which
                    // leaves them out of an instantiated copy.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = f.GetValue(from);
                    // Only UnityEngine.Object references are remapped into the copy. Arrays, lists
                    // and plain class instances end up shared by the original and the copy,
                    // whereas Unity's serialization gives the copy its own.
                    if (value is Object && map.ContainsKey((Object)value)) value = map[(Object)value];
                    f.SetValue(to, value);
                }
        }
    }
}
