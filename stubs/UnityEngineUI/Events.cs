// Stand-in for Unity's UnityEngine.Events: a UnityEvent runs the calls wired in the scene (a target's method with its
// arguments; a copy made by Instantiate calls the copy of a target inside the copied tree), then the listeners added
// from code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        readonly List<(Object target, string method, object[] arguments)> calls = new List<(Object, string, object[])>();

        public void AddListener(Action listener)
        {
            listeners.Add(listener);
        }

        // Host-facing: the editor's wiring of the scene.
        public void AddPersistentListener(Object target, string methodName, params object[] arguments)
        {
            calls.Add((target, methodName, arguments));
        }

        public int GetPersistentEventCount()
        {
            return calls.Count;
        }

        public Object GetPersistentTarget(int index)
        {
            return calls[index].target;
        }

        public string GetPersistentMethodName(int index)
        {
            return calls[index].method;
        }

        // Host-facing: the arguments the call was wired with.
        public object[] GetPersistentArguments(int index)
        {
            return calls[index].arguments;
        }

        public void Invoke()
        {
            foreach ((Object target, string method, object[] arguments) in calls.ToArray())
            {
                if (target)
                    target.GetType().GetMethod(method, arguments.Select(a => a.GetType()).ToArray()).Invoke(target, arguments);
            }
            foreach (Action listener in listeners.ToArray()) listener();
        }

        internal UnityEvent Copy(Func<object, object> remap)
        {
            UnityEvent copy = new UnityEvent();
            copy.listeners.AddRange(listeners);
            foreach ((Object target, string method, object[] arguments) in calls)
                copy.calls.Add(((Object)remap(target), method, arguments.Select(remap).ToArray()));
            return copy;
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
