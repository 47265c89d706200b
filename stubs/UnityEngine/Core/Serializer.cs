// The engine stand-in's serialization, following Unity's rules: which fields are serialized
// (public or [SerializeField], not static, const, readonly or [NonSerialized], of a type Unity can
// serialize), and how Instantiate copies them: values deep-copied, references to objects inside
// the cloned hierarchy pointed at their clones, other references (assets, outside objects) kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            found = chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    && IsSerializable(f.FieldType, 0))
                .ToArray();
            fields[type] = found;
            return found;
        }

        internal static bool IsSerializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (depth > 0 && (t.IsArray || IsList(t))) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), depth + 1);
            if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0], depth + 1);
            // Any generic type besides List<T> is refused, while Unity also serializes fields
            // whose type is a generic [Serializable] class.
            if (t.IsGenericType || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, 0));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal) return value;
            if (depth > 10) return null;
            if (value is Array array)
            {
                Type elem = t.GetElementType();
                Array copy = Array.CreateInstance(elem, array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), elem, map, depth + 1), i);
                return copy;
            }
            if (IsList(t))
            {
                Type elem = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(CopyValue(item, elem, map, depth + 1));
                return list;
            }
            if (!IsSerializable(t, 0)) return value;
            object result = t.IsValueType ? RuntimeHelpers.GetObjectValue(value) : Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t)) f.SetValue(result, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
            return result;
        }

        internal static Object CloneAsset(Object original)
        {
            MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return (Object)clone.Invoke(original, null);
        }
    }
}
