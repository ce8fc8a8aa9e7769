// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours in plain form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            // Passing a child marks its whole root to be kept, whereas Unity only acts on root
            // objects and logs a warning for others.
            go.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone(original as GameObject ?? ((Component)(Object)original).gameObject, position, rotation);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool self = true, prefab, keep;
        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            _transform = new Transform { go = this };
            components.Add(_transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy
        {
            get { return self && !destroyed && (transform.parent ? transform.parent.gameObject.activeInHierarchy : !prefab); }
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Engine.Propagate(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Inactive children are searched too, here and in GetComponentInChildren, which uses this
        /// method. Unity's default skips components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return found.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || !transform.parent ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>Calls the named method on each script of this object, private ones included.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script defines is skipped silently, whereas Unity's default
            // SendMessage logs an error when nothing receives it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // A name containing slashes is matched literally, unlike Unity, where slashes give a
            // path through the hierarchy.
            return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object has gives an empty array here, whereas Unity throws when the
            // tag is not defined in the project.
            return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awake;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public new string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool onEnabled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awake && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Wake(this); else Engine.Sleep(this, false);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartRoutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
        }
        public void StopAllCoroutines() { Engine.StopRoutines(this); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, at = Engine.time + time, rate = repeatRate });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The parent's scale is ignored, so a child under a parent scaled by 2 sits at its
            // unscaled local offset, unlike Unity, where the offset grows with the parent's scale.
            get { return _parent ? _parent.position + _parent.rotation * localPosition : localPosition; }
            set { localPosition = _parent ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
        }
        public Quaternion rotation
        {
            get { return _parent ? _parent.rotation * localRotation : localRotation; }
            set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
        }
        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent ? _parent.root : this; } }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (_parent) _parent.children.Remove(this);
            _parent = p;
            if (p) p.children.Add(this);
            position = pos;
            rotation = rot;
            if (was != gameObject.activeInHierarchy) Engine.Propagate(gameObject, !was);
        }

        public Transform GetChild(int index) { return children[index]; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 0) rotation = Quaternion.LookRotation(dir);
        }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }
}
