// Stand-in for the Unity engine (UnityEngine): Instantiate's deep copy of an object tree, and which fields Unity serializes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        // A not-in-scene copy: references into the tree go to the copies, others stay.
        internal static GameObject CloneHierarchy(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy = Tree(original, null, map, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
                if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            }
            return copy;
        }

        static GameObject Tree(GameObject from, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var to = new GameObject(from.name, false);
            map[from] = to;
            if (parent != null) to.transform.SetParent(parent, false);
            foreach (Component c in from.GetComponents<Component>())
            {
                Component n = c is Transform ? to.transform : to.AddComponent(c.GetType());
                map[c] = n;
                pairs.Add((c, n));
            }
            for (int i = 0; i < from.transform.childCount; i++) Tree(from.transform.GetChild(i).gameObject, to.transform, map, pairs);
            to.SetActive(from.activeSelf);
            return to;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                // Null stays null here, while Unity's Instantiate gives a null field of a
                // serializable custom class a new default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out object m) ? m : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList l when IsList(v.GetType()):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) list.Add(Copy(x, map));
                    return list;
            }
            if (v is string || v.GetType().IsValueType || !Serializable(v.GetType())) return v;
            object copy = New(v.GetType());
            CopyFields(v, copy, map);
            return copy;
        }

        // Unity's serialized fields (public or [SerializeField]) for game types; every field of the stand-ins' own types,
        // but only value data of transforms and nothing of the engine's bookkeeping in Object..MonoBehaviour.
        internal static FieldInfo[] Fields(Type t)
        {
            if (s_Fields.TryGetValue(t, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type k = t; k != null && k != typeof(object) && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object); k = k.BaseType)
                list.AddRange(k.GetFields(Own).Where(f => k.Namespace != null
                    ? !typeof(Transform).IsAssignableFrom(k) || f.FieldType.IsValueType
                    : (f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)));
            return s_Fields[t] = list.ToArray();
        }

        /// <summary>
        /// Any value type outside System assemblies passes here, and so do arrays or lists nested
        /// in arrays or lists. Unity needs [Serializable] on custom structs and serializes no
        /// nested arrays or lists.
        /// </summary>
        internal static bool Serializable(Type t)
            => t.IsArray ? Serializable(t.GetElementType())
            : IsList(t) ? Serializable(t.GetGenericArguments()[0])
            : t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
              || !t.Assembly.GetName().Name.StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t)
                 && (t.IsValueType || t.IsSerializable || t.Assembly == typeof(Object).Assembly);

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static object New(Type t)
            => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
    }
}
