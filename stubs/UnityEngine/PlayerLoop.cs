// Stand-in for the Unity engine: the player loop. It sends the MonoBehaviour messages (Awake and
// OnEnable on activation, Start before the first Update, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationQuit), resumes coroutines and awaits, and carries out deferred destruction. The host calls
// RunFrame once a frame and Quit on exit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private sealed class State
        {
            public bool awoken;
            public bool onEnabled;
            public bool started;
        }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly Dictionary<MonoBehaviour, State> states = new Dictionary<MonoBehaviour, State>();
        private static readonly List<MonoBehaviour> startPending = new List<MonoBehaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static bool InEndOfFrame { get; private set; }

        /// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, end of frame, destruction.</summary>
        public static void RunFrame()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(UnitySynchronizationContext.Main);
            Time.Advance();
            while (startPending.Count > 0)
            {
                MonoBehaviour mb = startPending[0];
                startPending.RemoveAt(0);
                State s = StateOf(mb);
                if (!mb.isDestroyed && s.onEnabled && !s.started)
                {
                    s.started = true;
                    object result = Call(mb, "Start");
                    if (result is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            // No FixedUpdate message is sent anywhere in this frame; Unity calls FixedUpdate on
            // its fixed time step before Update.
            Each("Update");
            UnitySynchronizationContext.Main.Execute();
            Coroutines.Resume(false);
            Each("LateUpdate");
            InEndOfFrame = true;
            Coroutines.Resume(true);
            InEndOfFrame = false;
            // Destruction happens only after the end-of-frame coroutines have resumed, so a
            // WaitForEndOfFrame routine still sees objects destroyed during this frame as live;
            // Unity carries out deferred destruction after the Update loop and before rendering,
            // which comes before WaitForEndOfFrame.
            ProcessDestroyQueue();
            Input.EndFrame();
        }

        /// <summary>Sends OnApplicationQuit to every live MonoBehaviour, then ends every object.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.isDestroyed)
                {
                    Call(mb, "OnApplicationQuit");
                }
            }
            foreach (GameObject root in Scene.Roots())
            {
                DestroyNow(root);
            }
            behaviours.Clear();
            states.Clear();
            startPending.Clear();
            destroyQueue.Clear();
            Coroutines.Clear();
            Scene.Clear();
            Object.DestroyAll();
            Input.Reset();
            Time.Reset();
        }

        private static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                State s = StateOf(mb);
                if (!mb.isDestroyed && s.started && s.onEnabled)
                {
                    Call(mb, message);
                }
            }
        }

        private static State StateOf(MonoBehaviour mb)
        {
            if (!states.TryGetValue(mb, out State s))
            {
                s = new State();
                states[mb] = s;
            }
            return s;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            lock (messageCache)
            {
                if (messageCache.TryGetValue((type, name + "/" + parameterCount), out MethodInfo cached))
                {
                    return cached;
                }
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && (parameterCount < 0 || m.GetParameters().Length == parameterCount))
                        {
                            found = m;
                            break;
                        }
                    }
                }
                messageCache[(type, name + "/" + parameterCount)] = found;
                return found;
            }
        }

        /// <summary>Calls a message method by name; an exception it throws is logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour mb, string message)
        {
            MethodInfo method = FindMethod(mb.GetType(), message, 0);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour mb)
            {
                Register(mb);
                if (mb.gameObject.activeInHierarchy)
                {
                    Activate(mb);
                }
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            behaviours.Add(mb);
            StateOf(mb);
        }

        /// <summary>Sends Awake and OnEnable to the active behaviours of a freshly built hierarchy.</summary>
        internal static void ActivateTree(GameObject go)
        {
            if (go.activeInHierarchy)
            {
                Visit(go, Activate);
            }
        }

        internal static void HierarchyActivationChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive)
            {
                Visit(go, Activate);
            }
            else if (!isActive && wasActive)
            {
                Visit(go, Deactivate);
            }
        }

        private static void Visit(GameObject go, Action<MonoBehaviour> action)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.isDestroyed)
                {
                    action(mb);
                }
            }
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject child = t.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    Visit(child, action);
                }
            }
        }

        private static void Activate(MonoBehaviour mb)
        {
            State s = StateOf(mb);
            if (!s.awoken)
            {
                s.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !s.onEnabled && !mb.isDestroyed && mb.gameObject.activeInHierarchy)
            {
                s.onEnabled = true;
                Call(mb, "OnEnable");
                if (!s.started && !startPending.Contains(mb))
                {
                    startPending.Add(mb);
                }
            }
        }

        private static void Deactivate(MonoBehaviour mb)
        {
            State s = StateOf(mb);
            Coroutines.StopAll(mb);
            if (s.onEnabled)
            {
                s.onEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour mb && mb.gameObject.activeInHierarchy && !mb.isDestroyed)
            {
                State s = StateOf(mb);
                if (mb.enabled)
                {
                    Activate(mb);
                }
                else if (s.onEnabled)
                {
                    s.onEnabled = false;
                    Call(mb, "OnDisable");
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        private static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Visit(go, Deactivate);
                }
                DestroyTree(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.RemoveChild(go.transform);
                }
                else
                {
                    Scene.RemoveRoot(go);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    if (StateOf(mb).awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                    behaviours.Remove(mb);
                    states.Remove(mb);
                    startPending.Remove(mb);
                }
                component.gameObject.components.Remove(component);
                component.OnDestroyed();
            }
            else
            {
                obj.OnDestroyed();
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    if (StateOf(mb).awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                    behaviours.Remove(mb);
                    states.Remove(mb);
                    startPending.Remove(mb);
                }
            }
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                DestroyTree(t.GetChild(i).gameObject);
            }
            go.OnDestroyed();
        }
    }
}
