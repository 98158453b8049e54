// Plain stand-in of the Unity engine for this .NET build: the base of every engine object, with Unity's
// null semantics (a destroyed object equals null and tests false) and Instantiate / Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string mName;
        [NonSerialized] internal bool mDestroyed;

        // A component shares the name of its GameObject.
        public string name
        {
            get { Component c = this as Component; return (object)c != null && (object)c.mGameObject != null ? c.mGameObject.mName : mName; }
            set
            {
                Component c = this as Component;
                if ((object)c != null && (object)c.mGameObject != null) c.mGameObject.mName = value; else mName = value;
                FrameLoop.Dirty = true;
            }
        }

        static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && mDestroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Does nothing; Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        // Destroys at once (Unity waits for the end of the frame): the object turns null and leaves its parent.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                MarkDestroyed(go);
                go.transform.SetParent(null, false);
                FrameLoop.sRoots.Remove(go);
            }
            else
            {
                Component c = obj as Component;
                // A Transform is left in the list but still flagged destroyed, so it compares
                // equal to null; Unity refuses to destroy a Transform and only logs an error.
                if ((object)c != null && !(c is Transform)) c.mGameObject.mComponents.Remove(c);
                obj.mDestroyed = true;
            }
            FrameLoop.Dirty = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.mDestroyed = true;
            foreach (Component c in go.mComponents) c.mDestroyed = true;
            foreach (Transform t in go.transform.mChildren) MarkDestroyed(t.gameObject);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original is GameObject ? (GameObject)(Object)original : original is Component ? ((Component)(Object)original).gameObject : null;
            if ((object)srcGo == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.mName = original.mName + "(Clone)";
                return (T)copy;
            }
            // Deep copy of the hierarchy: objects first, then the serialized fields, with references into the
            // copied hierarchy pointing at the copies.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneObjects(srcGo, map, true);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            clone.mName = srcGo.mName + "(Clone)";
            clone.mPrefab = false;
            if ((object)parent != null) clone.transform.SetParent(parent, instantiateInWorldSpace);
            else clone.transform.localPosition = srcGo.transform.position;
            FrameLoop.Wake(clone);
            FrameLoop.Dirty = true;
            return (T)map[original];
        }

        static GameObject CloneObjects(GameObject src, Dictionary<Object, Object> map, bool top)
        {
            GameObject go = new GameObject(src.mName);
            go.mPrefab = top;   // no Awake while the copy is incomplete
            go.mActiveSelf = src.mActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.mComponents)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.mChildren)
            {
                GameObject childCopy = CloneObjects(child.gameObject, map, false);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Copies what Unity serializes: public or [SerializeField] instance fields of serializable types.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsGenericType || t.IsAbstract) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object o = v as Object;
            if ((object)o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
            IList list = v as IList;
            if (list == null && v != null && !(v is string) && v.GetType().IsClass)
            {
                object inner = Activator.CreateInstance(v.GetType(), true);   // a [Serializable] class is copied too (a UnityEvent without the listeners added at run time)
                CopyFields(v, inner, map);
                return inner;
            }
            if (list == null) return v;
            IList copy = v is Array ? (IList)Array.CreateInstance(v.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(v.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (copy is Array) copy[i] = CopyValue(list[i], map); else copy.Add(CopyValue(list[i], map));
            }
            return copy;
        }
    }
}
