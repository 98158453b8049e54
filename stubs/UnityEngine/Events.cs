// Plain stand-in of the Unity engine for this .NET build: UnityAction delegates and UnityEvents that keep
// their listeners and call them in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> mListeners = new List<Delegate>();

        public void RemoveAllListeners() { mListeners.Clear(); }

        protected void Add(Delegate d) { mListeners.Add(d); }
        protected void Remove(Delegate d) { mListeners.RemoveAll(x => x.Equals(d)); }

        // A copy, so that listeners may change the list while it is being invoked.
        protected Delegate[] Listeners() { return mListeners.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (Delegate d in Listeners()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Listeners()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
