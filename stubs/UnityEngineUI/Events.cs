// Stand-in for Unity's UnityEngine.Events: UnityEvent keeps listeners added from code and calls them in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action listener)
        {
            listeners.Add(listener);
        }

        public void Invoke()
        {
            foreach (Action listener in listeners.ToArray()) listener();
        }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> listener)
        {
            listeners.Add(listener);
        }

        public void Invoke(T arg)
        {
            foreach (Action<T> listener in listeners.ToArray()) listener(arg);
        }
    }
}
