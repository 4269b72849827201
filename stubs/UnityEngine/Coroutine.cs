// Stand-in for the Unity engine: coroutines and the yield instructions they wait on. A routine runs
// to its first yield when started; the player loop resumes it after Update (null, WaitForSeconds,
// other objects) or at the end of the frame (WaitForEndOfFrame). A yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        internal bool endOfFrame;
        internal int resumeFrame;
        internal float resumeTime;
        internal Coroutine waitingFor;
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            running.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartByName(MonoBehaviour owner, string methodName, object value, bool hasValue)
        {
            MethodInfo method = null;
            for (Type t = owner.GetType(); t != null && method == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == (hasValue ? 1 : 0))
                    {
                        method = m;
                        break;
                    }
                }
            }
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(owner, hasValue ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            return Start(owner, routine, methodName);
        }

        internal static void Stop(Coroutine co)
        {
            if (co != null)
            {
                co.finished = true;
                running.Remove(co);
            }
        }

        internal static void StopByName(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.owner == (object)owner && co.methodName == methodName)
                {
                    Stop(co);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.owner == (object)owner)
                {
                    Stop(co);
                }
            }
        }

        internal static void Clear()
        {
            running.Clear();
        }

        /// <summary>Resumes every routine whose wait is over in this phase of the frame.</summary>
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToArray())
            {
                if (co.finished || co.endOfFrame != endOfFrame)
                {
                    continue;
                }
                if (co.owner.isDestroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    Stop(co);
                    continue;
                }
                bool ready = co.waitingFor != null
                    ? co.waitingFor.finished
                    : Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime;
                if (ready)
                {
                    Step(co);
                }
            }
        }

        private static void Step(Coroutine co)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(co);
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        Stop(co);
                        return;
                    }
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = yielded as Coroutine;
                co.endOfFrame = yielded is WaitForEndOfFrame;
                co.resumeTime = 0;
                if (co.endOfFrame)
                {
                    co.resumeFrame = PlayerLoop.InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                }
                else
                {
                    co.resumeFrame = Time.frameCount + 1;
                    if (yielded is WaitForSeconds wait)
                    {
                        co.resumeTime = Time.time + wait.seconds;
                    }
                }
                return;
            }
        }
    }
}
