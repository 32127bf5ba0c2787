// A stand-in for the Unity engine, not the engine: the object model (Unity's null rule, deferred
// Destroy, Instantiate that clones a hierarchy and remaps the references that point into it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>Unity's rule: a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => id;

        /// <summary>
        /// Only the name is returned here, whereas Unity's ToString appends the type in parentheses
        /// after the name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => World.QueueDestroy(obj, 0f, false);

        public static void Destroy(Object obj, float t) => World.QueueDestroy(obj, t, true);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.SetScene(Scene.dontDestroyHandle);
        }

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in World.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T self) found.Add(self);
                foreach (Component component in go.components)
                {
                    if (component is T match && !component.destroyed) found.Add(match);
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = ObjectOf(original).transform;
            return Clone(original, null, source.position, source.rotation, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            Transform source = ObjectOf(original).transform;
            if (instantiateInWorldSpace) return Clone(original, parent, source.position, source.rotation, true);
            return Clone(original, parent, source.localPosition, source.localRotation, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, position, rotation, true);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, position, rotation, true);
        }

        static GameObject ObjectOf(Object original)
        {
            return original as GameObject ?? ((Component)original).gameObject;
        }

        static T Clone<T>(T original, Transform parent, Vector3 position, Quaternion rotation, bool world) where T : Object
        {
            GameObject source = ObjectOf(original);
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            if (parent != null) copy.transform.SetParentRaw(parent);
            if (world)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            else
            {
                copy.transform.localPosition = position;
                copy.transform.localRotation = rotation;
            }
            World.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfRaw = source.activeSelf;
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localPositionRaw = from.localPosition;
            to.localRotationRaw = from.localRotation;
            to.localScaleRaw = from.localScale;
            if (from is RectTransform rect) ((RectTransform)to).sizeDelta = rect.sizeDelta;
            foreach (Component component in source.components)
            {
                if (component is Transform || component.destroyed) continue;
                Component added = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(added);
                map[component] = added;
            }
            foreach (Transform child in from.children.ToArray())
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParentRaw(to);
            }
            return copy;
        }

        /// <summary>
        /// Copies the serialized fields: a script's public and [SerializeField] fields, every field of
        /// an engine component; object references into the clone point to the copy.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fromBehaviour) ((Behaviour)to).enabledRaw = fromBehaviour.enabledRaw;
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(field, engine)) continue;
                    object value = field.GetValue(from);
                    if (TryCopy(value, field.FieldType, map, out object copied)) field.SetValue(to, copied);
                }
            }
        }

        /// <summary>
        /// A script made in a scene never holds null where the serializer writes a value: strings,
        /// arrays, lists and [Serializable] objects start empty.
        /// </summary>
        internal static void InitSerialized(object target, int depth)
        {
            if (depth > 7) return;
            for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(field, false) || field.GetValue(target) != null) continue;
                    Type t = field.FieldType;
                    if (t == typeof(string)) field.SetValue(target, "");
                    else if (t.IsArray) field.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(target, Activator.CreateInstance(t));
                    else if (!typeof(Object).IsAssignableFrom(t) && (t.Attributes & TypeAttributes.Serializable) != 0 && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(t);
                        InitSerialized(value, depth + 1);
                        field.SetValue(target, value);
                    }
                }
            }
        }

        static bool Serialized(FieldInfo field, bool engine)
        {
            if (field.IsNotSerialized || field.IsInitOnly || field.IsLiteral) return false;
            return engine || field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        internal static bool TryCopy(object value, Type declared, Dictionary<Object, Object> map, out object copied)
        {
            copied = value;
            if (value == null) return true;
            Type type = value.GetType();
            if (value is Object obj)
            {
                if (map.TryGetValue(obj, out Object mapped)) copied = mapped;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return true;
            // A delegate held in a serialized field is carried into the clone, and its target is
            // switched to the copy when the target lies inside the cloned hierarchy. Unity does
            // not serialize delegates, so its clone keeps only whatever the field initializer
            // gives.
            if (value is Delegate del)
            {
                copied = Remap(del, map);
                return true;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopy(array.GetValue(i), type.GetElementType(), map, out object element);
                    result.SetValue(element, i);
                }
                copied = result;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    TryCopy(item, type.GetGenericArguments()[0], map, out object element);
                    list.Add(element);
                }
                copied = list;
                return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) != 0)
            {
                object result = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true)
                    : RuntimeHelpers.GetUninitializedObject(type);
                bool engine = type.Assembly == typeof(Object).Assembly;
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!Serialized(field, engine)) continue;
                        if (TryCopy(field.GetValue(value), field.FieldType, map, out object fieldCopy)) field.SetValue(result, fieldCopy);
                    }
                }
                copied = result;
                return true;
            }
            return false;
        }

        static Delegate Remap(Delegate del, Dictionary<Object, Object> map)
        {
            if (del.Target is Object target && map.TryGetValue(target, out Object mapped))
            {
                return Delegate.CreateDelegate(del.GetType(), mapped, del.Method);
            }
            return del;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = (T)Activator.CreateInstance(typeof(T), true);
            // The instance is named after its type here, whereas Unity leaves the name of a
            // ScriptableObject made by CreateInstance empty.
            instance.name = typeof(T).Name;
            return instance;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    /// <summary>
    /// The type argument is ignored, and AddComponent never reads this attribute, so no required
    /// component is added here. Unity's AddComponent adds the required components to a class marked
    /// this way.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
