// Plain stand-in of the Unity engine for this .NET build: Component, Behaviour, MonoBehaviour with its
// coroutines (run by FrameLoop), the yield instructions, and the small components the game names.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            // Setting this only stores the flag and marks the screen dirty; Unity also calls
            // OnEnable or OnDisable on a MonoBehaviour whose object is active, which this stub
            // never does.
            set { m_Enabled = value; FrameLoop.Dirty = true; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool mAwoken;
        [NonSerialized] internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return FrameLoop.StartCoroutine(this, routine, null);
        }

        // Runs the named IEnumerator method of this object (any visibility).
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = FrameLoop.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return FrameLoop.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(IEnumerator routine) { FrameLoop.StopCoroutines(this, routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.mOwner == this) routine.mDone = true; }
        public void StopCoroutine(string methodName) { FrameLoop.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { FrameLoop.StopCoroutines(this, null); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    // Done when isDone turns true; the loop polls it (it may be set from another thread).
    public class AsyncOperation : YieldInstruction
    {
        internal volatile bool mDone;

        /// <summary>
        /// Only isDone is kept here; Unity's AsyncOperation also has progress, priority,
        /// allowSceneActivation and a completed event.
        /// </summary>
        public bool isDone { get { return mDone; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mOwner;
        internal IEnumerator mRoutine;
        internal string mName;
        internal readonly System.Collections.Generic.Stack<IEnumerator> mStack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool mDone;
        internal object mWait;
        internal int mResumeFrame;
        internal float mResumeTime;
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
    }

    // Headless: screen, viewport and world points are the same.
    public sealed class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// Empty here, unlike Unity's Collision, which carries the other collider, its contacts and the
    /// relative velocity.
    /// </summary>
    public class Collision
    {
    }
}
