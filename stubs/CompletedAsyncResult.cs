// Stand-in helper: the IAsyncResult that the Storage and GamerServices stand-ins hand back.
using System;
using System.Threading;

namespace Microsoft.Xna.Framework
{
    internal class CompletedAsyncResult : IAsyncResult
    {
        private readonly ManualResetEvent waitHandle = new ManualResetEvent(false);

        public CompletedAsyncResult(object state)
        {
            AsyncState = state;
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return waitHandle; } }
        public bool CompletedSynchronously { get; private set; }
        public bool IsCompleted { get; private set; }
        internal object answer;

        internal void complete(object result, bool synchronously)
        {
            answer = result;
            CompletedSynchronously = synchronously;
            IsCompleted = true;
            waitHandle.Set();
        }
    }
}
