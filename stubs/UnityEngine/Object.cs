// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform,
// RectTransform, MonoBehaviour and Collider, a plain tree of objects that lets the game's scripts
// run outside the engine. Written from what the scripts call; EngineLoop drives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        private string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        /// <summary>A destroyed object compares equal to null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Alive(a), Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && m_Destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static Object Alive(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed ? null : o;
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            EngineLoop.QueueDestroy(obj);
        }

        /// <summary>Clones a whole object tree with its components.</summary>
        public static Object Instantiate(Object original)
        {
            return EngineLoop.Clone(original);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, whereas Unity also sets the clone's
        /// rotation; only the position is applied, and only when the clone is a GameObject.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            if (copy is GameObject go)
            {
                go.transform.position = position;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_IsAsset;

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.s_Roots.Add(this);
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    Attach((Component)Activator.CreateInstance(type));
                }
            }
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            m_Components.Add(component);
            return component;
        }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = transform;
                for (; t.parent != null; t = t.parent)
                {
                    if (!t.gameObject.m_Active) return false;
                }
                return t.gameObject.m_Active && !t.gameObject.m_IsAsset && !t.gameObject.m_Destroyed;
            }
        }

        /// <summary>
        /// Deactivating only clears the flag in this stub, whereas Unity also sends OnDisable to
        /// the object's active scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            if (value)
            {
                EngineLoop.Activate(this);
            }
        }

        /// <summary>
        /// The script is only attached here and gets no Awake or OnEnable during the call, whereas
        /// Unity runs them within AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        /// <summary>This object's and its children's components, skipping inactive objects unless asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            foreach (Component c in go.m_Components)
            {
                if (c is T t) found.Add(t);
            }
            foreach (Transform child in go.transform.m_Children)
            {
                if (includeInactive || child.gameObject.m_Active) Collect(child.gameObject, found, includeInactive);
            }
        }

        /// <summary>An active object by name, or by a path from a scene root such as "Canvas/Shop".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            foreach (GameObject root in EngineLoop.s_Roots.ToArray())
            {
                if (root.name != parts[0]) continue;
                Transform found = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }

        /// <summary>Calls the named method on every script of this object, if active.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_Components.ToArray())
            {
                if (c is MonoBehaviour b) EngineLoop.Send(b, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    /// <summary>Position, scale and rotation; a world position is the sum of the local ones.</summary>
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public Vector3 position
        {
            // The parent's rotation and scale are ignored here, whereas Unity applies them to the
            // child's local position.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            else EngineLoop.s_Roots.Remove(gameObject);
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            else EngineLoop.s_Roots.Add(gameObject);
            if (worldPositionStays) position = world;
            if (!wasActive && gameObject.activeInHierarchy) EngineLoop.Activate(gameObject);
        }

        /// <summary>A child by name or by a path such as "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Collider : Component
    {
    }

    /// <summary>A script; the engine sends it Awake, OnEnable, Start, Update and the rest by name.</summary>
    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new EngineLoop.Invocation { Target = this, Method = methodName, Time = Time.time + time, Repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.s_Invokes.RemoveAll(i => i.Target == this && i.Method == methodName);
        }
    }
}
