// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object. A destroyed
// object compares equal to null, as in Unity; Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static readonly List<WeakReference<Object>> allObjects = new List<WeakReference<Object>>();
        private static int pruneAt = 4096;
        private string objectName = "";

        internal bool isDestroyed;

        public Object()
        {
            lock (allObjects)
            {
                if (allObjects.Count > pruneAt)
                {
                    allObjects.RemoveAll(w => !w.TryGetTarget(out Object o) || o.isDestroyed);
                    pruneAt = Math.Max(4096, allObjects.Count * 2);
                }
                allObjects.Add(new WeakReference<Object>(this));
            }
        }

        public virtual string name
        {
            // A destroyed object still returns its stored name here; in Unity, reading name after
            // the object has been destroyed throws a MissingReferenceException.
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.isDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return isDestroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>Marks the object for destruction at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.ScheduleDestroy(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.DestroyNow(obj);
            }
        }

        internal virtual void OnDestroyed()
        {
            isDestroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return (T)Cloner.Clone(original, parent);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject root in Scene.Roots())
            {
                foreach (GameObject go in root.transform.Walk())
                {
                    if (!go.activeInHierarchy)
                    {
                        continue;
                    }
                    if (go is T t)
                    {
                        found.Add(t);
                    }
                    foreach (Component c in go.components)
                    {
                        if (c is T tc && (!(c is Behaviour b) || b.enabled))
                        {
                            found.Add(tc);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>Ends every object, as the end of the application does.</summary>
        internal static void DestroyAll()
        {
            foreach (Object o in AllLive(typeof(Object)))
            {
                o.isDestroyed = true;
            }
            lock (allObjects)
            {
                allObjects.Clear();
            }
        }

        internal static List<Object> AllLive(Type type)
        {
            List<Object> found = new List<Object>();
            lock (allObjects)
            {
                foreach (WeakReference<Object> w in allObjects)
                {
                    if (w.TryGetTarget(out Object o) && !o.isDestroyed && type.IsInstanceOfType(o))
                    {
                        found.Add(o);
                    }
                }
            }
            return found;
        }
    }
}
