// Stand-in for Unity's message dispatch: finds Awake, Start, Update... by name through reflection and calls them safely.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        // A parameterless instance method of any visibility, declared on the type or one of its base types.
        public static MethodInfo FindMethod(Type type, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo cached))
                    return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    found = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                    if (found != null)
                        break;
                }
                cache[(type, name)] = found;
                return found;
            }
        }

        public static void Send(Component c, string message)
        {
            MethodInfo method = FindMethod(c.GetType(), message);
            if (method == null)
                return;
            object result = Call(c, method);
            // Starts a coroutine for any message that returns IEnumerator, Awake and Update
            // included, whereas Unity lets only some messages, such as Start, run as coroutines.
            if (result is IEnumerator routine && c is MonoBehaviour mb)
                Engine.StartCoroutine(mb, routine);
        }

        public static object Call(object target, MethodInfo method)
        {
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
    }
}
