// Stand-in for the Unity engine: GameObject with its components and activation state, and the
// scene that holds the root objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool addToScene, bool rect = false)
        {
            this.name = name;
            Transform t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            if (addToScene)
            {
                Scene.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is stored here, and Physics.Raycast builds its layer bit from this value with 1
        /// &lt;&lt; layer; Unity accepts only 0 to 31 and logs an error for a layer outside that
        /// range.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                // On a destroyed object this gives false because of the isDestroyed check; Unity
                // throws a MissingReferenceException when a property of a destroyed GameObject is
                // read.
                return active && !isDestroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            PlayerLoop.HierarchyActivationChanged(this, wasActive);
        }

        internal void SetActiveSilently(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(transform is RectTransform))
            {
                RectTransform rect = new RectTransform();
                rect.CopyFrom(transform);
                rect.gameObject = this;
                components[0] = rect;
                return rect;
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            PlayerLoop.ComponentAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.isDestroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.isDestroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>The object itself is always searched, as in Unity; its children only when active or asked for.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponents<T>().Concat(GetComponentsInChildren<T>(includeInactive)).ToArray();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in transform.Walk())
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object, passing the value
        /// when the method takes one parameter; logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true);
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            foreach (Component c in components)
            {
                c.isDestroyed = true;
            }
        }
    }

    /// <summary>The loaded scene: its root objects in creation order.</summary>
    internal static class Scene
    {
        private static readonly List<GameObject> roots = new List<GameObject>();

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static GameObject[] Roots()
        {
            return roots.ToArray();
        }

        internal static void Clear()
        {
            roots.Clear();
        }
    }
}
