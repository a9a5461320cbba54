// Stand-in for the Unity engine: GameObject (components, active state, tag/layer, static Find*).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each object's components in a list whose first entry is its Transform, and registers
    /// objects and behaviours that are not templates in the static Engine lists that Find and the
    /// tag searches walk.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool dontDestroy;
        // A prefab loaded from Resources: never awake, never found, only copied by Instantiate.
        internal readonly bool isTemplate;
        Transform transform_;

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform))
        {
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            isTemplate = Engine.makingTemplate > 0;
            transform_ = (Transform)Activator.CreateInstance(transformType, true);
            transform_.gameObject = this;
            components.Add(transform_);
            if (!isTemplate)
            {
                Engine.objects.Add(this);
            }
        }

        public Transform transform => transform_;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy =>
            !isTemplate && !destroyed && activeSelf_ && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy);

        // The engine's old name for the active state.
        public bool active => activeInHierarchy;

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf_ == value)
            {
                return;
            }
            activeSelf_ = value;
            Engine.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = AddComponentRaw(type);
            if (c is MonoBehaviour mb)
            {
                Engine.Refresh(mb);
            }
            return c;
        }

        // Adds without sending Awake/OnEnable (the caller does, or the copy/scene build does later).
        internal Component AddComponentRaw(Type type, bool addRequired = true)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform_ is RectTransform))
                {
                    var rt = new RectTransform();
                    rt.gameObject = this;
                    rt.CopyFrom(transform_);
                    transform_.MoveTo(rt);
                    components[0] = rt;
                    transform_ = rt;
                }
                return transform_;
            }
            foreach (RequireComponent req in addRequired ? type.GetCustomAttributes(typeof(RequireComponent), true) : new object[0])
            {
                if (GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !isTemplate)
            {
                Engine.behaviours.Add(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        // As in Unity, the object itself is searched even when it is inactive; inactive children are skipped.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform_; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    T c = t.gameObject.GetComponent<T>();
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        // As in Unity, an inactive object gets no message; disabled behaviours do.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && activeInHierarchy)
                {
                    received |= Engine.Send(mb, methodName, value, true);
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy && MatchesPath(go, name))
                {
                    return go;
                }
            }
            return null;
        }

        // "a/b" names a child b of a; a leading "/" anchors the path at a root.
        static bool MatchesPath(GameObject go, string path)
        {
            string[] parts = path.Split('/');
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (parts[i].Length == 0 && i == 0)
                {
                    return t == null;
                }
                if (t == null || t.gameObject.name != parts[i])
                {
                    return false;
                }
                t = t.parent;
            }
            return true;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, and so null from
        /// FindWithTag and FindGameObjectWithTag, unlike Unity, which throws a UnityException for
        /// an undefined tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy && go.tag == tag)
                {
                    list.Add(go);
                }
            }
            return list.ToArray();
        }
    }
}
