// Plain stand-in of the Unity engine for this .NET build: a GameObject holds its components (the first is
// always its transform, a RectTransform for every object so that UI code may cast it) and an active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mPrefab;   // a loaded view outside the scene (ViewFile): no Awake/Start/Update until instantiated
        readonly Transform mTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            mName = name;
            mTransform = new RectTransform();
            Attach(mTransform);
            FrameLoop.sRoots.Add(this);
            FrameLoop.Dirty = true;
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; (object)t != null; t = t.mParent)
                {
                    if (!t.mGameObject.mActiveSelf) return false;
                }
                return !mDestroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            mActiveSelf = value;
            FrameLoop.Dirty = true;
            if (value) FrameLoop.Wake(this);
        }

        internal void Attach(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Constructors may be private; Awake runs at once when the object is active in the scene.
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            FrameLoop.Dirty = true;
            FrameLoop.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // Self first, then the children depth first; inactive objects only when asked.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, false);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.mComponents)
            {
                if (c is T) { found.Add((T)(object)c); if (firstOnly) return; }
            }
            foreach (Transform child in go.mTransform.mChildren)
            {
                Collect(child.mGameObject, includeInactive, found, firstOnly);
                if (firstOnly && found.Count > 0) return;
            }
        }
    }
}
