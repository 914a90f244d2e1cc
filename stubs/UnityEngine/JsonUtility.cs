// Stand-in for UnityEngine.JsonUtility: sets an object's serialized fields from JSON, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            // Unity's FromJson throws an ArgumentException for types that derive from
            // UnityEngine.Object, such as MonoBehaviour. This stub instead builds one through its
            // parameterless constructor, private ones included, and fills its fields.
            var target = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, target);
            return target;
        }

        /// <summary>Sets the target's serialized fields that the JSON object names; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            // Malformed JSON throws System.Text.Json's JsonException here, not the
            // ArgumentException that Unity's parser throws.
            using var doc = JsonDocument.Parse(json);
            Overwrite(doc.RootElement, objectToOverwrite);
        }

        static void Overwrite(JsonElement obj, object target)
        {
            if (obj.ValueKind != JsonValueKind.Object) return;
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (!Serialized(f) || !obj.TryGetProperty(f.Name, out var v)) continue;
                    if (Read(v, f.FieldType, f.GetValue(target), out var value)) f.SetValue(target, value);
                }
        }

        static bool Serialized(FieldInfo f)
            => !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
               && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        /// <summary>The value of type <paramref name="t"/> that the JSON gives; false when the type is not serialized or the JSON does not fit.</summary>
        static bool Read(JsonElement v, Type t, object current, out object value)
        {
            value = null;
            if (typeof(Object).IsAssignableFrom(t)) return false;
            switch (v.ValueKind)
            {
                case JsonValueKind.Number when t.IsEnum:
                    value = Enum.ToObject(t, v.GetInt64());
                    return true;
                case JsonValueKind.String when t.IsEnum:
                    if (!Enum.TryParse(t, v.GetString(), true, out value)) return false;
                    return true;
                case JsonValueKind.Number when t.IsPrimitive && t != typeof(bool):
                    value = t == typeof(float) || t == typeof(double) ? Convert.ChangeType(v.GetDouble(), t) : Convert.ChangeType(v.GetDecimal(), t);
                    return true;
                case JsonValueKind.True:
                case JsonValueKind.False:
                    if (t != typeof(bool)) return false;
                    value = v.GetBoolean();
                    return true;
                case JsonValueKind.String when t == typeof(string):
                    value = v.GetString();
                    return true;
                case JsonValueKind.Null when t == typeof(string):
                    return true;
                case JsonValueKind.Array when t.IsArray:
                {
                    var et = t.GetElementType();
                    if (typeof(Object).IsAssignableFrom(et)) return false;
                    var arr = Array.CreateInstance(et, v.GetArrayLength());
                    int i = 0;
                    foreach (var e in v.EnumerateArray())
                    {
                        if (Read(e, et, null, out var ev)) arr.SetValue(ev, i);
                        i++;
                    }
                    value = arr;
                    return true;
                }
                case JsonValueKind.Array when t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>):
                {
                    var et = t.GetGenericArguments()[0];
                    if (typeof(Object).IsAssignableFrom(et)) return false;
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var e in v.EnumerateArray())
                        list.Add(Read(e, et, null, out var ev) ? ev : et.IsValueType ? Activator.CreateInstance(et) : null);
                    value = list;
                    return true;
                }
                case JsonValueKind.Object when t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsGenericType && t != typeof(string) && !t.IsArray:
                    value = current ?? Activator.CreateInstance(t, true);
                    Overwrite(v, value);
                    return true;
            }
            return false;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here. Unity's HeaderAttribute keeps it in a public header
        /// field and derives from PropertyAttribute, while this one derives straight from
        /// Attribute.
        /// </summary>
        public HeaderAttribute(string header) { }
    }
}
