// Stand-in for the Unity engine: SendMessage, a call by method name on every MonoBehaviour of a
// GameObject. A method with one parameter gets the value; with none, it is called without it.
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        internal static void Send(GameObject go, string methodName, object value, bool hasValue)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.isDestroyed)
                {
                    continue;
                }
                MethodInfo method = PlayerLoop.FindMethod(mb.GetType(), methodName, hasValue ? 1 : 0)
                    ?? PlayerLoop.FindMethod(mb.GetType(), methodName, -1);
                if (method == null)
                {
                    continue;
                }
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = null;
                if (parameters.Length == 1)
                {
                    if (!hasValue)
                    {
                        Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name + "\nCalling function " + methodName + " with no parameters but the function requires 1.");
                        continue;
                    }
                    args = new[] { value };
                }
                else if (parameters.Length > 1)
                {
                    Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name + "\nThe function requires " + parameters.Length + " parameters.");
                    continue;
                }
                try
                {
                    method.Invoke(mb, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                catch (System.ArgumentException)
                {
                    Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name + "\nThe parameter type does not match.");
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
