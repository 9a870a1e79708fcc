// Stand-in for the Unity engine's Object (UnityEngine): destroyed objects equal null, Instantiate and the serializer's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private const int MaxDepth = 7;
        private static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && !ReferenceEquals(c.gameObject, null) ? c.gameObject.name : objectName; }
            set { if (this is Component c && !ReferenceEquals(c.gameObject, null)) c.gameObject.name = value; else objectName = value; }
        }

        public HideFlags hideFlags { get; set; }

        private static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Does nothing in this stub, whereas Unity keeps the target alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static void Destroy(Object obj)
        {
            if (!Dead(obj)) Engine.Destroy(obj);
        }

        // Components and objects that are active in the hierarchy, as the engine finds them.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();

        // Copies a GameObject (or a component's GameObject) with its children; fields pointing inside the original point at the copies.
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (ReferenceEquals(go, null))
            {
                // A copy that is not a GameObject is made memberwise here, so its reference fields
                // stay shared with the original, whereas Unity copies such an object through its
                // serialised fields.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone(go, null, map);
            clone.name = go.name + "(Clone)";
            clone.transform.localPosition = go.transform.position;
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Transform || !(pair.Key is Component)) continue;
                CopyInto(pair.Key, pair.Value, map, 0);
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).on = b.on;
            }
            Engine.Refresh(clone);
            return map[original];
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { layer = original.layer, tag = original.tag, self = original.self };
            Transform from = original.transform, to = copy.transform;
            to.Attach(parent);
            to.localPosition = from.localPosition;
            to.localEulerAngles = from.localEulerAngles;
            to.localScale = from.localScale;
            map[original] = copy;
            map[from] = to;
            foreach (Component c in original.components) if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
            foreach (Transform child in from.children) Clone(child.gameObject, to, map);
            return copy;
        }

        // Serialised fields: public or [SerializeField] (every field of the stand-ins' own classes, whose state the engine keeps),
        // of a type the serializer handles, from the class up to the engine's base classes.
        private static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serialized(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly)));
            }
            return fields[type] = list.ToArray();
        }

        /// <summary>
        /// Any value type and any nested array or list passes this test here, whereas Unity
        /// serialises a custom struct only when it has [Serializable] and skips nested collections
        /// such as List&lt;List&lt;int&gt;&gt;.
        /// </summary>
        private static bool Serialized(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Custom(t) || (t.IsArray ? t.GetArrayRank() == 1 && Serialized(t.GetElementType())
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]));

        // A [Serializable] class of the game's or a kit's own, serialised by value.
        private static bool Custom(Type t) =>
            t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
            && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);

        private static object New(Type t) =>
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        // What the serializer leaves in a component: null lists and arrays empty, null [Serializable] classes new.
        internal static object Fill(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                object value = f.GetValue(target), fresh = null;
                if (value != null) { if (Custom(f.FieldType) && depth < MaxDepth) Fill(value, depth + 1); continue; }
                if (f.FieldType.IsArray) fresh = Array.CreateInstance(f.FieldType.GetElementType(), 0);
                else if (f.FieldType.IsGenericType) fresh = Activator.CreateInstance(f.FieldType);
                else if (Custom(f.FieldType) && depth < MaxDepth) fresh = Fill(New(f.FieldType), depth + 1);
                if (fresh != null) f.SetValue(target, fresh);
            }
            return target;
        }

        private static object CopyInto(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, depth));
            return to;
        }

        private static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth), i);
                return n;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) n.Add(Copy(item, map, depth));
                return n;
            }
            if (value == null || value is string || value.GetType().IsValueType || depth >= MaxDepth) return value;
            return CopyInto(value, New(value.GetType()), map, depth + 1);
        }
    }
}
