// Stand-in for the Unity engine: Object.Instantiate. It clones a hierarchy with its components,
// copies their serialized fields (public or [SerializeField]; engine components keep their whole
// state) and points references into the original at the matching clone objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int maxDepth = 10;

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                if (original is Material material)
                {
                    return new Material(material) { name = material.name + "(Clone)" };
                }
                // Unity can instantiate any Object, such as a ScriptableObject or a texture, but
                // here anything other than a hierarchy, a component or a Material throws.
                throw new NotSupportedException("The stand-in does not instantiate " + original.GetType().Name);
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            List<KeyValuePair<object, object>> pairs = new List<KeyValuePair<object, object>>(map);
            foreach (KeyValuePair<object, object> pair in pairs)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, pair.Value, typeof(Component), map, 0);
                }
            }
            if (parent != null)
            {
                parent.AttachChild(copy.transform);
            }
            else
            {
                Scene.AddRoot(copy);
            }
            foreach (GameObject go in copy.transform.Walk())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        PlayerLoop.Register(mb);
                    }
                }
            }
            PlayerLoop.ActivateTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, false, source.transform is RectTransform);
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.layer = source.layer;
            if (source.transform is RectTransform rect)
            {
                ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component component in source.components)
            {
                if (component is Transform || component.isDestroyed)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                GameObject child = source.transform.GetChild(i).gameObject;
                if (!child.isDestroyed)
                {
                    copy.transform.AttachChild(CopyTree(child, map).transform);
                }
            }
            return copy;
        }

        private static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        private static void CopyFields(object source, object target, Type stopAt, Dictionary<object, object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != stopAt && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsCopied(field))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
                    }
                }
            }
        }

        private static bool IsCopied(FieldInfo field)
        {
            if (field.IsStatic || field.IsLiteral || Attribute.IsDefined(field, typeof(NonSerializedAttribute)))
            {
                return false;
            }
            if (IsEngineType(field.DeclaringType))
            {
                return true;
            }
            bool serialized = field.IsPublic || field.GetCustomAttribute<SerializeField>() != null;
            return serialized && !field.IsInitOnly && IsSerializable(field.FieldType);
        }

        private static bool IsSerializable(Type type)
        {
            if (typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string) || IsEngineType(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                return type.GetArrayRank() == 1 && !element.IsArray && IsSerializable(element);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                return !element.IsArray && IsSerializable(element);
            }
            return Attribute.IsDefined(type, typeof(SerializableAttribute)) && !type.IsAbstract && !type.IsGenericType && (type.Namespace == null || !type.Namespace.StartsWith("System"));
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null value stays null in the clone, while Unity's copy turns a null string field
            // into an empty string and a null field of a serializable class into a new default
            // instance.
            if (value == null || value is string || value is Delegate)
            {
                return value;
            }
            Type type = value.GetType();
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            }
            if (type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (depth >= maxDepth)
            {
                return type.IsValueType ? value : null;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth + 1));
                }
                return copy;
            }
            // The copy keeps the value's own runtime type, while Unity's serializer, without
            // SerializeReference, stores a field by its declared type, so a derived instance comes
            // back as the base class.
            object target = type.IsValueType ? value : (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type));
            CopyFields(value, target, null, map, depth + 1);
            return target;
        }
    }
}
