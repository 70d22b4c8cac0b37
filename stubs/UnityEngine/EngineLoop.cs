// Stand-in for the Unity engine's player loop: what the host calls to run frames and quit, and
// the engine work behind it (script messages, invokes, deferred destroys, Instantiate's cloning,
// scene loads). Written from what the game's scripts expect of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<Object> s_Destroys = new List<Object>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        internal static string s_PendingScene;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs one frame: Start, Update, due invokes, tweens, destroys, a pending scene load.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour b in scripts)
            {
                if (!b.m_Started && !b.m_Destroyed && b.gameObject.activeInHierarchy)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in scripts)
            {
                if (!b.m_Destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            RunInvokes();
            DG.Tweening.DOTween.Update(deltaTime);
            foreach (Object o in s_Destroys.ToArray()) DestroyNow(o);
            s_Destroys.Clear();
            if (s_PendingScene != null) LoadScene();
        }

        /// <summary>Quits as the engine does: every script gets OnApplicationQuit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in AllScripts()) Send(b, "OnApplicationQuit");
        }

        /// <summary>Host side: the scene's root objects, hidden ones included.</summary>
        public static GameObject[] Roots()
        {
            return s_Roots.ToArray();
        }

        /// <summary>Drops the whole scene, invokes and tweens, as a fresh start of the program.</summary>
        public static void Reset()
        {
            s_Roots.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_PendingScene = null;
            Time.time = 0;
            DG.Tweening.DOTween.s_Tweens.Clear();
        }

        static void LoadScene()
        {
            string sceneName = s_PendingScene;
            s_PendingScene = null;
            foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
            SceneManagement.SceneManager.s_Builders[sceneName]();
            foreach (GameObject root in s_Roots.ToArray()) Activate(root);
            Debug.Log("scene loaded: " + sceneName);
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject root in s_Roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren<MonoBehaviour>());
            }
            return found;
        }

        static List<MonoBehaviour> AllScripts()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            Stack<Transform> open = new Stack<Transform>();
            foreach (GameObject root in s_Roots) open.Push(root.transform);
            while (open.Count > 0)
            {
                Transform t = open.Pop();
                foreach (Component c in t.gameObject.m_Components)
                {
                    if (c is MonoBehaviour b && b.m_Awoken) found.Add(b);
                }
                foreach (Transform child in t.m_Children) open.Push(child);
            }
            return found;
        }

        /// <summary>Awake (once) and OnEnable for the scripts of an object that has become active.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!b.m_Awoken) Wake(b);
                else Send(b, "OnEnable");
            }
        }

        static void Wake(MonoBehaviour b)
        {
            b.m_Awoken = true;
            Send(b, "Awake");
            Send(b, "OnEnable");
        }

        /// <summary>Calls a script method by name, as the engine's messages do; exceptions are logged.</summary>
        internal static void Send(MonoBehaviour target, string methodName, object value = null)
        {
            string key = target.GetType().FullName + "." + methodName;
            if (!s_Methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(methodName, Members | BindingFlags.DeclaredOnly);
                }
                s_Methods[key] = method;
            }
            if (method == null) return;
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = new object[parameters.Length];
            if (parameters.Length == 1)
            {
                Type type = parameters[0].ParameterType;
                args[0] = value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
            }
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Calls each repeating invoke that is due, as often as it fell due in this frame.</summary>
        static void RunInvokes()
        {
            foreach (Invocation i in s_Invokes.ToArray())
            {
                while (s_Invokes.Contains(i) && i.Time <= Time.time + 1e-4f)
                {
                    i.Time += i.Repeat;
                    Send(i.Target, i.Method);
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !s_Destroys.Contains(obj)) s_Destroys.Add(obj);
        }

        /// <summary>Destroys a GameObject with its children; awoken scripts get OnDestroy.</summary>
        static void DestroyNow(Object obj)
        {
            // Only GameObjects pass this cast; a queued component throws InvalidCastException
            // here, whereas Unity's Destroy of a component removes just that component.
            GameObject go = (GameObject)obj;
            if (go.m_Destroyed) return;
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.m_Components)
            {
                // Scripts get OnDestroy without a prior OnDisable here; Unity sends OnDisable
                // first to the enabled scripts of an active object being destroyed.
                if (c is MonoBehaviour b && b.m_Awoken) Send(b, "OnDestroy");
                c.m_Destroyed = true;
                s_Invokes.RemoveAll(i => i.Target == c);
            }
            go.m_Destroyed = true;
            Transform parent = go.transform.m_Parent;
            if (parent != null) parent.m_Children.Remove(go.transform);
            else s_Roots.Remove(go);
        }

        /// <summary>
        /// Instantiate: copies the tree and each script's public fields; references to objects of
        /// the tree point at their copies, and runtime listeners are not copied, as in the engine.
        /// </summary>
        internal static Object Clone(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
            }
            Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Copies keep the source name here, while Unity appends "(Clone)" to the name of the
            // instantiated root.
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.m_Active = source.m_Active;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform) continue;
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in source.transform.m_Children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    // Only public fields are copied here, including those marked NonSerialized or
                    // of types Unity cannot serialize, which Unity does not copy; private fields
                    // marked SerializeField, which Unity copies, are left as the new instance has
                    // them.
                    if (f.IsPublic) f.SetValue(copy, MapValue(f.GetValue(source), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            // Every UnityEvent becomes empty here, losing listeners set in the Inspector too;
            // Unity's Instantiate copies those persistent listeners and drops only the ones added
            // at runtime.
            if (value is UnityEvent) return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
