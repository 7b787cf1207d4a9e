// Stand-in for the Unity engine (not the real engine): Object, with Instantiate, Destroy, DontDestroyOnLoad and the Find calls.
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
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : this.objectName; }
            set { if (this is Component c) c.gameObject.objectName = value; else this.objectName = value; }
        }

        public override string ToString() => this.name + " (" + this.GetType().FullName + ")";
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// A destroyed object compares equal to null and is false, as in the engine.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (a || b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only components are searched here, so asking for GameObject or any other non-component
        /// type gives an empty array, whereas Unity also finds the active GameObjects.
        /// </summary>
        public static void Destroy(Object obj) => EngineHost.destroyQueue.Add(obj);
        public static void DestroyImmediate(Object obj) => EngineHost.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            // In this stub a child object marks its root as kept, so the whole tree survives
            // loads; Unity keeps only root objects and logs a warning for a child instead.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));

        /// <summary>
        /// Components of active scene objects; the array is of the asked type, so it casts to it.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = EngineHost.Live<Component>().Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            found.CopyTo(result, 0);
            return result;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original);

        /// <summary>
        /// Copies the original's whole object tree. Serialized fields that point into the copied tree
        /// point to the copies; other references stay. The copy is a live scene object at once.
        /// </summary>
        private static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToArray())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.Refresh();
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { active = source.activeSelf, layer = source.layer, tag = source.tag };
            map[source] = go;
            foreach (Component c in source.components)
            {
                map[c] = go.Add(c.GetType());
            }
            foreach (Transform child in source.transform)
            {
                Transform copy = CopyTree(child.gameObject, map).transform;
                copy.parentT = go.transform;
                go.transform.children.Add(copy);
            }
            return go;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    Array array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return array;
                case IList l when !value.GetType().IsValueType:
                    IList list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l)
                    {
                        list.Add(CopyValue(item, map));
                    }
                    return list;
                default:
                    if (value.GetType().IsValueType || value is string)
                    {
                        return value;
                    }
                    object plain = New(value.GetType());
                    CopyFields(value, plain, map);
                    return plain;
            }
        }

        /// <summary>
        /// The fields the engine serializes: public or [SerializeField] ones (every field of the
        /// engine's own types), not [NonSerialized], of a type it can store. Fields of Object,
        /// Component and ScriptableObject themselves are the engine's bookkeeping.
        /// </summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Storable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool Storable(Type t)
        {
            if (t.IsArray)
            {
                return Storable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Storable(t.GetGenericArguments()[0]);
            }
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        internal static object New(Type t) => t.IsValueType || t.GetConstructor(Members & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        /// <summary>
        /// Calls the named message method of any access level, declared by the object's type or a
        /// base type; one that takes parameters gets args.
        /// </summary>
        internal object Send(string message, params object[] args)
        {
            Type type = this.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(Members).FirstOrDefault(m => m.Name == message && (m.GetParameters().Length == 0 || m.GetParameters().Length == args.Length));
                }
                messages[(type, message)] = method;
            }
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
