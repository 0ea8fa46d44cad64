// Stand-in for the engine (Unity): objects, the scene hierarchy, components and their lifecycle.
// Not the engine: translation-only transforms, no rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool m_Destroyed;
        string m_Name;

        public string name
        {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        // Like the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_Destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
            {
                return Scene.Clone(go);
            }
            // Assets (materials, skeleton and atlas data) are copied with their own arrays and tables.
            Object copy = (Object)original.MemberwiseClone();
            for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(copy);
                    if (v is Array a)
                    {
                        f.SetValue(copy, a.Clone());
                    }
                    else if (v is IDictionary)
                    {
                        f.SetValue(copy, Activator.CreateInstance(v.GetType(), v));
                    }
                }
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                Scene.destroyQueue.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Scene.DestroyNow(obj);
        }

        /// <summary>
        /// This stub marks the root of the object's hierarchy as kept, while Unity applies
        /// DontDestroyOnLoad only to root objects and logs a warning when it is given a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            go.transform.root.gameObject.m_Kept = true;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            m_GameObject.SendMessage(methodName, value);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Timed { owner = this, method = methodName, due = Time.time + time });
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Player.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Player.routines.RemoveAll(r => r.owner == this);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Asset;
        internal bool m_Kept;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject() : this("New Game Object", true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            Attach(new Transform());
            if (inScene)
            {
                Scene.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return !m_Destroyed && !m_Asset && m_ActiveSelf && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            Scene.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy)
            {
                Scene.Enable(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// This stub searches up the parents whether or not their objects are active, while Unity's
        /// default GetComponentInParent skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        // Calls the method on every behaviour of an active object, as NGUI does for clicks.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            // A method that no behaviour has is skipped silently here, while Unity's default
            // SendMessage logs an error that the message has no receiver.
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_Destroyed)
                {
                    Scene.Call(c, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            // Names are compared whole, so a name holding '/' is not read as a path here, as Unity
            // reads it.
            return Scene.Search(go => go.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // Any tag string is accepted, and a tag that matches nothing gives null in this stub,
            // unlike Unity, which throws for a tag not defined in the project.
            return Scene.Search(go => go.tag == tag);
        }
    }

    public sealed class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Only the parent's position is added, while Unity also applies the parent's rotation
            // and scale, so localScale here never affects world positions.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException here, where
            // Unity throws a UnityException for a child out of bounds.
            return m_Children[index];
        }

        // Keeps the world position, as the engine does.
        public void SetParent(Transform newParent)
        {
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            else
            {
                Scene.roots.Remove(go);
            }
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.m_Children.Add(this);
            }
            else
            {
                Scene.roots.Add(go);
            }
            position = world;
            Scene.Changed(go, was);
        }

        // Direct children by name; a path "a/b" goes down one level per part.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.m_Children.Find(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public Vector3 InverseTransformPoint(Vector3 worldPosition)
        {
            return worldPosition - position;
        }
    }

    // The loaded scene: its root objects, activation, cloning and destruction.
    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (!s_Methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                s_Methods[key] = found;
            }
            return found;
        }

        // Calls a method the way the engine does: an exception is logged and play goes on.
        internal static void Call(object target, string name, object arg = null)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                // A message method that returns IEnumerator, such as a coroutine Start, only has
                // its enumerator built and dropped here, so its body never runs, while Unity runs
                // it as a coroutine.
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Enable(Component c)
        {
            if (c is MonoBehaviour b && !b.m_Destroyed)
            {
                if (!b.m_Awoken)
                {
                    b.m_Awoken = true;
                    Call(b, "Awake");
                }
                Call(b, "OnEnable");
            }
        }

        internal static void Changed(GameObject go, bool was)
        {
            if (was != go.activeInHierarchy)
            {
                Activate(go, !was);
            }
        }

        static void Activate(GameObject go, bool on)
        {
            if (!go.m_ActiveSelf)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (on)
                {
                    Enable(c);
                }
                else if (c is MonoBehaviour b && b.m_Awoken)
                {
                    Call(b, "OnDisable");
                    Player.routines.RemoveAll(r => r.owner == b);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Activate(child.gameObject, on);
            }
        }

        internal static void Walk(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.m_Children)
            {
                Walk(child.gameObject, into);
            }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Walk(root, all);
            }
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in all)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.m_Components)
                    {
                        if (c is MonoBehaviour b && !b.m_Destroyed)
                        {
                            list.Add(b);
                        }
                    }
                }
            }
            return list;
        }

        internal static GameObject Search(Predicate<GameObject> match)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots)
            {
                Walk(root, all);
            }
            return all.Find(go => go.activeInHierarchy && match(go));
        }

        internal static void MakeAsset(GameObject go)
        {
            roots.Remove(go);
            go.m_Asset = true;
            go.m_ActiveSelf = true;
        }

        // Clones a hierarchy; public and [SerializeField] fields are copied, and references to objects
        // inside the original are pointed at their copies, as the engine's serializer does.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    CopyFields((Component)pair.Key, c, map);
                }
            }
            roots.Add(copy);
            if (copy.activeInHierarchy)
            {
                Activate(copy, true);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.m_ActiveSelf = original.m_ActiveSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.m_Components)
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc);
                    map[c] = cc;
                }
            }
            if (parent != null)
            {
                copy.transform.m_Parent = parent;
                parent.m_Children.Add(copy.transform);
            }
            foreach (Transform child in original.transform.m_Children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity's serializer, this also copies public fields marked
                    // [NonSerialized], and a value Remap does not rebuild, such as a Dictionary or
                    // a plain class instance, is shared with the original instead of being
                    // deep-copied or left unserialized.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Remap(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Activate(go, false);
                }
                List<GameObject> all = new List<GameObject>();
                Walk(go, all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        Finish(c);
                    }
                    g.m_Destroyed = true;
                }
                Transform p = go.transform.parent;
                if (p != null)
                {
                    p.m_Children.Remove(go.transform);
                }
                roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.gameObject.activeInHierarchy && c is MonoBehaviour b && b.m_Awoken)
                {
                    Call(b, "OnDisable");
                }
                Finish(c);
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                // Destroying a Transform lands here and marks it destroyed, so it compares equal
                // to null, while Unity refuses to destroy a Transform and logs an error.
                obj.m_Destroyed = true;
            }
        }

        static void Finish(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Player.routines.RemoveAll(r => r.owner == b);
                Player.invokes.RemoveAll(i => i.owner == b);
                if (b.m_Awoken)
                {
                    Call(b, "OnDestroy");
                }
            }
            c.m_Destroyed = true;
        }
    }
}
