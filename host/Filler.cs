// The host's reflective filler: gives the scene's unset references what a Unity scene would hold.
// Every inspector field (public or [SerializeField], not hidden) that is still unset gets a blank
// placeholder named after the field ("Field[i]" in arrays); a field of a scene controller's type is
// linked to that controller. Null strings and collections become empty, as Unity loads them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Walks a scene's own behaviours and fills their empty inspector fields. Placeholder components
/// are filled in turn, one level deeper each time, so the recursion is bounded by maxDepth.
/// </summary>
public static class Filler
{
    /// <summary>
    /// Fill starts at depth 0, and each placeholder component raises it by one. From depth 3 on,
    /// Placeholder still makes GameObject and Transform children but returns null for other
    /// component types.
    /// </summary>
    private const int maxDepth = 3;

    /// <summary>Array sizes by "Class.Field", from the code's fixed indices and largest counts.</summary>
    public static readonly Dictionary<string, int> Sizes = new Dictionary<string, int>();

    public static void Fill(GameObject root)
    {
        Fill(root, 0);
    }

    private static void Fill(GameObject root, int depth)
    {
        // The true argument includes inactive children. Types from the assembly that defines
        // GameObject are skipped, so only the program's own behaviours are filled.
        foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
        {
            if (behaviour.GetType().Assembly != typeof(GameObject).Assembly)
            {
                FillFields(behaviour, depth);
            }
        }
    }

    private static void FillFields(MonoBehaviour owner, int depth)
    {
        // Each class up to MonoBehaviour is read with DeclaredOnly, so private fields of base
        // classes are seen, each once.
        for (Type type = owner.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool shown = (field.IsPublic || field.GetCustomAttribute<SerializeField>() != null) && field.GetCustomAttribute<HideInInspector>() == null;
                if (shown && !field.IsInitOnly && !field.IsLiteral)
                {
                    FillField(owner, field, depth);
                }
            }
        }
    }

    private static void FillField(MonoBehaviour owner, FieldInfo field, int depth)
    {
        Type type = field.FieldType;
        // The current value is read first, so references that are already set are kept.
        object value = field.GetValue(owner);
        if (type == typeof(string))
        {
            field.SetValue(owner, value ?? "");
        }
        else if (type.IsArray && type.GetArrayRank() == 1)
        {
            Type element = type.GetElementType();
            Array array = (Array)value;
            // The size key uses the class that declares the field, not the owner's class. A
            // missing key leaves size at 0, which gives an empty array. For example,
            // BladeRoof.WallConnectors = 4 gives four slots, named WallConnectors[0] to
            // WallConnectors[3]. An array that already has elements keeps its length.
            if (array == null || array.Length == 0)
            {
                Sizes.TryGetValue(field.DeclaringType.Name + "." + field.Name, out int size);
                array = Array.CreateInstance(element, size);
                field.SetValue(owner, array);
            }
            for (int i = 0; i < array.Length; i++)
            {
                // The comparison goes through UnityEngine.Object, so a destroyed object counts as
                // unset as well as null.
                if (IsPlaceable(element) && array.GetValue(i) as UnityEngine.Object == null)
                {
                    array.SetValue(Placeholder(owner, element, field.Name + "[" + i + "]", depth), i);
                }
            }
        }
        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && value == null)
        {
            // Only null List<> fields are replaced, with a new empty list. Other collection types
            // are left as they are.
            field.SetValue(owner, Activator.CreateInstance(type));
        }
        else if (IsPlaceable(type) && value as UnityEngine.Object == null)
        {
            field.SetValue(owner, Placeholder(owner, type, field.Name, depth));
        }
    }

    private static bool IsPlaceable(Type type)
    {
        // Abstract component types are excluded because AddComponent cannot create them.
        return type == typeof(GameObject) || type == typeof(Material) || type == typeof(Sprite) || typeof(Texture).IsAssignableFrom(type)
            || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
    }

    private static object Placeholder(MonoBehaviour owner, Type type, string name, int depth)
    {
        if (type == typeof(Material))
        {
            return SceneBuilder.Material(name);
        }
        if (type == typeof(Sprite))
        {
            return Sprite.Create(new Texture2D(256, 256) { name = name });
        }
        if (typeof(Texture).IsAssignableFrom(type))
        {
            return new Texture2D(256, 256) { name = name };
        }
        // A singleton controller is linked before the depth check, so controller references
        // resolve at any depth.
        Component controller = SceneController(type);
        if (controller != null)
        {
            return controller;
        }
        if (depth >= maxDepth && type != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(type))
        {
            return null;
        }
        // The child gets a RectTransform when the owner is under UI or the field asks for one. In
        // that second case, go.transform at 125 is the RectTransform the field needs.
        bool ui = owner.transform is RectTransform || type == typeof(RectTransform);
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // The new object is a child of the owner. It is created after Fill took its component
        // list, so it is filled only through the call below.
        go.transform.SetParent(owner.transform, false);
        if (type == typeof(GameObject))
        {
            return go;
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
            return go.transform;
        }
        Component component = go.AddComponent(type);
        // Filling the new object one level deeper fills the added component's own fields.
        Fill(go, depth + 1);
        return component;
    }

    /// <summary>The scene's controller of a singleton type (one with a static Instance of itself).</summary>
    private static Component SceneController(Type type)
    {
        // The type qualifies only if its public static Instance field has exactly this type.
        FieldInfo instance = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static);
        if (instance == null || instance.FieldType != type)
        {
            return null;
        }
        // FindObjectsOfTypeAll also finds inactive objects. Only one at the root of its hierarchy
        // is taken, and null is returned if none is.
        return Resources.FindObjectsOfTypeAll(type).Cast<Component>().FirstOrDefault(c => c.transform.parent == null);
    }
}
