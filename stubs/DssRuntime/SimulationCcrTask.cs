// Stand-in for the CCR's Task<T0, T1> (Microsoft.Ccr.Core): a handler bound to its two arguments, run later by
// whoever holds the task. The simulation entities queue such tasks on an entity's DeferredTaskQueue, which the
// simulation engine stand-in runs on its own thread, so Run calls the handler at once, on the caller's thread.
namespace Microsoft.Ccr.Core
{
    using System;

    public class Task<T0, T1> : ITask
    {
        private readonly T0 _parameter0;
        private readonly T1 _parameter1;
        private readonly Handler<T0, T1> _handler;

        public Task(T0 parameter0, T1 parameter1, Handler<T0, T1> handler)
        {
            _parameter0 = parameter0;
            _parameter1 = parameter1;
            _handler = handler;
        }

        public void Run(Action done)
        {
            try
            {
                _handler(_parameter0, _parameter1);
            }
            finally
            {
                if (done != null)
                    done();
            }
        }
    }
}
