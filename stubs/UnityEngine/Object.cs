// Stand-in for the Unity engine: the base Object (null semantics, Destroy, Instantiate, Find*) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName = "";
        internal bool destroyed;

        public virtual string name
        {
            get => objName;
            set => objName = value;
        }

        public int GetInstanceID() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        // A destroyed object compares equal to null and converts to false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null)
            {
                return b.destroyed;
            }
            if (b is null)
            {
                return a.destroyed;
            }
            return false;
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is object && !o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Engine.pendingDestroys.Add((obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        // Objects on active GameObjects only (disabled components too, as in Unity); the array's element type is the asked type.
        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);

        // includeInactive: objects on inactive GameObjects of the scene too.
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.objects)
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            var arr = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(arr);
            return arr;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, true, (position, rotation));
        public static Object Instantiate(Object original) => Clone(original, null, false, null);

        static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (!(original is GameObject) && !(original is Component))
            {
                // ScriptableObject or asset: a field copy, lists and serializable data cloned.
                var so = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, so, map);
                so.name = original.name + "(Clone)";
                if (so is ScriptableObject s)
                {
                    Engine.scriptables.Add(s);
                    Engine.SendSimple(so, "Awake");
                    Engine.SendSimple(so, "OnEnable");
                }
                return so;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Engine.suspend++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                copy.name = src.name + "(Clone)";
                Transform t = copy.transform;
                if (parent != null)
                {
                    t.SetParent(parent, worldStays && place == null);
                }
                else
                {
                    t.localPosition = src.transform.position;
                    t.localRotation = src.transform.rotation;
                }
                if (place != null)
                {
                    t.position = place.Value.pos;
                    t.rotation = place.Value.rot;
                }
            }
            finally
            {
                Engine.suspend--;
            }
            if (Engine.suspend == 0)
            {
                Engine.RefreshTree(copy);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.activeSelf_ = src.activeSelf_;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = go.AddComponentRaw(c.GetType(), false);
                if (c is Behaviour b)
                {
                    ((Behaviour)n).enabledFlag = b.enabledFlag;
                }
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Instance fields of the type and its bases, up to the engine's own base classes.
        internal static FieldInfo[] CopyableFields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                    && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        list.Add(f);
                    }
                }
                fields = list.ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            // Every instance field is copied here, private ones and those marked NonSerialized
            // included, while Unity's Instantiate copies only serialized fields (public or
            // SerializeField, not NonSerialized). A private field left unserialized in Unity keeps
            // the clone's own initial value there but takes the original's value here.
            foreach (FieldInfo f in CopyableFields(src.GetType()))
            {
                object v = f.GetValue(src);
                if (CopyValue(ref v, map, 0))
                {
                    f.SetValue(dst, v);
                }
            }
        }

        // Returns false where the engine would not copy the value (plain non-serializable objects, delegates),
        // leaving the copy's own initial value.
        static bool CopyValue(ref object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
            {
                return true;
            }
            if (v is Object o)
            {
                if (map.TryGetValue(o, out Object mapped))
                {
                    v = mapped;
                }
                return true;
            }
            Type type = v.GetType();
            // Any struct is copied as it stands, while Unity copies a user struct only when it is
            // marked Serializable.
            if (type.IsValueType)
            {
                return true;
            }
            if (depth > 10)
            {
                return false;
            }
            if (v is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    object e = copy.GetValue(i);
                    if (CopyValue(ref e, map, depth + 1))
                    {
                        copy.SetValue(e, i);
                    }
                }
                v = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v)
                {
                    object e = item;
                    CopyValue(ref e, map, depth + 1);
                    list.Add(e);
                }
                v = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && type.Assembly != typeof(object).Assembly)
            {
                object copy = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object e = f.GetValue(v);
                        if (CopyValue(ref e, map, depth + 1))
                        {
                            f.SetValue(copy, e);
                        }
                    }
                }
                v = copy;
                return true;
            }
            return false;
        }
    }

    public class ScriptableObject : Object
    {
    }
}
