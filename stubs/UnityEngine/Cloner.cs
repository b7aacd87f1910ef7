// Stand-in for Unity's Instantiate: deep-clones a GameObject hierarchy, remapping references that point inside it
// (a UnityEvent's wired targets among them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Unlike Unity, any Object other than a GameObject or Component throws here, and when
        /// keepLocalValues is false or parent is null the clone gets no parent at all and is placed
        /// at the original's world position.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool keepLocalValues) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source;
            if (original is GameObject go)
                source = go;
            else if (original is Component component)
                source = component.gameObject;
            else
                throw new NotSupportedException("Instantiate supports GameObjects and Components, not " + original.GetType().Name);

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            GameObject clone;
            Engine.Suspend();
            try
            {
                clone = CloneTree(source, map, pairs);
                clone.name = source.name + "(Clone)";
                foreach ((Component from, Component to) in pairs)
                    CopyFields(from, to, map);
                if (keepLocalValues && parent != null)
                    clone.transform.Attach(parent);
                else
                    clone.transform.localPosition = source.transform.position;
            }
            finally
            {
                Engine.Resume();
            }
            Engine.RefreshTree(clone);
            if (original is GameObject)
                return (T)(Object)clone;
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name);
            copy.SetActiveWithoutMessages(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;

            RectTransform from = (RectTransform)source.transform;
            RectTransform to = (RectTransform)copy.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            to.sizeDelta = from.sizeDelta;

            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                Component cc = copy.AddComponent(c.GetType());
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.Attach(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                // Every instance field is copied, private and unserialized ones too, whereas Unity
                // copies only serialized fields; lists, one-dimensional arrays and UnityEvents get
                // remapped copies, but other reference values stay shared with the original, where
                // Unity would copy serializable classes.
                foreach (FieldInfo field in t.GetFields(Declared))
                    field.SetValue(to, Remap(field.GetValue(from), map));
            }
            if (from is Behaviour behaviour)
                ((Behaviour)to).enabledSelf = behaviour.enabledSelf;
        }

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is null)
                return null;
            if (value is Object obj)
                return map.TryGetValue(obj, out object clone) ? clone : obj;
            if (value is Events.UnityEvent click)
                return click.Copy(v => Remap(v, map));
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
