// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent): runtime listeners, and
// persistent ones (set in a scene or prefab) sent by name to their target. As the engine does with an
// event handler, an exception thrown by a listener is logged and the game goes on.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A listener set in the editor: a field of the event, so Instantiate copies it and points it into the copy.
    [Serializable]
    public class PersistentCall
    {
        public GameObject target;
        public string method;
    }

    public abstract class UnityEventBase
    {
        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        protected void InvokePersistent()
        {
            foreach (PersistentCall c in m_PersistentCalls)
            {
                if (c.target != null)
                {
                    c.target.SendMessage(c.method);
                }
            }
        }

        // Runtime listeners, kept outside the event's fields so that Instantiate, which copies fields,
        // does not copy them (Unity copies only persistent listeners, and there are none here).
        static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> calls = new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        protected List<Delegate> listeners
        {
            get { return calls.GetValue(this, e => new List<Delegate>()); }
        }

        // A snapshot, so a listener may add or remove listeners while the event runs.
        protected Delegate[] Snapshot()
        {
            return listeners.ToArray();
        }

        protected static void Call(Action listener)
        {
            try
            {
                listener();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent();
            foreach (Delegate d in Snapshot())
            {
                Call(() => ((UnityAction)d)());
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot())
            {
                Call(() => ((UnityAction<T0>)d)(arg0));
            }
        }
    }
}
