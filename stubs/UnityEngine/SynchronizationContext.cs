// Stand-in for the Unity engine: the synchronization context of the main thread. An await that
// resumes on it runs in the player loop, after Update, as in Unity.
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback callback, object state)> queue = new Queue<(SendOrPostCallback, object)>();

        internal static readonly UnitySynchronizationContext Main = new UnitySynchronizationContext();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue)
            {
                queue.Enqueue((d, state));
            }
        }

        /// <summary>Runs what was posted before this call; what those post runs next frame.</summary>
        internal void Execute()
        {
            (SendOrPostCallback callback, object state)[] pending;
            lock (queue)
            {
                pending = queue.ToArray();
                queue.Clear();
            }
            foreach ((SendOrPostCallback callback, object state) in pending)
            {
                try
                {
                    callback(state);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
