// Stands in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// coroutines): a plain version of the members that the scripts call, with Unity's life cycle of
// Awake, OnEnable, Start, OnDisable, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Copies a GameObject, or the GameObject of a component, with its children and components.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Any original that is neither a GameObject nor a Component fails this cast, while
            // Unity can also copy other objects such as ScriptableObjects.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(null, map);
            // Components are copied member by member, and every field holding an object of the
            // copied hierarchy is pointed at its copy. Lists and arrays stay shared with the
            // original and their elements are not remapped, unlike Unity, which serializes its
            // copy.
            foreach (Component c in map.Values.OfType<Component>())
                foreach (FieldInfo f in Host.Fields(c.GetType()))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(c, mapped);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Sync();
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        /// <summary>Destroys the object at the end of the frame in which that many seconds have passed.</summary>
        public static void Destroy(Object obj, float t) => Host.destroyQueue.Add((obj, Host.time + t));

        internal virtual void DestroyNow() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// Any string is accepted here, while Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Sync();
        }

        /// <summary>Brings every behaviour down the hierarchy in line with its active state.</summary>
        internal void Sync()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b)
                    b.Sync();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Sync();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
                b.Sync();
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public Component GetComponent(string type) => components.FirstOrDefault(c =>
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
                if (t.Name == type)
                    return !c.destroyed;
            return false;
        });

        public void SendMessage(string methodName) => Send(methodName, new object[0]);

        public void SendMessage(string methodName, object value) => Send(methodName, new[] { value });

        void Send(string methodName, object[] args)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                {
                    MethodInfo m = Host.Method(c.GetType(), methodName, args.Length) ?? Host.Method(c.GetType(), methodName, 0);
                    if (m == null || !(c is MonoBehaviour))
                        continue;
                    received = true;
                    Host.Invoke(c, m, m.GetParameters().Length == 0 ? new object[0] : args);
                }
            if (!received)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.SetLocal(transform, parent);
            foreach (Component c in components.Skip(1))
            {
                var clone = (Component)c.Clone();
                map[c] = clone;
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform, map);
            return copy;
        }

        /// <summary>
        /// OnDisable is called through Sync, but this stub never calls OnDestroy, unlike Unity,
        /// which does.
        /// </summary>
        internal override void DestroyNow()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.DestroyNow();
            destroyed = true;
            Sync();
            foreach (Component c in components)
                c.destroyed = true;
            transform.parent = null;
            Host.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);

        internal virtual object Clone() => MemberwiseClone();

        internal override void DestroyNow()
        {
            destroyed = true;
            if (this is Behaviour b)
                b.Sync();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, enabledCalled;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Sync(); }
        }

        internal bool Live => enabledCalled && !destroyed;

        internal override object Clone()
        {
            var b = (Behaviour)base.Clone();
            b.awoken = b.started = b.enabledCalled = false;
            return b;
        }

        internal void Sync()
        {
            bool active = gameObject.activeInHierarchy && !destroyed;
            if (active && !awoken)
            {
                awoken = true;
                Host.Call(this, "Awake");
            }
            if (active && isEnabled && !enabledCalled)
            {
                enabledCalled = true;
                Host.Call(this, "OnEnable");
            }
            else if (enabledCalled && !(active && isEnabled))
            {
                enabledCalled = false;
                Host.Call(this, "OnDisable");
            }
            if (!active)
                Host.coroutines.RemoveAll(c => c.owner == this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because " + name + " is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Host.Invoke(this, Host.Method(GetType(), methodName, 0), new object[0]));

        public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;

        internal bool Ready => Host.time >= resumeAt - 1e-6;

        /// <summary>Runs the routine to its next yield, and drops it when it ends.</summary>
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch { Host.coroutines.Remove(this); throw; }
            if (!more)
                Host.coroutines.Remove(this);
            else
                resumeAt = routine.Current is WaitForSeconds w ? Host.time + w.seconds : Host.time + Host.Step / 2;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, while Unity keeps it in a public header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}
