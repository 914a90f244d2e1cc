// The host's part of Unity's scene loading: it makes the objects that the scene files would hold,
// gives every serialized reference that a builder leaves empty a new child object named after the
// field, and fills serialized data from data/*.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameHost
{
    public static class Build
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static string DataDir => Path.Combine(AppContext.BaseDirectory, "data");

        public static string ReadData(string file) => File.ReadAllText(Path.Combine(DataDir, file));

        /// <summary>A new object named <paramref name="name"/> under <paramref name="parent"/>.</summary>
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>An object named after the class, carrying it, under <paramref name="parent"/>.</summary>
        public static T Make<T>(Transform parent = null, string name = null) where T : Component
        {
            var go = Obj(name ?? typeof(T).Name, parent);
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        /// <summary>A child of <paramref name="owner"/> named after the field, carrying the field's
        /// type (or <typeparamref name="T"/>), set into the field.</summary>
        public static T Child<T>(Component owner, string field) where T : Component
            => (T)ChildFor(owner, FindField(owner.GetType(), field), typeof(T), field);

        /// <summary>The field's array made of <paramref name="count"/> new children named field[i].</summary>
        public static T[] Array<T>(Component owner, string field, int count, Transform parent = null) where T : Component
        {
            var f = FindField(owner.GetType(), field);
            var arr = new T[count];
            for (int i = 0; i < count; i++)
                arr[i] = (T)Created(Obj($"{field}[{i}]", parent ?? owner.transform), typeof(T));
            Assign(owner, f, arr);
            return arr;
        }

        /// <summary>An array field of plain objects (sprites, clips) of <paramref name="count"/> blank ones.</summary>
        public static void Blanks(object owner, string field, int count)
        {
            var f = FindField(owner.GetType(), field);
            var et = f.FieldType.GetElementType();
            var arr = System.Array.CreateInstance(et, count);
            for (int i = 0; i < count; i++) arr.SetValue(Blank(et, $"{field}[{i}]"), i);
            f.SetValue(owner, arr);
        }

        public static void Set(object owner, string field, object value) => Assign(owner, FindField(owner.GetType(), field), value);

        public static object Get(object owner, string field) => FindField(owner.GetType(), field).GetValue(owner);

        /// <summary>Serialized data from data/<paramref name="file"/> over the target's fields.</summary>
        public static void Data(object target, string file) => JsonUtility.FromJsonOverwrite(ReadData(file), target);

        /// <summary>Gives every empty serialized reference of every component under
        /// <paramref name="root"/> a new child named after the field.</summary>
        public static void Fill(GameObject root)
        {
            foreach (var c in root.GetComponentsInChildren<Component>(true).ToList())
                Fill(c);
        }

        public static void Fill(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                var t = f.FieldType;
                var value = f.GetValue(c);
                if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
                {
                    if (value == null) f.SetValue(c, System.Array.CreateInstance(t.GetElementType(), 0));
                    continue;
                }
                // Unity's serializer makes every serialized event, so none is null.
                if (value == null && typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t) && !t.IsAbstract)
                    f.SetValue(c, Activator.CreateInstance(t));
                if (!typeof(Object).IsAssignableFrom(t) || (value is Object o && o != null)) continue;
                if (t.IsAbstract && t != typeof(Component)) continue;
                if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    var made = ChildFor(c, f, t, f.Name);
                    Fill(made is GameObject g ? g : ((Component)made).gameObject);
                }
                else f.SetValue(c, Blank(t, f.Name));
            }
        }

        static object ChildFor(Component owner, FieldInfo f, Type t, string name)
        {
            var made = Created(Obj(name, owner.transform), t);
            Assign(owner, f, made);
            return made;
        }

        static object Created(GameObject go, Type t)
        {
            if (t == typeof(GameObject)) return go;
            if (t == typeof(Transform)) return go.transform;
            if (t == typeof(Component)) return go.transform;
            return go.GetComponent(t) ?? go.AddComponent(t);
        }

        static object Blank(Type t, string name)
        {
            var o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        static void Assign(object owner, FieldInfo f, object value)
        {
            if (value is GameObject go && typeof(Component).IsAssignableFrom(f.FieldType))
                value = go.GetComponent(f.FieldType);
            else if (value is Component comp && f.FieldType == typeof(GameObject))
                value = comp.gameObject;
            f.SetValue(owner, value);
        }

        public static FieldInfo FindField(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) return f;
            }
            throw new ArgumentException("no field " + name);
        }

        public static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t.Assembly.GetName().Name != "Stubs"; t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)))
                        yield return f;
        }
    }
}
